/*
 * A charging emitter for a big laser. On start it picks a player to follow, mirrors itself when it
 * is right of the main camera, and sets a fixed vertical velocity toward that player's height at
 * that moment. Update then steps actionStatus from 0 to 7 on timers kept in
 * countNextActionStatusTime. At the end of status 1 it turns on the linked laser object, and at 7
 * it destroys itself. During status 1, hits from player projectiles lengthen the timer and delay
 * the shot.
 */
using UnityEngine;

public class Boss8_Skill7_BigLaserListShootReady : MonoBehaviour
{
    private Rigidbody2D mybody;
    private CapsuleCollider2D myCapsule;
    private Animator[] animators;

    public GameObject bigLaserListShootON;

    public int actionStatus;
    public float upAndDownMoveSpeed;

    private float countNextActionStatusDelay;
    /// <summary>
    /// The inspector value sets how long status 0 lasts. Each transition then overwrites it with
    /// the length of the next status.
    /// </summary>
    public float countNextActionStatusTime;

    private bool follow1P;

    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        myCapsule = GetComponent<CapsuleCollider2D>();
        animators = GetComponentsInChildren<Animator>();

        if (FindObjectOfType<Boss8>().GetComponent<Boss8>().crazyMode == true)
        {
            // In crazy mode the vertical drift is 0.2 units per second faster.
            upAndDownMoveSpeed += 0.2f;
        }

        countNextActionStatusDelay = 0;

        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            // With two players, a dead player 1 sends it after player 2 and a dead player 2 sends
            // it after player 1. Only when both are alive is the choice random.
            if (FindObjectOfType<Player>().life <= 0)
            {
                follow1P = false;
            }
            else if (FindObjectOfType<Player2P>().life <= 0)
            {
                follow1P = true;
            }
            else
            {
                RandomFollowPlayer(Random.Range(0, 4)); //2/4機率是追1P，其他機率是追2P
            }
        }
        else
        {
            // When no Player2P exists, it always follows player 1.
            follow1P = true;
        }

        if(transform.position.x > GameObject.Find("MainCamera").transform.position.x)
        {
            // Negating the x scale mirrors the object to face the other way when it spawns right
            // of the camera.
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }

        if (follow1P == true)
        {
            // Velocity is set only here, never in Update. It moves down if it starts above the
            // target and up otherwise, and it does not re-aim later.
            if (transform.position.y > FindObjectOfType<Player>().transform.position.y)
            {
                mybody.velocity = new Vector2(0, -upAndDownMoveSpeed);
            }
            else
                mybody.velocity = new Vector2(0, upAndDownMoveSpeed);
        }
        else if (follow1P == false)
        {
            if (transform.position.y > FindObjectOfType<Player2P>().transform.position.y)
            {
                mybody.velocity = new Vector2(0, -upAndDownMoveSpeed);
            }
            else
                mybody.velocity = new Vector2(0, upAndDownMoveSpeed);
        }






    }

    void Update()
    {
        countNextActionStatusDelay += Time.deltaTime;

        // While the timer exceeds 6.5, the object is put into the same attack state used when the
        // laser fires.
        if (countNextActionStatusTime > 6.5f)
        {
            tag = "EnemyAttack";
            myCapsule.enabled = false;
            myCapsule.isTrigger = false;
        }

        if (actionStatus == 0)
        {
            if (countNextActionStatusDelay > countNextActionStatusTime)
            {
                countNextActionStatusDelay = 0;
                // Status 1 lasts 2 s before any hits extend it.
                countNextActionStatusTime = 2;
                actionStatus = 1;
            }
        }
        else if (actionStatus == 1)
        {
            if (countNextActionStatusDelay > countNextActionStatusTime)
            {
                countNextActionStatusDelay = 0;
                countNextActionStatusTime = 0.55f;
                // Once the tag is EnemyAttack, the checks in OnTriggerEnter2D no longer match, and
                // disabling the collider stops further trigger events.
                tag = "EnemyAttack";
                myCapsule.enabled = false;
                myCapsule.isTrigger = false;

                if(bigLaserListShootON != null)
                {
                    // The linked object must carry Boss8_Skill7_BigLaserListShoot and AudioSource
                    // components.
                    bigLaserListShootON.GetComponent<Boss8_Skill7_BigLaserListShoot>().isON = true;
                    bigLaserListShootON.GetComponent<AudioSource>().enabled = true;
                }

                actionStatus = 2;
            }
        }
        else if (actionStatus == 2)
        {
            if (countNextActionStatusDelay > countNextActionStatusTime)
            {
                countNextActionStatusDelay = 0;
                // After firing, statuses 2 to 6 last 0.55, 0.55, 3, 0.7 and 1.5 s, which is about
                // 6.3 s in total before status 7.
                countNextActionStatusTime = 0.55f;
                actionStatus = 3;
            }
        }
        else if (actionStatus == 3)
        {
            if (countNextActionStatusDelay > countNextActionStatusTime)
            {
                countNextActionStatusDelay = 0;
                countNextActionStatusTime = 3;
                actionStatus = 4;
            }
        }
        else if (actionStatus == 4)
        {
            if (countNextActionStatusDelay > countNextActionStatusTime)
            {
                countNextActionStatusDelay = 0;
                countNextActionStatusTime = 0.7f;
                actionStatus = 5;
            }
        }
        else if (actionStatus == 5)
        {
            if (countNextActionStatusDelay > countNextActionStatusTime)
            {
                countNextActionStatusDelay = 0;
                countNextActionStatusTime = 1.5f;
                actionStatus = 6;
            }
        }
        else if (actionStatus == 6)
        {
            if (countNextActionStatusDelay > countNextActionStatusTime)
            {
                countNextActionStatusDelay = 0;
                // No new time is set here because status 7 destroys the object on its first frame.
                actionStatus = 7;
            }
        }
        else if (actionStatus == 7)
        {
            Destroy(gameObject);
        }






        Animate();
    }

    void RandomFollowPlayer(int randomNumber)
    {
        // Inputs 0 and 1 choose player 1, and 2 and 3 choose player 2.
        if (randomNumber < 2)
        {
            follow1P = true;
        }
        else
            follow1P = false;
    }

    void Animate()
    {
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].SetInteger("ActionStatus", actionStatus);
        }
    }

    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Delays apply only in status 1 while the timer is at most 4. Each regular bullet adds 0.2
        // s, each SP bullet 0.06 s and each BOOM 0.01 s. For example, from 2 s, ten regular hits
        // reach 4.0 and an eleventh reaches 4.2, after which hits are ignored.
        if(countNextActionStatusTime <= 4 && actionStatus == 1)
        {
            // Regular bullets count only while a BulletState object exists in the scene. The 2P
            // check below uses BulletState2P the same way.
            if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
            {
                countNextActionStatusTime += 0.2f;
            }
            if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
            {
                countNextActionStatusTime += 0.06f;
            }
            if (tag == "Enemy" && ifTouch.tag == "BOOM")
            {
                countNextActionStatusTime += 0.01f;
            }

            //2P
            if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
            {
                countNextActionStatusTime += 0.2f;
            }
            if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
            {
                countNextActionStatusTime += 0.06f;
            }
            if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
            {
                countNextActionStatusTime += 0.01f;
            }
        }
    }





}
