/*
 * An enemy that sits idle until a trigger named BoomerON switches it on, after which it repeatedly
 * fires a bullet and briefly exposes itself. Start scales HP and the fire interval to the stored
 * difficulty and character choice. On each shot it spends 2.5 seconds tagged Enemy, with a trigger
 * collider and a simulated body, and ReturnStayMode then restores the EnemyWaiting tag. Hits only
 * count while the tag is Enemy. It dies, giving 250 points to each living player, when its own HP
 * or Boss5's HP reaches zero.
 */
using UnityEngine;

public class BoomerMachine : MonoBehaviour
{
    private BoxCollider2D myBox2D;
    private Rigidbody2D myBody;
    public int HP;
    public GameObject BoomerDeath;
    public GameObject BoomerBullet;
    public bool isON;
    int crazyModeStatusNumber;
    bool isStay;
    public float countFireDelay;
    public float countFireTime;
    private Animator[] animators;

	// Use this for initialization
	void Start () {
        // Without a DontDestroyPlayerSelected object, HP and countFireTime keep their inspector
        // values. For example, difficulty 1 with selected 0 gives HP 70, and an inspector
        // countFireTime of 3 becomes a 3.5 second interval.
        if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 95;
                }
                else
                {
                    HP = 110;
                    countFireTime -= 0.5f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 70;
                    countFireTime += 0.5f;
                }
                else
                {
                    HP = 85;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 45;
                    countFireTime += 1.5f;
                }
                else
                {
                    HP = 60;
                    countFireTime += 1;
                }
            }
            // Difficulty 3 sets HP 120 and cuts the interval by a full second, whatever the
            // selected value.
            if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 120;
                countFireTime -= 1;
            }
        }
        // Starting as EnemyWaiting means projectiles do no damage until it is switched on.
        tag = "EnemyWaiting";
        isStay = true;
        crazyModeStatusNumber = 1;
        myBox2D = GetComponent<BoxCollider2D>();
        myBody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        // Assumes a Boss5 exists, since reading HP from a null result throws. Destroy takes effect
        // at the end of the frame, so the rest of Update still runs once.
        if (HP <= 0 || FindObjectOfType<Boss5>().HP <= 0)
        {
            if (BoomerDeath != null)
            {
                Instantiate(BoomerDeath, transform.position, transform.rotation);
            }
            if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 250;
            }
            if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 250;
            }
            Destroy(gameObject);
        }
        else if(crazyModeStatusNumber == 1 && FindObjectOfType<Boss5>().is30HP)
        {
            crazyModeStatusNumber--;
            countFireTime--;
        }

        if (isON)
        {
            countFireDelay += Time.deltaTime;
            if (countFireDelay > countFireTime)
            {
                Instantiate(BoomerBullet, transform.position, transform.rotation);
                isStay = false;
                tag = "Enemy";
                countFireDelay = 0;
                myBox2D.isTrigger = true;
                myBody.simulated = true;
                Invoke("ReturnStayMode", 2.5f);
            }
        }
        Animate();
    }

    void ReturnStayMode()
    {
        isStay = true;
        tag = "EnemyWaiting";
        myBox2D.isTrigger = false;
        myBody.simulated = false;
    }

    /// <summary>
    /// Pushes isON and isStay to every Animator on this object and its children each frame.
    /// </summary>
    void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetBool("isON", isON);
            animators[a].SetBool("isStay", isStay);
        }
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Switching on sets the Enemy tag, so it can already be hit before its first shot.
        if (!isON && ifTouch.name == "BoomerON")
        {
            myBox2D.isTrigger = false;
            myBody.simulated = false;
            tag = "Enemy";
            isON = true;
        }

        if (isON && ifTouch.name == "BoomerOFF")
        {
            isON = false;
        }

        // Damage is read from a BulletState found in the scene, and player one gets one point per
        // hit.
        if(tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            HP -= FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }

        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }

        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }

        // Second-player tags take damage from the 2P state types and award the point to Player2P.
        if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            HP -= FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }

        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }

        if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            HP -= FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }
    }
}
