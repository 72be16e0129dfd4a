/*
 * Runs a mini boss through timed phases. While isON is set, three independent timers open the body
 * and the two side doors. Each opening fires one volley, then an Invoke call closes it after a
 * fixed time and rolls a random head start for the next opening. The body volley also starts a
 * downward dive. Touching Solid or OneWay ground ends the dive with a slam that scatters small
 * bullets, shakes the camera and lifts the boss until ReturnMoveStatusToStop halts vertical
 * motion. Patrol direction flips on a timer or at PathPoint triggers. HP is lowered from outside
 * by s6_MiniBoss2AttackZone, and dropping below a third of the starting HP switches once to
 * crazyMode.
 */
using UnityEngine;

public class s6_MiniBoss2 : MonoBehaviour
{
    private Rigidbody2D mybody;

    public GameObject miniBossDeath;

    /// <summary>
    /// Holds every Animator on this object and its children, collected in Start; Animate writes
    /// crazyMode and actionStatus into all of them each frame.
    /// </summary>
    private Animator[] animators;

    public GameObject bossSuperBoom;
    /// <summary>
    /// Holds three spawn points for the body volley. Crazy mode uses indices 0 to 2 together;
    /// otherwise RandomSuperBoomPosition picks one of them.
    /// </summary>
    public Transform[] mainShootPoint;

    public GameObject bossBulletL;
    public GameObject bossBulletR;
    /// <summary>
    /// Index 0 is where the left door's bullets spawn and index 1 the right door's.
    /// </summary>
    public Transform[] DoorShootPoint;

    public GameObject bossSmallBullet;

    public GameObject earthquakeSoundEffect;

    public bool isON;
    public float HP;
    /// <summary>
    /// Holds HP after the difficulty change in Start; the crazy-mode threshold is a third of this
    /// value.
    /// </summary>
    private float originHP;
    public bool crazyMode;

    /// <summary>
    /// Is 0 while the body is closed and its open timer runs, and 1 while it is open and may fire.
    /// ReturnActionZero sets it back to 0, and it also feeds the ActionStatus animator parameter.
    /// </summary>
    public int actionStatus;
    public int doorL_ActionStatus;
    public int doorR_ActionStatus;


    private float countBodyOpenDelay;
    private float countBodyCloseDelay;
    /// <summary>
    /// Seconds of closed time before the body opens; crazy mode lowers it by 3.
    /// </summary>
    public float countBodyOpenTime;


    private float countDoorLOpenDelay;
    private float countDoorLCloseDelay;
    public float countDoorLOpenTime;


    private float countDoorROpenDelay;
    private float countDoorRCloseDelay;
    public float countDoorROpenTime;


    /// <summary>
    /// These per-opening shot timers grow only while their part is open. Each must pass 1.0 s
    /// (body) or 1.3 s (doors) before that opening's single volley.
    /// </summary>
    private float countMainShootDelay;
    private float countLShootDelay;
    private float countRShootDelay;

    /// <summary>
    /// One-shot latches: a volley clears its latch and the matching Return...ActionZero sets it
    /// again, so each opening fires at most once.
    /// </summary>
    public bool mainShootChance;
    public bool doorLShootChance;
    public bool doorRShootChance;

    public float moveSpeed;
    private float countLRDelay;
    public float countLRTime;
    /// <summary>
    /// Base patrol interval captured in Start; RandomLRTime adds 0, 1 or 2 seconds to it.
    /// </summary>
    private float originLRTime;

    /// <summary>
    /// Cooldown for the ground slam: after downAttackChance is used, it refills after 1 second of
    /// isON time.
    /// </summary>
    private float countDownAttackDelay;
    public bool downAttackChance;
    public bool isLeft;

    public float gravity;
    /// <summary>
    /// Vertical speed accumulator for the dive and the rebound, added on top of the body's current
    /// y velocity each frame.
    /// </summary>
    private float vsp;
    public bool canChangeMoveChance;
    /// <summary>
    /// 0 means stop, 1 dive (vsp decreases) and 2 rebound (vsp increases); it is only applied while
    /// canChangeMoveChance is true.
    /// </summary>
    public int nowMove;

