/*
 * Runs a wall-mounted enemy turret that stays idle until it touches the main camera, then fires on
 * a timer and dies when HP reaches zero. Start adjusts HP and the fire interval from the
 * difficulty and selection values of a DontDestroyPlayerSelected object, then caches two spread
 * rotations. OnTriggerEnter2D takes damage from player projectiles and switches on a three-way
 * spread mode. Update counts that mode back down, fires, and on death spawns the death effect and
 * awards score.
 */
using UnityEngine;

public class WallMonster : MonoBehaviour
{
    public GameObject monsterDeath;
    public GameObject monsterBullet;
    public bool isON;
    public int HP;
    private bool crazyShoot;
    private float countShootDelay;
    /// <summary>
    /// Seconds between shots. It is set in the Inspector, adjusted once by difficulty in Start, and
    /// overwritten while the spread mode is on difficulty 2.
    /// </summary>
    public float countShootTime;
    /// <summary>
    /// Keeps the difficulty-adjusted interval so it can be restored when the spread mode ends;
    /// crazyShootTime below holds half of it.
    /// </summary>
    private float originShootTime;
    private float crazyShootTime;
    private float countReturnNormalDelay;
    /// <summary>
    /// How long the spread mode lasts, counted from the hit that started it. Later hits during the
    /// mode set crazyShoot again but do not reset countReturnNormalDelay.
    /// </summary>
    public float countReturnNormalTime;
    /// <summary>
    /// Z-rotation offsets in degrees for the two extra spread bullets. Start reads angles[0] and
    /// angles[1], so at least two entries are needed.
    /// </summary>
    public float[] angles;
    private Quaternion rotChange0, rotChange1;

    // Start is called before the first frame update
    void Start()
    {
        // Difficulty tuning runs only when a DontDestroyPlayerSelected exists; otherwise the
        // Inspector values stand. Example with countShootTime 2 on difficulty 2 and selected 0: HP
        // rises by 2 and the interval becomes 1.5.
        if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP += 2;
                    countShootTime -= 0.5f;
                }else
                {
                    HP += 3;
                    countShootTime -= 0.65f;
                }

            }else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = HP;
                    countShootTime += 0.5f;
                }else
                {
                    HP += 1;
                    countShootTime = countShootTime;
                }

            }else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP -= 4;
                    countShootTime += 2.0f;
                }else
                {
                    HP -= 1;
                    countShootTime += 0.5f;
                }

            }else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                // Difficulty 3 sets HP to a fixed 4 instead of adjusting it, for either selection.
                HP = 4;
                countShootTime -= 0.75f;
            }
        }
        // These steps come after the difficulty block, so the saved and halved intervals use the
        // adjusted value. Continuing the example, originShootTime is 1.5 and crazyShootTime is
        // 0.75.
        countShootDelay = 0f;
        originShootTime = countShootTime;
        crazyShootTime = countShootTime / 2f;
        crazyShoot = false;
        // The spread rotations are built from the rotation at Start, so turning the object later
        // does not move the side bullets.
        rotChange0 = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + angles[0]);
        rotChange1 = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + angles[1]);
        
    }

    // Update is called once per frame
    void Update()
    {
        // On death it spawns the optional death effect and gives 400 points to each player type
        // that is present with life above zero. It then destroys the object.
        if(HP <= 0)
        {
            if(monsterDeath != null)
            {
                Instantiate(monsterDeath, transform.position, transform.rotation);
            }
            if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 400;
            }
            if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 400;
            }
            Destroy(gameObject);
        }

        // Nothing is counted or fired until the camera trigger sets isON.
        if(isON)
        {
            countShootDelay += Time.deltaTime;
            if(crazyShoot)
            {
                // The spread timer advances only while the mode is on. When it runs out, the
                // interval returns to originShootTime and the timer is cleared for the next hit.
                countReturnNormalDelay += Time.deltaTime;
                if(countReturnNormalDelay > countReturnNormalTime)
                {
                    crazyShoot = false;
                    countReturnNormalDelay = 0f;
                    countShootTime = originShootTime;
                }
            }
            // One bullet always goes straight along the current rotation, and the spread mode adds
            // two more at the cached offsets. The shot timer restarts at zero rather than keeping
            // the overshoot.
            if(countShootDelay > countShootTime)
            {
                Instantiate(monsterBullet, transform.position, transform.rotation);
                if(crazyShoot == true)
                {
                    Instantiate(monsterBullet, transform.position, rotChange0);
                    Instantiate(monsterBullet, transform.position, rotChange1);
                }
                countShootDelay = 0f;
            }
        }
        
    }

    /// <summary>
    /// Touching the main camera activates the turret, and only an object tagged Enemy reacts to
    /// projectiles.
    /// </summary>
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if(ifTouch.tag == "MainCamera")
        {
            isON = true;
        }

        // Every projectile branch works the same way. On difficulty 2 the interval drops to
        // crazyShootTime and the spread mode turns on. HP falls by the attack value of an instance
        // of that projectile's state type found in the scene, and the matching player earns 5
        // points.
        if(this.tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                countShootTime = crazyShootTime;
            }
            crazyShoot = true;
            HP -= FindObjectOfType<BulletState>().BulletAtk;
            if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 5;
            }
        }
         if(this.tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
           
            if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                countShootTime = crazyShootTime;
            }
            crazyShoot = true;
            HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 5;
            }
        }
         if(this.tag == "Enemy" && ifTouch.tag == "BOOM")
        {
       
            if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                countShootTime = crazyShootTime;
            }
            crazyShoot = true;
            HP -= FindObjectOfType<BoomState>().boomATK;
            if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 5;
            }
        }

        //P2

        if(this.tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            
            
            // Second-player projectiles follow the same steps as the first three branches, but the
            // score goes to Player2P.
            if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                countShootTime = crazyShootTime;
            }
            crazyShoot = true;
            HP -= FindObjectOfType<BulletState2P>().BulletAtk;
            if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 5;
            }
        }
         if(this.tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
           
            if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                countShootTime = crazyShootTime;
            }
            crazyShoot = true;
            HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 5;
            }
        }
         if(this.tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
       
            if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                countShootTime = crazyShootTime;
            }
            crazyShoot = true;
            HP -= FindObjectOfType<BoomState2P>().boomATK;
            if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 5;
            }
        }
    }


}
