/*
 * Drives the second boss. Start sets HP from the shared DontDestroyPlayerSelected, trigger hits
 * subtract a projectile's attack and add 5 points for the shooter, and Update either kills the
 * boss or runs its laser cycle. Every countLaserTime seconds, Update picks one of seven scan
 * directions, spawns the laserReady effect and schedules LaserShoot. LaserShoot spawns laserFinish
 * at the same shoot point 2.8 s later. RandomScan rewrites the public Scan flags on each charge.
 */
using UnityEngine;

public class Boss2 : MonoBehaviour
{
    public int HP;
    public GameObject BossDeath;
    public GameObject Finish_Music;

    //Laser
    public GameObject laserReady;
    public GameObject laserFinish;
    public Transform laserShootPoint;
    public float countLaserTime;
    private float countLaserDelay;

    //Laser scan direction, one at a time
    public bool ScanInCenter;
    public bool ScanInLeft01, ScanInLeft02, ScanInLeft03;
    public bool ScanInRight01, ScanInRight02, ScanInRight03;

    // Start is called before the first frame update
    void Start()
    {
        //Set HP by difficulty mode and selected player
        if (FindObjectsOfType(typeof(DontDestroyPlayerSelected)).Length >= 1)
        {
            // Difficulty 0, 1 or 2 gives 220, 400 or 550 HP with selected 0, and 300, 480 or 650
            // otherwise. Difficulty 3 gives 750. With no shared object, the inspector HP is kept.
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 550;
                }
                else
                {
                    HP = 650;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 400;
                }
                else
                {
                    HP = 480;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 220;
                }
                else
                {
                    HP = 300;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 750;
            }
        }
        // Starts the laser clock at zero, so the first charge comes once countLaserTime has
        // passed.
        countLaserDelay = 0;
    }

    // Update is called once per frame
    void Update()
    {
        //Boss is dead, the hands die with it
        if (HP <= 0)
        {
            if (BossDeath != null)
            {
                Instantiate(BossDeath, transform.position, transform.rotation);
            }
            // Each living player gets 30000. Both players are then flagged dead, which stops their
            // movement and shooting input in PlayerBase.
            if (FindObjectsOfType(typeof(Player)).Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 30000;
            }
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 30000;
            }

            //After death, can no longer fire
            if (FindObjectsOfType(typeof(Player)).Length >= 1)
            {
                FindObjectOfType<Player>().isDeath = true;
            }
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
            {
                FindObjectOfType<Player2P>().isDeath2P = true;
            }

            // This lookup has no existence check, so a BG_music must exist when the boss dies.
            FindObjectOfType<BG_music>().BG_Audio.volume = 0;
            Instantiate(Finish_Music, transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
        else
        {
            //Charge the laser, shoot it 2.8s later
            countLaserDelay += Time.deltaTime;
            // The clock runs only while the boss lives. Reaching the limit starts a charge and
            // resets the clock.
            if (countLaserDelay > countLaserTime)
            {
                // Random.Range with int bounds excludes the upper bound, so the result is 0 to 6,
                // one value per scan flag.
                RandomScan(Random.Range(0, 7));
                Instantiate(laserReady, laserShootPoint.position, laserShootPoint.rotation);
                // Each charge queues its own call, so if countLaserTime is under 2.8 s, a new
                // charge starts before the previous shot fires.
                Invoke("LaserShoot", 2.8f);
                countLaserDelay = 0;
            }
        }
    }

    void LaserShoot()
    {
        Instantiate(laserFinish, laserShootPoint.position, laserShootPoint.rotation);
    }

    /// <summary>
    /// Sets exactly one flag: 0 is the centre, 1 to 3 are the left ones and 4 to 6 the right ones.
    /// For example, 5 leaves only ScanInRight02 true.
    /// </summary>
    void RandomScan(int randomNumber)
    {
        ScanInCenter = randomNumber == 0;
        ScanInLeft01 = randomNumber == 1;
        ScanInLeft02 = randomNumber == 2;
        ScanInLeft03 = randomNumber == 3;
        ScanInRight01 = randomNumber == 4;
        ScanInRight02 = randomNumber == 5;
        ScanInRight03 = randomNumber == 6;
    }

    //HP
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.tag == "Bullet")
        {
            // Damage comes from whichever BulletState FindObjectOfType returns, rather than from
            // the collider that hit.
            HP -= FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType(typeof(Player)).Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 5;
            }
        }
        if (ifTouch.tag == "SP_Bullet")
        {
            HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType(typeof(Player)).Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 5;
            }
        }
        if (ifTouch.tag == "BOOM")
        {
            HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType(typeof(Player)).Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 5;
            }
        }

        //2P
        if (ifTouch.tag == "Bullet2P")
        {
            HP -= FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 5;
            }
        }
        if (ifTouch.tag == "SP_Bullet2P")
        {
            HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 5;
            }
        }
        if (ifTouch.tag == "BOOM2P")
        {
            HP -= FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 5;
            }
        }
    }
}
