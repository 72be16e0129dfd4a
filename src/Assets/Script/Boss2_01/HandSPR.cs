/*
 * Drives one boss hand. It takes its hit points from the selected difficulty and player, waits
 * until a Boss2 object exists, then idles for two seconds before moving between waypoints. On each
 * arrival it fires one fan of eight bullets, lingers 4.7 seconds, then picks a random waypoint and
 * repeats. Trigger hits from either player's bullets, special bullets and bombs subtract damage
 * and add score. The hand destroys itself with a death effect when its own HP or the Boss2 HP
 * reaches zero, and the Enemy tag set in Update gates all damage taken in OnTriggerEnter2D.
 */
using UnityEngine;

public class HandSPR : MonoBehaviour
{
    private CircleCollider2D myCircle2D;
    private Rigidbody2D myBody;
    public int HP;
    public GameObject handDeath;
    public GameObject handBullet;

    /// <summary>
    /// Needs at least eight entries, because GetBulletAngles reads indices 0 to 7 on every moving
    /// frame, one per bullet in the volley.
    /// </summary>
    public float[] angles;
    /// <summary>
    /// Bullet rotations rebuilt by GetBulletAngles on every moving frame and used by the eight
    /// Instantiate calls of a volley.
    /// </summary>
    Quaternion rotChange0;
    Quaternion rotChange1;
    Quaternion rotChange2;
    Quaternion rotChange3;
    Quaternion rotChange4;
    Quaternion rotChange5;
    Quaternion rotChange6;
    Quaternion rotChange7;


    //Start the movement state
    private bool bossStart;
    /// <summary>
    /// False during the two-second start delay; once true, the hand moves and shoots.
    /// </summary>
    private bool isON;
    private float countStartTime;

    //Move path
    public Transform[] pathOfPoint;
    /// <summary>
    /// Used as a per-second Lerp fraction, not as a fixed distance per second.
    /// </summary>
    public float handMoveSpeed;
    /// <summary>
    /// Distance at which the hand counts as arrived; needed because Lerp only approaches the point
    /// and never lands exactly on it.
    /// </summary>
    public float pointDone;
    /// <summary>
    /// Index into pathOfPoint of the current target. RandomPath overwrites it, so the inspector
    /// value only sets the first target.
    /// </summary>
    public int countFinishLoopPoint;

    //Move time
    private float countOverlapTime;

    //Shoot
    private bool shootOneChance;

    // Start is called before the first frame update
    void Start()
    {
        //Set HP by difficulty mode and selected player
        if (FindObjectsOfType(typeof(DontDestroyPlayerSelected)).Length >= 1)
        {
            // Difficulty 2 gives 75 HP, or 85 when selected is not 0. Difficulty 1 gives 50 or 60,
            // difficulty 0 gives 20 or 28, and difficulty 3 gives 110 for either player. Any other
            // value, or no DontDestroyPlayerSelected object, keeps the inspector HP.
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 75;
                }
                else
                {
                    HP = 85;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 50;
                }
                else
                {
                    HP = 60;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 20;
                }
                else
                {
                    HP = 28;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 110;
            }
        }
        //variable
        myCircle2D = GetComponent<CircleCollider2D>();
        myBody = GetComponent<Rigidbody2D>();



