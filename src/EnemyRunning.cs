/*
 * Drives a ground enemy that walks in the direction of its x scale, turns at walls and reacts to
 * ledges by jumping high, hopping low or turning back. Start adjusts HP, speed and jump height
 * from the shared DontDestroyPlayerSelected settings. Update senses wall, ground and ledge, then
 * applies motion through GetGravity. ReactToCliff sets Jumped, which freezes ground sensing until
 * a delayed CircleReturn clears it, and OnTriggerEnter2D lowers HP from hits and resets fall state
 * on landing.
 */
using UnityEngine;

public class EnemyRunning : MonoBehaviour
{
    /// <summary>
    /// Set only in Start; without the settings object, or with a difficultyStatus outside 0 to 3,
    /// it keeps its default 0 and the first Update treats the enemy as defeated.
    /// </summary>
    private int HP;
    public GameObject EnemyDie;

    private CircleCollider2D myCircle;

    public float gravity;
    private float vsp;

    private bool onGround;
    private bool Jumped;
    public Transform groundSensor;

    private bool cliffAhead;
    public Transform cliffSensor;

    private bool touchWall;
    public Transform wallSensor;
    public LayerMask wall;
    public LayerMask ground;

    private Rigidbody2D myBody;
    private Animator myAnimator;
    public float moveSpeed;
    public float jumpHeight;

    /// <summary>
    /// Makes ReactToCliff fire once per ledge; cleared when ground returns with no ledge ahead, or
    /// on touching a Solid or OneWay trigger.
    /// </summary>
    bool reacted;

    // Use this for initialization
    void Start ()
    {
        // moveSpeed and jumpHeight are offsets from the inspector values, so an inspector
        // moveSpeed of 5 becomes 2 for status 0 with selected 0; status 3 ignores selected.
        if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >=1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 3;
                }
                else
                {
                    HP = 4;
                }
            }

            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 2;
                    moveSpeed -= 2.0f;
                    jumpHeight -= 1.0f;
                }
                else
                {
                    HP = 2;
                    moveSpeed -= 1.5f;
                    jumpHeight -= 0.5f;
                }
            }

            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 1;
                    moveSpeed -= 3.0f;
                    jumpHeight -= 2.5f;
                }
                else
                {
                    HP = 1;
                    moveSpeed -= 2.0f;
                    jumpHeight -= 1.5f;
                }
            }

            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 5;
                moveSpeed += 1.0f;
                jumpHeight += 0.5f;
            }
        }


        myAnimator = GetComponent<Animator>();
        myBody = GetComponent<Rigidbody2D>();
        Jumped = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Destroy is deferred to frame end, so the rest of Update still runs once; each living
        // player gets 2 points per kill.
        if(HP<=0)
        {

            if (EnemyDie != null)
            {
                GameObject EnemyDieOb = (GameObject)Instantiate(EnemyDie, transform.position, transform.rotation);
            }

            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 2;
            }

            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 2;
            }

            Destroy(this.gameObject);
        }


        touchWall = Physics2D.OverlapCircle(wallSensor.position, 0.1f, wall);

        // While Jumped, onGround and cliffAhead keep their pre-jump values, so the ledge branch
        // cannot refire mid-air and GetGravity keeps accumulating fall speed.
        if (!Jumped)
        {
            onGround = Physics2D.OverlapCircle(groundSensor.position, 0.4f, ground);
            cliffAhead = !Physics2D.OverlapCircle(cliffSensor.position, 0.1f, ground);
        }

        if (touchWall)
        {
            // Reverses walking because GetGravity uses -moveSpeed * scale.x; the flip repeats on
            // every frame the sensor still overlaps a wall.
            transform.localScale = new Vector3(-transform.localScale.x, 1, 1);
        }

        if (onGround && cliffAhead && !reacted)
        {
            // The int overload excludes the upper bound, so r is 0, 1 or 2 with equal chance.
            ReactToCliff(Random.Range(0, 3));
        }

        if (onGround && !cliffAhead && reacted)
        {
            reacted = false;
        }


        // Velocity is set only while the settings object exists and isStop is false.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (!FindObjectOfType<DontDestroyPlayerSelected>().isStop)
            {
                GetGravity();
            }
        }


        myAnimator.SetBool("onGround", onGround);
    }

    /// <summary>
    /// 0 jumps at full jumpHeight and unlocks sensing after 1.4 s; 1 hops at a third, so 6 becomes
    /// 2, with a 0.7 s lock; 2 zeroes horizontal speed and turns around, though the next GetGravity
    /// call restores walking speed.
    /// </summary>
    void ReactToCliff(float r)
    {
        if (r == 0.0f)
        {
            myBody.velocity = new Vector2(myBody.velocity.x,jumpHeight);
            Jumped = true;
            Invoke("CircleReturn", 1.4f);
        }

        if (r == 1.0f)
        {
            myBody.velocity = new Vector2(myBody.velocity.x, jumpHeight/3f);
            Jumped = true;
            Invoke("CircleReturn", 0.7f);
        }

        if (r > 1.0f)
        {
            myBody.velocity = new Vector2(0.0f, myBody.velocity.y);
            transform.localScale = new Vector3(-transform.localScale.x, 1, 1);
        }

        reacted = true;
    }

    /// <summary>
    /// While airborne or jumped, vsp grows by gravity times frame time and is added onto the
    /// current vertical velocity each call, so descent compounds; on ground it resets to 0. A
    /// scale.x of 1 walks left, -1 walks right.
    /// </summary>
    void GetGravity()
    {
        if (!onGround || Jumped == true)
        {
            vsp -= gravity * Time.deltaTime;
        }
        else
        {
            vsp = 0.0f;
        }
        myBody.velocity = new Vector2(-moveSpeed * transform.localScale.x, myBody.velocity.y + vsp);
    }

    void CircleReturn()
    {
        Jumped = false;
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Damage is read from the first matching state component in the scene, not from ifTouch;
        // every branch needs this object's tag to be Enemy and gives the shooter's player 1 point.
        if (this.tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            HP -= FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }

        if (this.tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }

        if (this.tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }


        if (this.tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            HP -= FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }

        if (this.tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }

        if (this.tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            HP -= FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }

        // Cancels accumulated fall speed and re-arms ledge reactions on landing.
        if (ifTouch.tag == "Solid" || ifTouch.tag == "OneWay")
        {
            reacted = false;
            myBody.velocity = new Vector2(-moveSpeed * transform.localScale.x, 0.0f);
            vsp = 0.0f;
        }

    }
}