    private float countSmallShootDelay;
    public bool smallShootChance;

    public CameraShakeForS6MiniBoss2 cameraShake;

    // Use this for initialization
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();

        // Difficulty scaling happens only when a selection object exists; otherwise the inspector
        // values stay. The delay counters start at 0, so a negative shift means a longer wait. At
        // difficulty 3 the body needs 1.0 + 1.55 = 2.55 s open before its volley, and each door
        // 1.3 + 1.55 = 2.85 s. ReturnActionZero and the door resets zero these counters, so the
        // shift affects only the first opening of each part.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = HP;
                    countMainShootDelay = countMainShootDelay;
                    countLShootDelay = countLShootDelay;
                    countRShootDelay = countRShootDelay;
                }
                else
                {
                    HP = HP + 120;
                    countMainShootDelay = countMainShootDelay - 1.2f;
                    countLShootDelay = countLShootDelay - 1.2f;
                    countRShootDelay = countRShootDelay - 1.2f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = HP - 250;
                    countMainShootDelay = countMainShootDelay + 1.0f;
                    countLShootDelay = countLShootDelay + 1.0f;
                    countRShootDelay = countRShootDelay + 1.0f;
                }
                else
                {
                    HP = HP - 100;
                    countMainShootDelay = countMainShootDelay + 0.3f;
                    countLShootDelay = countLShootDelay + 0.3f;
                    countRShootDelay = countRShootDelay + 0.3f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = HP - 500;
                    // A shift of +3.0 already exceeds both thresholds, so the first volleys fire
                    // on the first frame of each opening.
                    countMainShootDelay = countMainShootDelay + 3.0f;
                    countLShootDelay = countLShootDelay + 3.0f;
                    countRShootDelay = countRShootDelay + 3.0f;
                }
                else
                {
                    HP = HP - 300;
                    countMainShootDelay = countMainShootDelay + 1.8f;
                    countLShootDelay = countLShootDelay + 1.8f;
                    countRShootDelay = countRShootDelay + 1.8f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = HP + 200;
                countMainShootDelay = countMainShootDelay - 1.55f;
                countLShootDelay = countLShootDelay - 1.55f;
                countRShootDelay = countRShootDelay - 1.55f;
            }
        }

        // Captured after the difficulty change so the crazy threshold follows the adjusted HP.
        originHP = HP;

        countSmallShootDelay = 0.0f;

        // Stored so each later pick in RandomLRTime is an offset from this base, not from the
        // previous pick.
        originLRTime = countLRTime;
    }

    // Update is called once per frame
    void Update()
    {
        // Death is checked before any behaviour. It spawns the death effect, gives 7500 to each
        // player still alive, re-enables pausing and camera following, then destroys the boss.
        // Destroy takes effect at the end of the frame, so the rest of this Update still runs
        // once.
        if (HP <= 0)
        {
            if (miniBossDeath != null)
            {
                Instantiate(miniBossDeath, transform.position, transform.rotation);
            }

            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 7500;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 7500;
            }

            if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().canPause == false)
            {
                FindObjectOfType<DontDestroyPlayerSelected>().canPause = true;
            }

            FindObjectOfType<CameraControllerState6>().isFollowing = true;

            Destroy(gameObject);
        }
        else if (HP < (originHP / 3) && crazyMode == false)
        {
            // Crazy mode starts once HP drops below a third of originHP; for example, with
            // originHP 900 it starts below 300. Being an else-if, it never triggers on the death
            // frame, and the crazyMode flag keeps the +100 HP and the shorter timings to a single
            // application.
            HP = HP + 100;
            crazyMode = true;

            countBodyOpenTime = countBodyOpenTime - 3;
            countDoorLOpenTime = countDoorLOpenTime - 2;
            countDoorROpenTime = countDoorROpenTime - 2;
            moveSpeed = moveSpeed + 2.0f;
        }


        // All timers, attacks and movement pause while isON is false; only Animate still runs.
        if (isON)
        {
            if (actionStatus == 0)
            {
                // Each part's open timer advances only while that part is closed.
                countBodyOpenDelay += Time.deltaTime;
            }

            if (doorL_ActionStatus == 0)
            {
                countDoorLOpenDelay += Time.deltaTime;
            }

            if (doorR_ActionStatus == 0)
            {
                countDoorROpenDelay += Time.deltaTime;
            }
            //----------------------------
            if (downAttackChance == false)
            {
                countDownAttackDelay += Time.deltaTime;
            }

            // Refills the slam after 1 s; OnTriggerEnter2D consumes downAttackChance on ground
            // contact.
            if (countDownAttackDelay > 1.0f)
            {
                countDownAttackDelay = 0.0f;
                downAttackChance = true;
            }
            //-------
            if (smallShootChance == false)
            {
                countSmallShootDelay += Time.deltaTime;
            }

            // Uses the same 1 s refill for the small-bullet burst, which the slam consumes
            // separately.
            if (countSmallShootDelay > 1.0f)
            {
                countSmallShootDelay = 0.0f;
                smallShootChance = true;
            }
            //---------------------------
            if (countBodyOpenDelay > countBodyOpenTime)
            {
                // An opening schedules its own close 4 s later. The counter is zeroed and grows
                // only while the body is closed, so the open phase does not retrigger it.
                actionStatus = 1;
                countBodyOpenDelay = 0;

                Invoke("ReturnActionZero", 4.0f);
            }

            if (actionStatus == 1)
            {
                countMainShootDelay += Time.deltaTime;
                // Fires once per opening, after more than 1 s open and only if mainShootChance was
                // reset. Firing also arms the dive by setting nowMove 1 with canChangeMoveChance.
                if (countMainShootDelay > 1.0f && mainShootChance == true)
                {
                    mainShootChance = false;
                    canChangeMoveChance = true;
                    nowMove = 1;

                    if (crazyMode)
                    {
                        Instantiate(bossSuperBoom, mainShootPoint[0].position, transform.rotation);
                        Instantiate(bossSuperBoom, mainShootPoint[1].position, transform.rotation);
                        Instantiate(bossSuperBoom, mainShootPoint[2].position, transform.rotation);
                    }
                    else
                    {
                        // Random.Range with int arguments excludes the upper bound, so the
                        // argument is 0 to 4.
                        RandomSuperBoomPosition(Random.Range(0, 5));
                    }

                }
            }
            //------------------------------------------------

            if (countDoorLOpenDelay > countDoorLOpenTime)
            {
                // The left door cycle mirrors the body's, but it stays open 4.25 s and waits more
                // than 1.3 s before its volley.
                doorL_ActionStatus = 1;
                countDoorLOpenDelay = 0.0f;

                Invoke("ReturnDoorLActionZero", 4.25f);
            }

            if (doorL_ActionStatus == 1)
            {
                countLShootDelay += Time.deltaTime;
                if (countLShootDelay > 1.3f && doorLShootChance == true)
                {
                    // Volley size is 4 bullets, 7 in crazy mode, 9 if also at difficulty 2, and 11
                    // if in addition selected is 0. Each bullet rolls its own speed and jump in
                    // Start, so identical spawns spread out.
                    doorLShootChance = false;
                    Instantiate(bossBulletL, DoorShootPoint[0].position, transform.rotation);
                    Instantiate(bossBulletL, DoorShootPoint[0].position, transform.rotation);
                    Instantiate(bossBulletL, DoorShootPoint[0].position, transform.rotation);
                    Instantiate(bossBulletL, DoorShootPoint[0].position, transform.rotation);

                    if (crazyMode)
                    {
                        Instantiate(bossBulletL, DoorShootPoint[0].position, transform.rotation);
                        Instantiate(bossBulletL, DoorShootPoint[0].position, transform.rotation);
                        Instantiate(bossBulletL, DoorShootPoint[0].position, transform.rotation);

                        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
                        {

                            Instantiate(bossBulletL, DoorShootPoint[0].position, transform.rotation);
                            Instantiate(bossBulletL, DoorShootPoint[0].position, transform.rotation);

                            if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                            {
                                Instantiate(bossBulletL, DoorShootPoint[0].position, transform.rotation);
                                Instantiate(bossBulletL, DoorShootPoint[0].position, transform.rotation);
                            }
                        }
                    }
                }
            }

            //------------------------------------------------

            if (countDoorROpenDelay > countDoorROpenTime)
            {
                // The right door works the same as the left, using DoorShootPoint[1] and
                // bossBulletR.
                doorR_ActionStatus = 1;
                countDoorROpenDelay = 0.0f;

                Invoke("ReturnDoorRActionZero", 4.25f);
            }

            if (doorR_ActionStatus == 1)
            {
                countRShootDelay += Time.deltaTime;
                if (countRShootDelay > 1.3f && doorRShootChance == true)
                {
                    doorRShootChance = false;
                    Instantiate(bossBulletR, DoorShootPoint[1].position, transform.rotation);
                    Instantiate(bossBulletR, DoorShootPoint[1].position, transform.rotation);
                    Instantiate(bossBulletR, DoorShootPoint[1].position, transform.rotation);
                    Instantiate(bossBulletR, DoorShootPoint[1].position, transform.rotation);

                    if (crazyMode)
                    {
                        Instantiate(bossBulletR, DoorShootPoint[1].position, transform.rotation);
                        Instantiate(bossBulletR, DoorShootPoint[1].position, transform.rotation);
                        Instantiate(bossBulletR, DoorShootPoint[1].position, transform.rotation);

                        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
                        {

                            Instantiate(bossBulletR, DoorShootPoint[1].position, transform.rotation);
                            Instantiate(bossBulletR, DoorShootPoint[1].position, transform.rotation);

                            if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                            {
                                Instantiate(bossBulletR, DoorShootPoint[1].position, transform.rotation);
                                Instantiate(bossBulletR, DoorShootPoint[1].position, transform.rotation);
                            }
                        }
                    }
                }
            }

            //-------------------------

            countLRDelay += Time.deltaTime;

            // Reverses patrol on the timer. countLRTime itself is rerolled only by ResetLRDelay or
            // ResetLRDelayForAfterCrazyDown.
            if (countLRDelay > countLRTime)
            {
                countLRDelay = 0;
                if (isLeft)
                {
                    isLeft = false;
                }
                else
                {
                    isLeft = true;
                }
            }

            if (isLeft)
            {
                // Horizontal velocity is overwritten every frame while the existing y component is
                // kept.
                mybody.velocity = new Vector2(-moveSpeed, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(moveSpeed, mybody.velocity.y);
            }

            //------

            if (canChangeMoveChance)
            {
                // A slam sets nowMove 2 without arming canChangeMoveChance, so its rebound only
                // plays if a volley armed the flag earlier. Stopping disarms the flag, so this
                // branch runs once per stop.
                if (nowMove == 0)
                {
                    mybody.velocity = new Vector2(mybody.velocity.x, 0);
                    vsp = 0;
                    canChangeMoveChance = false;
                }
                else if (nowMove == 1)
                {
                    // For the dive, gravity·dt is subtracted from vsp, and vsp is added to the
                    // current y velocity, so the descent speeds up faster than linearly. With
                    // gravity 10 at 60 fps, vsp drops by about 0.17 per frame.
                    vsp -= gravity * Time.deltaTime;
                    mybody.velocity = new Vector2(mybody.velocity.x, mybody.velocity.y + vsp);
                }
                else if (nowMove == 2)
                {
                    // The rebound mirrors the dive, climbing with growing speed until nowMove
                    // becomes 0.
                    vsp += gravity * Time.deltaTime;
                    mybody.velocity = new Vector2(mybody.velocity.x, mybody.velocity.y + vsp);
                }
            }
        }

        // Runs even when isON is false, so animators show the current state before the fight
        // starts.
        Animate();
    }

    //---------------

    void ReturnActionZero()
    {
        // Closing the body resets the shot counter and latch, then rolls the next head start.
        actionStatus = 0;
        countMainShootDelay = 0;
        mainShootChance = true;
        RandomReturnBodyOpenDelay(Random.Range(0, 6));
    }

    void RandomReturnBodyOpenDelay(int randomNumber)
    {
        // Random.Range(0, 6) gives 0 to 5: 0 to 2 (half the time) start from 0, 3 starts 5 s
        // ahead, and 4 or 5 start 3 s ahead. With countBodyOpenTime 8, the next opening comes
        // after 8, 3 or 5 s.
        if (randomNumber < 3)
        {
            countBodyOpenDelay = 0;
        }
        if (randomNumber > 3)
        {
            countBodyOpenDelay = 3;
        }
        if (randomNumber == 3)
        {
            countBodyOpenDelay = 5;
        }
    }

    void RandomSuperBoomPosition(int randomNumber)
    {
        // For an argument of 0 to 4, values 0 and 1 use point 0, value 4 uses point 1, and values
        // 2 and 3 use point 2.
        if (randomNumber < 2)
        {
            Instantiate(bossSuperBoom, mainShootPoint[0].position, transform.rotation);
        }
        else if (randomNumber > 3)
        {
            Instantiate(bossSuperBoom, mainShootPoint[1].position, transform.rotation);
        }
        else
        {
            Instantiate(bossSuperBoom, mainShootPoint[2].position, transform.rotation);
        }
    }

    //---------
    void ReturnDoorLActionZero()
    {
        // Closing the left door resets its shot counter and latch, then rolls the next head start.
        doorL_ActionStatus = 0;
        countLShootDelay = 0;
        doorLShootChance = true;
        RandomReturnDoorLOpenDelay(Random.Range(0, 6));
    }

    void RandomReturnDoorLOpenDelay(int randomNumber)
    {
        // Values 0 to 2 start at 0, value 3 starts 3 s ahead, and values 4 or 5 start 2 s ahead.
        if (randomNumber < 3)
        {
            countDoorLOpenDelay = 0;
        }
        if (randomNumber > 3)
        {
            countDoorLOpenDelay = 2;
        }
        if (randomNumber == 3)
        {
            countDoorLOpenDelay = 3;
        }
    }

    //---------
    void ReturnDoorRActionZero()
    {
        // The right door closes and rerolls like the left door, with the same head starts.
        doorR_ActionStatus = 0;
        countRShootDelay = 0;
        doorRShootChance = true;
        RandomReturnDoorROpenDelay(Random.Range(0, 6));
    }

    void RandomReturnDoorROpenDelay(int randomNumber)
    {
        if (randomNumber < 3)
        {
            countDoorROpenDelay = 0;
        }
        if (randomNumber > 3)
        {
            countDoorROpenDelay = 2;
        }
        if (randomNumber == 3)
        {
            countDoorROpenDelay = 3;
        }
    }

    void Animate()
    {
        // Writes both parameters into every animator found in Start; with none found, the loop
        // does nothing.
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetBool("CrazyMode", crazyMode);
            animators[a].SetInteger("ActionStatus", actionStatus);
        }
    }

    //----------

    void ReturnMoveStatusToStop()
    {
        // Ends a dive or rebound; Update's nowMove 0 branch then zeroes vertical speed. It is
        // reached by the 1.89 s Invoke after a slam, or earlier at MiniBoss2TopStopLine in crazy
        // mode.
        nowMove = 0;
    }

    /// <summary>
    /// Public so that s6_MiniBoss2AttackZone can also call it when it hits a PathPoint.
    /// </summary>
    public void ResetLRDelay()
    {
        countLRDelay = 0;
        RandomLRTime(Random.Range(0, 5));
    }

    public void ResetLRDelayForAfterCrazyDown()
    {
        // Starting at -2 delays the next timed reversal by 2 extra seconds after a crazy-mode slam
        // flips direction.
        countLRDelay = -2;
        RandomLRTime(Random.Range(0, 5));
    }

    void RandomLRTime(int randomNumber)
    {
        // For an argument of 0 to 4, values 0 and 1 give the base, value 4 gives base + 1, and
        // values 2 and 3 give base + 2. A base of 3 yields 3, 5 or 4 s.
        if (randomNumber < 2)
        {
            countLRTime = originLRTime;
        }
        else if (randomNumber > 3)
        {
            countLRTime = originLRTime + 1;
        }
        else
        {
            countLRTime = originLRTime + 2;
        }
    }

    //--------------------
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // In crazy mode only, this named trigger cuts the rebound short; the pending 1.89 s Invoke
        // later just sets 0 again.
        if (crazyMode && ifTouch.name == "MiniBoss2TopStopLine")
        {
            ReturnMoveStatusToStop();
        }
        //--------
        if (ifTouch.tag == "PathPoint")
        {
            // PathPoint contact reverses the patrol and rerolls its interval.
            if (isLeft)
            {
                isLeft = false;
            }
            else
            {
                isLeft = true;
            }

            ResetLRDelay();
        }
        //-------
        if (ifTouch.tag == "Solid" && downAttackChance || ifTouch.tag == "OneWay" && downAttackChance)
        {
            // Because && binds tighter than ||, either ground tag counts only while
            // downAttackChance is ready. Using it starts the 1 s cooldown.
            downAttackChance = false;

            if (earthquakeSoundEffect != null)
            {
                GameObject eqSE = Instantiate(earthquakeSoundEffect) as GameObject;
            }

            if (bossSmallBullet != null)
            {
                // The small-bullet burst is 7 bullets, 15 in crazy mode, 17 at difficulty 2 and 19
                // if selected is 0. It has its own 1 s cooldown apart from the slam.
                if (smallShootChance)
                {
                    smallShootChance = false;

                    Instantiate(bossSmallBullet, transform.position, transform.rotation);
                    Instantiate(bossSmallBullet, transform.position, transform.rotation);
                    Instantiate(bossSmallBullet, transform.position, transform.rotation);
                    Instantiate(bossSmallBullet, transform.position, transform.rotation);
                    Instantiate(bossSmallBullet, transform.position, transform.rotation);
                    Instantiate(bossSmallBullet, transform.position, transform.rotation);
                    Instantiate(bossSmallBullet, transform.position, transform.rotation);

                    if (crazyMode)
                    {
                        Instantiate(bossSmallBullet, transform.position, transform.rotation);
                        Instantiate(bossSmallBullet, transform.position, transform.rotation);
                        Instantiate(bossSmallBullet, transform.position, transform.rotation);
                        Instantiate(bossSmallBullet, transform.position, transform.rotation);
                        Instantiate(bossSmallBullet, transform.position, transform.rotation);
                        Instantiate(bossSmallBullet, transform.position, transform.rotation);
                        Instantiate(bossSmallBullet, transform.position, transform.rotation);
                        Instantiate(bossSmallBullet, transform.position, transform.rotation);

                        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
                        {

                            Instantiate(bossSmallBullet, transform.position, transform.rotation);
                            Instantiate(bossSmallBullet, transform.position, transform.rotation);
                            if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                            {
                                Instantiate(bossSmallBullet, transform.position, transform.rotation);
                                Instantiate(bossSmallBullet, transform.position, transform.rotation);
                            }
                        }
                    }
                }
            }

            if (crazyMode)
            {
                // In crazy mode each slam also reverses the patrol and adds 2 s before the next
                // timed reversal.
                if (isLeft)
                {
                    isLeft = false;
                }
                else
                {
                    isLeft = true;
                }

                ResetLRDelayForAfterCrazyDown();
            }

            if (cameraShake != null)
            {
                cameraShake.ShakeCameraFunction(0.5f, 1.5f);
            }

            // Switches to the rebound with vsp reset. Crazy mode starts the climb with y velocity
            // 2, otherwise 0.
            nowMove = 2;

            if (crazyMode)
            {
                mybody.velocity = new Vector2(mybody.velocity.x, 2);
            }
            else
            {
                mybody.velocity = new Vector2(mybody.velocity.x, 0);
            }

            vsp = 0;

            // Stops the rebound after 1.89 s unless the top stop line stops it first.
            Invoke("ReturnMoveStatusToStop", 1.89f);
        }
    }
}