        isON = false;
        countOverlapTime = 0;
        countStartTime = 0;
        shootOneChance = true;
        bossStart = false;
    }

    // Update is called once per frame
    void Update()
    {
        //Hand dead animation
        if (FindObjectsOfType(typeof(Boss2)).Length >= 1)
        {
            // The hand dies with the boss: when the Boss2 HP is at or below zero, the death effect
            // spawns and the object is destroyed, and no score is awarded in this path.
            if (FindObjectOfType<Boss2>().HP <= 0)
            {
                if (handDeath != null)
                {
                    Instantiate(handDeath, transform.position, transform.rotation);
                }
                Destroy(this.gameObject);
            }
        }

        // Runs once, on the first frame a Boss2 exists. OnTriggerEnter2D checks the Enemy tag
        // before taking damage, so the hand takes no damage until then.
        if ((FindObjectsOfType(typeof(Boss2)).Length >= 1) && !bossStart)
        {

            this.tag = "Enemy";
            bossStart = true;
        }

        if (bossStart)
        {
            //Hand is dead
            if (HP <= 0)
            {
                if (handDeath != null)
                {
                    Instantiate(handDeath, transform.position, transform.rotation);
                }
                // Each living player found gets 1000 points for destroying the hand.
                if (FindObjectsOfType(typeof(Player)).Length >= 1)
                {
                    if (FindObjectOfType<Player>().life > 0)
                    {
                        FindObjectOfType<Player>().score += 1000;
                    }
                }
                if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
                {
                    if (FindObjectOfType<Player2P>().life > 0)
                    {
                        FindObjectOfType<Player2P>().score += 1000;
                    }
                }
                Destroy(this.gameObject);
            }

            //Start state
            if (!isON)
            {
                // Counts only after bossStart, so the two seconds start from the Boss2 appearance,
                // not from scene load.
                countStartTime += Time.deltaTime;

                if (countStartTime > 2)
                {
                    isON = true;
                    countStartTime = 0;
                    // Clears any velocity left on the Rigidbody2D before position-based movement
                    // takes over.
                    myBody.velocity = new Vector3(0, 0, 0);
                }
            }
            else
            {


                //Move state
                GetBulletAngles();

                // Distance is measured before this frame's step. Lerp with t = deltaTime *
                // handMoveSpeed covers that fraction of the remaining gap. For example, speed 3 at
                // 0.02 s per frame moves 6% closer each frame, so the hand slows as it nears the
                // point.
                float pointDistance = Vector3.Distance(pathOfPoint[countFinishLoopPoint].position, transform.position);
                transform.position = Vector3.Lerp(transform.position, pathOfPoint[countFinishLoopPoint].position, Time.deltaTime * handMoveSpeed);
                if (pointDistance <= pointDone)
                {
                    //Shoot State
                    if (shootOneChance)
                    {
                        // shootOneChance limits the fan to one volley of eight bullets per
                        // arrival. It is set again only when a new target is chosen.
                        Instantiate(handBullet, transform.position, rotChange0);
                        Instantiate(handBullet, transform.position, rotChange1);
                        Instantiate(handBullet, transform.position, rotChange2);
                        Instantiate(handBullet, transform.position, rotChange3);
                        Instantiate(handBullet, transform.position, rotChange4);
                        Instantiate(handBullet, transform.position, rotChange5);
                        Instantiate(handBullet, transform.position, rotChange6);
                        Instantiate(handBullet, transform.position, rotChange7);

                        shootOneChance = false;
                    }





                    //Every 4.7s reset stop timing, move to another point and shoot again.
                    countOverlapTime += Time.deltaTime;
                    // The 4.7-second wait counts only frames spent within pointDone of the target.
                    if (countOverlapTime > 4.7f)
                    {
                        countOverlapTime = 0;
                        // Integer Random.Range excludes the upper bound, so the next target index
                        // is 0 to 5 and pathOfPoint needs at least six points. The same index can
                        // be picked again, which keeps the hand in place for another volley.
                        RandomPath(Random.Range(0, 6));
                        shootOneChance = true;

                    }
                }

            }
        }

    }

    /// <summary>
    /// Maps the given number straight to the target index. Values outside 0 to 6 leave
    /// countFinishLoopPoint unchanged.
    /// </summary>
    void RandomPath(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                countFinishLoopPoint = 0;
                break;
            case 1:
                countFinishLoopPoint = 1;
                break;
            case 2:
                countFinishLoopPoint = 2;
                break;
            case 3:
                countFinishLoopPoint = 3;
                break;
            case 4:
                countFinishLoopPoint = 4;
                break;
            case 5:
                countFinishLoopPoint = 5;
                break;
            case 6:
                countFinishLoopPoint = 6;
                break;
        }
    }

    void GetBulletAngles()
    {
        // Each bullet rotation passes the transform's quaternion x and y components, and its z
        // component plus angles[i], to Quaternion.Euler, so the spread between bullets comes from
        // the angles array.
        rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[0]);
        rotChange1 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[1]);
        rotChange2 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[2]);
        rotChange3 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[3]);
        rotChange4 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[4]);
        rotChange5 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[5]);
        rotChange6 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[6]);
        rotChange7 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[7]);
    }

    //HP

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Damage is taken only after Update has set the Enemy tag, and only when the object's name
        // is exactly HandSPR.
        if ((this.tag == "Enemy") && (this.name == "HandSPR"))
        {
            if (FindObjectsOfType(typeof(DeathEffect)).Length >= 1)
            {
                // Any trigger contact that passes the check above unmutes the first DeathEffect
                // audio source found, whatever the collider's tag.
                FindObjectOfType<DeathEffect>().GetComponent<AudioSource>().mute = false;
            }

            //Bullet hit

            if (ifTouch.tag == "Bullet")
            {
                // The damage value comes from whichever BulletState FindObjectOfType returns, not
                // from the colliding object. Player 1 gets 5 points if still alive.
                HP -= FindObjectOfType<BulletState>().BulletAtk;
                if (FindObjectsOfType(typeof(Player)).Length >= 1)
                {
                    if (FindObjectOfType<Player>().life > 0)
                    {
                        FindObjectOfType<Player>().score += 5;
                    }
                }
            }
            //SP_Bullet hit

            if (ifTouch.tag == "SP_Bullet")
            {
                HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
                if (FindObjectsOfType(typeof(Player)).Length >= 1)
                {
                    if (FindObjectOfType<Player>().life > 0)
                    {
                        FindObjectOfType<Player>().score += 5;
                    }
                }
            }

            //Boom hit

            if (ifTouch.tag == "BOOM")
            {
                HP -= FindObjectOfType<BoomState>().boomATK;
                if (FindObjectsOfType(typeof(Player)).Length >= 1)
                {
                    if (FindObjectOfType<Player>().life > 0)
                    {
                        FindObjectOfType<Player>().score += 5;
                    }
                }
            }


            //2P
            //Hit from the bullet in 2P
            if (ifTouch.tag == "Bullet2P")
            {
                // Only this 2P branch checks that the state object exists before reading its
                // attack value. All 2P hits add score to Player2P.
                if (FindObjectsOfType(typeof(BulletState2P)).Length >= 1)
                {
                    HP -= FindObjectOfType<BulletState2P>().BulletAtk;
                    if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
                    {
                        if (FindObjectOfType<Player2P>().life > 0)
                        {
                            FindObjectOfType<Player2P>().score += 5;
                        }
                    }
                }
            }

            //Hit from the SPbullet in 2P
            if (ifTouch.tag == "SP_Bullet2P")
            {
                HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
                if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
                {
                    if (FindObjectOfType<Player2P>().life > 0)
                    {
                        FindObjectOfType<Player2P>().score += 5;
                    }
                }
            }

            //Hit from the boom2P
            if (ifTouch.tag == "BOOM2P")
            {
                HP -= FindObjectOfType<BoomState2P>().boomATK;
                if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
                {
                    if (FindObjectOfType<Player2P>().life > 0)
                    {
                        FindObjectOfType<Player2P>().score += 5;
                    }
                }
            }
        }
    }
}
