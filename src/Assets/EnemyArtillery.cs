/*
 * Enemy that fires artilleryBullet from artilleryShootPoint on a fixed timer once activated. Start
 * overrides the inspector HP and countTime from the DontDestroyPlayerSelected difficulty.
 * Activation comes either from isON set beforehand or from the main camera's trigger, and in both
 * cases the tag becomes Enemy. Hits lower HP by the attack value of the first matching projectile
 * state in the scene, and at HP 0 or below it spawns artilleryDeath, pays 150 points to each
 * living player and destroys itself.
 */
using UnityEngine;

public class EnemyArtillery : MonoBehaviour
{
    public GameObject artilleryBullet,artilleryDeath;
    public Transform artilleryShootPoint;
    public bool isON;
    /// <summary>
    /// The inspector value is kept only when no DontDestroyPlayerSelected exists or
    /// difficultyStatus is outside 0 to 3; the same holds for countTime.
    /// </summary>
    public int HP;
    private float countDelay;
    public float countTime;
    void Start()
    {
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            // In difficulties 0 to 2, selected 0 gets less HP and a longer interval between
            // shells; difficulty 3 gives 30 HP and 1.1 s for any selection.
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 16;
                    countTime = 1.55f;
                }
                else
                {
                    HP = 23;
                    countTime = 1.3f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 10;
                    countTime = 1.9f;
                }
                else
                {
                    HP = 14;
                    countTime = 1.62f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 6;
                    countTime = 2.2f;
                }
                else
                {
                    HP = 9;
                    countTime = 2f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 30;
                countTime = 1.1f;
            }
            
        }
        // The timer starts at 0, so the first shell comes only after a full countTime, such as 1.9
        // s on difficulty 1 with selected 0.
        countDelay = 0;
        if (isON)
        {
            // Enemy is one of the tags EnemiesKiller destroys on contact.
            tag = "Enemy";
        }
    }

    void Update()
    {
        if(HP <= 0)
        {
            // The null check lets the prefab leave artilleryDeath empty.
            if(artilleryDeath != null)
            {
                Instantiate(artilleryDeath, this.transform.position, this.transform.rotation);
            }
            if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0) {
                FindObjectOfType<Player>().score += 150;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0) {
                FindObjectOfType<Player2P>().score += 150;
            }
            // Destroy waits until the end of the frame, so the firing block below can still run
            // once.
            Destroy(this.gameObject);
        }
        if (isON)
        {
            countDelay += Time.deltaTime;
            // The shot fires on the first frame the timer passes countTime; the timer then
            // restarts at 0 and drops the leftover time.
            if (countDelay > countTime)
            {
                // Shells take the artillery's own rotation, not the shoot point's.
                Instantiate(artilleryBullet, artilleryShootPoint.position, transform.rotation);
                countDelay = 0;
            }
            
        }
    }

    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.tag == "MainCamera")
        {
            // Activating also sets the tag to Enemy, so EnemiesKiller can remove it from then on.
            tag = "Enemy";
            isON = true;
        }

        // Each hit scores 2 points for the shooting player while that player's life is above 0.
        if (ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            HP -= FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0) {
                FindObjectOfType<Player>().score += 2;
            }
        }
        if (ifTouch.tag == "SP_Bullet")
        {
            HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0) {
                FindObjectOfType<Player>().score += 2;
            }
        }
        if (ifTouch.tag == "BOOM")
        {
            HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0) {
                FindObjectOfType<Player>().score += 2;
            }
        }

        if (ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            HP -= FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0) {
                FindObjectOfType<Player2P>().score += 2;
            }
        }
        if (ifTouch.tag == "SP_Bullet2P")
        {
            HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0) {
                FindObjectOfType<Player2P>().score += 2;
            }
        }
        if (ifTouch.tag == "BOOM2P")
        {
            HP -= FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0) {
                FindObjectOfType<Player2P>().score += 2;
            }
        }
    }
}
