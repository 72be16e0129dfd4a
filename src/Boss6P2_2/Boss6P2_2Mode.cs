/*
 * Runs one boss fight as a set of timed states and random choices, driven through a Rigidbody2D.
 * Start scales HP, run speed and the eye-opening wait from the selected difficulty and player,
 * then stores the base values that later threshold and facing logic depends on. FixedUpdate reads
 * three point sensors, adds jump gravity and turns the boss at walls. Update handles HP thresholds
 * and death, advances the eye cycle (actionStatus 0→1→2→3→0), runs the run, jump, ice-rain and
 * hide-attack patterns, then copies the state integers to every child Animator. Facing is kept in
 * the sign of localScale.x, and each flip must swap every L/R prefab and the signed speeds
 * together; nothing moves until a "GetBossStart" trigger sets isON and renames the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Boss6P2_2Mode : MonoBehaviour {

    /// <summary>
    /// Body on this object; every movement is done by writing its velocity.
    /// </summary>
    private Rigidbody2D mybody;
    /// <summary>
    /// Every Animator under this object gets the same five integer parameters each frame in
    /// Animate.
    /// </summary>
    private Animator[] animators;

    public GameObject bossDeathL;
    public GameObject bossDeathR;
    /// <summary>
    /// Death prefab for the current facing, swapped together with the other L/R choices whenever
    /// the boss turns.
    /// </summary>
    private GameObject finalBossDeath;
    public GameObject bossDeathEffect;
    /// <summary>
    /// Update spawns at elements 0 to 4, so this needs at least five points.
    /// </summary>
    public Transform[] bossDeathEffectPoint;

    public Transform eyesLaserShootPoint;
    public GameObject eyesLaserBulletL;
    public GameObject eyesLaserBulletR;
    private GameObject finalSelectEyesLaserBullet;

    /// <summary>
    /// RandomIceBulletShootPoint indexes this with the value it is given; Update passes
    /// Random.Range(0, 14), which yields 0 to 13.
    /// </summary>
    public Transform[] skyIceShootPoint;
    public GameObject[] iceBullet;
    private Transform finalSelectedIceShootPoint;
    private GameObject finalSelectedIceBullet;
    public GameObject bossRoarSound;
    /// <summary>
    /// Set by the ice branch of RandomBulletAttack and cleared by LetsClosingEyes; while set during
    /// actionStatus 2, ice drops every countIceShootTime seconds.
    /// </summary>
    public bool iceShootON;
    private float countIceShootDelay;
    public float countIceShootTime;

    public Transform gunShootPoint;
    public GameObject hideAttackBulletL;
    public GameObject hideAttackBulletR;
    private GameObject finalSelectedHideAttackBullet;
    /// <summary>
    /// Active hide-attack pattern; hideAttackState then steps 3 → 2 → 1 → 0 in Update, and
    /// LetsClosingEyes ends it.
    /// </summary>
    public bool hideAttack;
    private float countHideAttackDelay;
    public float countHideAttackTime;
    /// <summary>
    /// Volleys fired in the current shooting state; three volleys end that state, and
    /// RandomHideAttackMove and LetsClosingEyes set it back to 0.
    /// </summary>
    private int hideAttackShootTime;
    public int hideAttackState;
    public Transform hideAttackMovePositionL;
    public Transform hideAttackMovePositionR;
    public GameObject finishMusicForFinishGame;
    public GameObject finishMusicGoToStage7;
    public Transform leavePoint;
    public GameObject leaveDoor;

    public int actionStatus; // opening = 0, opened = 1, closing = 2, closed = 3

    public int runStatus; // 0 = none, 1 = touchingWall, 2 = trunBackWall
    public int jumpStatus; // 0 = none, 1 = jump

    public float HP;
    private float originHP;
    /// <summary>
    /// Set to 2 in Start, lowered to 1 below 75% HP and to 0 below 50%, so each threshold fires
    /// once; also sent to the animators.
    /// </summary>
    private int statusHP; // Second = 2, First = 1
    /// <summary>
    /// Turned on at the 50% threshold; it doubles ice drops, adds hide-attack bullets, strengthens
    /// camera shakes and enables shadow effects.
    /// </summary>
    public bool crazyMode;
    public GameObject HP75_Sound;
    public GameObject HP50_Sound;

    /// <summary>
    /// Only the "GetBossStart" trigger sets this; the timers, attacks and FixedUpdate physics all
    /// wait on it.
    /// </summary>
    public bool isON;

    public Transform groundSensor;
    /// <summary>
    /// The three sensor flags are refreshed each physics step and read by both FixedUpdate and
    /// Update.
    /// </summary>
    private bool onGround;
    public Transform wallSensor;
    public Transform trunBackSensor;
    private bool touchingWall;
    private bool trunBackWall;
    public LayerMask groundAndWall;
    public float gravity;
    /// <summary>
    /// Extra vertical speed that grows while the boss is in the air after a jump and is added to
    /// velocity.y each physics step.
    /// </summary>
    private float vsp;

    /// <summary>
    /// Lets the closing-eyes attack fire once per closing phase; LetsClosingEyes sets it again.
    /// </summary>
    public bool eyesAttackChance;

    public float afterEyesAttackDelayTime;
    /// <summary>
    /// Copy of afterEyesAttackDelayTime taken in Start; the laser branch restores the delay from
    /// it, and the 50% threshold lowers both by 2.
    /// </summary>
    private float originAfterEyesAttackDelayTime;

    private float countOpeningEyesDelay;
    public float countOpeningEyesTime;
    private float countOpenedEyesDelay;
    public float countOpenedEyesTime;
    private float countClosingEyesDelay;
    public float countClosingEyesTime;
    private float countClosedEyesDelay;
    public float countClosedEyesTime;

    public float moveSpeed;
    /// <summary>
    /// Signed run speeds for each facing: L holds +speed and R holds −speed, and moveSpeed is set
    /// to one of them whenever the boss turns.
    /// </summary>
    private float originMoveSpeedL;
    private float originMoveSpeedR;
    /// <summary>
    /// Makes the wall-impact stop, sound and shake happen once per run into a wall; TurnBack sets
    /// it again.
    /// </summary>
    private bool trunBackChance;
    public float countTouchWallDelayTime;

    /// <summary>
    /// True from take-off until the landing trigger; it turns on gravity in FixedUpdate and the
    /// wall flip on jumps.
    /// </summary>
    public bool jumped;
    public float jumpMoveSpeed;
    /// <summary>
    /// Signed jump speeds, paired with the run speeds above; DoubleJumpPower uses −jumpMoveSpeed,
    /// so the sign follows facing.
    /// </summary>
    private float originJumpMoveSpeedL;
    private float originJumpMoveSpeedR;
    public float jumpHeight;
    public GameObject jumpBulletCreator;
    public float afterJumpActionDelayTime;
    public GameObject EarthquakeSound;
    public CameraShakeForS6MiniBoss2 cameraShake;

    public GameObject runningEffectL;
    public GameObject jumpingEffectL;
    public GameObject runningEffectR;
    public GameObject jumpingEffectR;
    private GameObject finalSelectRunningEffect;
    private GameObject finalSelectJumpingEffect;
    /// <summary>
    /// One counter shared by the running and jumping shadow effects.
    /// </summary>
    private float countShadowDelay;
    public float countShadowTime;

    /// <summary>
    /// Difficulty and selection are applied before the base values are stored, so the HP thresholds
    /// and both signed speeds reflect the chosen difficulty.
    /// </summary>
    void Start () {
        mybody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();

        // Without a DontDestroyPlayerSelected object, HP, moveSpeed and countOpeningEyesTime keep
        // their inspector values.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    // Example: with difficulty 2 and selection 0, HP becomes 5000, so the
                    // thresholds in Update later fall at 3750 and 2500.
                    HP = 5000f;
                    moveSpeed += 2f;
                    countOpeningEyesTime = countOpeningEyesTime; // Temp
                }
                else
                {
                    HP = 5750f;
                    moveSpeed += 3f;
                    countOpeningEyesTime -= 0.8f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 4000f;
                    moveSpeed = moveSpeed; // Temp
                    countOpeningEyesTime += 0.5f;
                }
                else
                {
                    HP = 4500f;
                    moveSpeed += 1f;
                    countOpeningEyesTime -= 0.2f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 2000f;
                    moveSpeed -= 2f;
                    countOpeningEyesTime += 1f;
                }
                else
                {
                    HP = 2500f;
                    moveSpeed -= 1f;
                    countOpeningEyesTime = countOpeningEyesTime; // Temp
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                // Difficulty 3 ignores the selection and uses one set of values.
                HP = 6300f;
                moveSpeed += 4f;
                countOpeningEyesTime -= 1.2f;
            }
        }

        // The boss starts with the L variants; this matches the positive originMoveSpeedL taken
        // below.
        finalBossDeath = bossDeathL;

        statusHP = 2;

        // The 75% and 50% checks in Update are computed from this stored starting HP.
        originHP = HP;
        originMoveSpeedL = moveSpeed;
        // The R speed is stored negated, so assigning it to moveSpeed reverses both the run and
        // the retreat velocities in Update.
        originMoveSpeedR = -moveSpeed;
        originJumpMoveSpeedL = jumpMoveSpeed;
        originJumpMoveSpeedR = -jumpMoveSpeed;

        trunBackChance = true;

        originAfterEyesAttackDelayTime = afterEyesAttackDelayTime;

        hideAttackShootTime = 0;

        finalSelectEyesLaserBullet = eyesLaserBulletL;

        finalSelectedHideAttackBullet = hideAttackBulletL;

        // fot the 2nd mode
        finalSelectRunningEffect = runningEffectL;
        finalSelectJumpingEffect = jumpingEffectL;
    }

    /// <summary>
    /// Runs only after activation; the name test matches the rename done in OnTriggerEnter2D when
    /// "GetBossStart" is touched.
    /// </summary>
    void FixedUpdate()
    {
        if (isON && (name == "Boss6P2_2ModeMainON"))
        {
            // The radius of 0.01 makes each test close to a point check against the groundAndWall
            // layers.
            onGround = Physics2D.OverlapCircle(groundSensor.position, 0.01f, groundAndWall);
            touchingWall = Physics2D.OverlapCircle(wallSensor.position, 0.01f, groundAndWall);
            trunBackWall = Physics2D.OverlapCircle(trunBackSensor.position, 0.01f, groundAndWall);

            // Gravity builds only in the air after a boss jump; everywhere else vsp is zeroed, so
            // no old fall speed is carried into the next jump.
            if (!onGround && jumped)
            {
                // vsp keeps growing and is added to the velocity each step. Example: gravity 10
                // with a 0.02 step gives vsp −0.2, −0.4, −0.6, so velocity.y falls by those
                // amounts in turn.
                vsp -= gravity * Time.deltaTime;
            }
            else
            {
                vsp = 0;
            }

            // On a run into a wall, the first contact stops the boss with a sound and shake, and
            // TurnBack is scheduled after countTouchWallDelayTime to start the retreat.
            if (touchingWall && runStatus == 1)
            {
                if (trunBackChance)
                {
                    trunBackChance = false;
                    mybody.velocity = new Vector2(0, 0);
                    Instantiate(EarthquakeSound);
                    // In crazyMode the shake uses the larger arguments here, as it does at every
                    // other shake call.
                    if (!crazyMode)
                        cameraShake.ShakeCameraFunction(0.30f, 1f);
                    else
                        cameraShake.ShakeCameraFunction(0.65f, 1.10f);
                }
                Invoke("TurnBack", countTouchWallDelayTime);
            }
            else if(trunBackWall && runStatus == 2)
            {
                mybody.velocity = new Vector2(0, 0);
                runStatus = 0;
            }

            // A wall hit in the air stops horizontal motion but keeps vertical speed, then mirrors
            // the boss by negating x scale.
            if (touchingWall && jumped && jumpStatus == 1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                countOpeningEyesDelay = 0; // set the countOpeningEyesDelay a constant -->
                Instantiate(EarthquakeSound);
                if (!crazyMode)
                    cameraShake.ShakeCameraFunction(0.30f, 1f);
                else
                    cameraShake.ShakeCameraFunction(0.65f, 1.10f);
                // y and z scale are forced to 1, so only the sign of x carries facing.
                transform.localScale = new Vector3(-transform.localScale.x, 1f, 1f);

                // Changing final select things to do
                if (transform.localScale.x < 0)
                {
                    finalSelectEyesLaserBullet = eyesLaserBulletR;
                    finalSelectedHideAttackBullet = hideAttackBulletR;
                    finalSelectRunningEffect = runningEffectR;
                    finalSelectJumpingEffect = jumpingEffectR;
                    finalBossDeath = bossDeathR;
                    moveSpeed = originMoveSpeedR;
                    jumpMoveSpeed = originJumpMoveSpeedR;
                }
                else
                {
                    finalSelectEyesLaserBullet = eyesLaserBulletL;
                    finalSelectedHideAttackBullet = hideAttackBulletL;
                    finalSelectRunningEffect = runningEffectL;
                    finalSelectJumpingEffect = jumpingEffectL;
                    finalBossDeath = bossDeathL;
                    moveSpeed = originMoveSpeedL;
                    jumpMoveSpeed = originJumpMoveSpeedL;
                }
                // <--
            }

            // Applied on every physics step after activation; with vsp at 0 on the ground this
            // leaves velocity.y as it is.
            mybody.velocity = new Vector2(mybody.velocity.x, (mybody.velocity.y + vsp)); // Gravity
        }
    }

    /// <summary>
    /// Death and HP thresholds are checked first, even before activation; after that come the state
    /// timers, patterns and attacks, and Animate runs at the end of every frame.
    /// </summary>
    void Update () {
        // On death: five effects, 50000 points to each living player, boss music removed, end
        // music and maybe an exit door, player flags set, the facing death prefab spawned, then
        // this object destroyed.
        if(HP <= 0)
        {
            if(bossDeathEffect != null)
            {
                Instantiate(bossDeathEffect, bossDeathEffectPoint[0].position, transform.rotation);
                Instantiate(bossDeathEffect, bossDeathEffectPoint[1].position, transform.rotation);
                Instantiate(bossDeathEffect, bossDeathEffectPoint[2].position, transform.rotation);
                Instantiate(bossDeathEffect, bossDeathEffectPoint[3].position, transform.rotation);
                Instantiate(bossDeathEffect, bossDeathEffectPoint[4].position, transform.rotation);
            }

            // Points go only to a player whose life is above 0.
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 50000; // add score
                }
            }
            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 50000; // add score
                }
            }

            if (FindObjectsOfType<Boss6P2_2ModeMusic>().Length >= 1)
            {
                Destroy(FindObjectOfType<Boss6P2_2ModeMusic>().gameObject);
            }

            // On difficulty above 0 the result depends on checkPlayersLife: at least 10 with
            // Player2P present, or at least 5 without, spawns the next-stage music and the leave
            // door; lower values spawn the finish music. Example: one player with 4 gets finish
            // music only.
            if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus != 0)
            {
                if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
                {
                    if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().checkPlayersLife >= 10)
                    {
                        Instantiate(finishMusicGoToStage7); // go to next stage
                        Instantiate(leaveDoor, leavePoint.position, leavePoint.rotation);
                    }
                    else if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().checkPlayersLife < 10)
                    {
                        Instantiate(finishMusicForFinishGame);
                    }
                    else if (FindObjectsOfType<Player2P>().Length <= 0 && FindObjectOfType<DontDestroyPlayerSelected>().checkPlayersLife >= 5)
                    {
                        Instantiate(finishMusicGoToStage7); // go to next stage
                        Instantiate(leaveDoor, leavePoint.position, leavePoint.rotation);
                    }
                    else if (FindObjectsOfType<Player2P>().Length <= 0 && FindObjectOfType<DontDestroyPlayerSelected>().checkPlayersLife < 5)
                    {
                        Instantiate(finishMusicForFinishGame);
                    }
                }
            }
            else if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                Instantiate(finishMusicForFinishGame);
            }

            // The death flags are set on each player type that is found, whatever its life.
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                FindObjectOfType<Player>().isDeath = true;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                FindObjectOfType<Player2P>().isDeath2P = true;
            }

            if (finalBossDeath != null)
            {
                Instantiate(finalBossDeath, transform.position, transform.rotation);
            }
            Destroy(gameObject);
        }
        else if(HP < originHP / 2 + originHP / 4 && statusHP == 2) // 75%
        {
            Instantiate(HP75_Sound);
            statusHP = 1;

            if (transform.localScale.x > 1)
            {
                moveSpeed += 2f;
            }
            else
            {
                moveSpeed -= 2f;
            }
            if (transform.localScale.x > 1)
            {
                jumpMoveSpeed += 0.5f;
            }
            else
            {
                jumpMoveSpeed += 0.5f;
            }
            // Both signed base speeds grow by 2 in size, so later turns keep the faster run.
            originMoveSpeedL += 2f;
            originMoveSpeedR -= 2f;
            originJumpMoveSpeedL += 0.5f;
            originJumpMoveSpeedR -= 0.5f;
        }
        else if (HP < originHP / 2 && statusHP == 1) // 50%
        {
            Instantiate(HP50_Sound);
            statusHP = 0;
            crazyMode = true;

            // A negative scale means moveSpeed is negative, so subtracting adds speed in the R
            // direction.
            if (transform.localScale.x < 0)
            {
                moveSpeed -= 7.5f;
            }
            else
            {
                moveSpeed += 7.5f;
            }
            originMoveSpeedL += 7.5f;
            originMoveSpeedR -= 7.5f;

            afterJumpActionDelayTime /= 2;
            countOpeningEyesTime -= 1.5f;
            afterEyesAttackDelayTime -= 2f;
            originAfterEyesAttackDelayTime -= 2f;
            countIceShootTime -= 0.1f;
            countHideAttackTime -= 0.2f;
        }

        // Each phase timer counts only while its phase is current and is zeroed otherwise, so
        // every phase starts timing from 0.
        if (isON)
        {
            if(actionStatus == 0)
            {
                countOpeningEyesDelay += Time.deltaTime;
            }
            else if(actionStatus != 0)
            {
                countOpeningEyesDelay = 0;
            }

            if(actionStatus == 1)
            {
                countOpenedEyesDelay += Time.deltaTime;
            }
            else if(actionStatus != 1)
            {
                countOpenedEyesDelay = 0;
            }

            if(actionStatus == 2)
            {
                countClosingEyesDelay += Time.deltaTime;
            }
            else if(actionStatus != 2)
            {
                countClosingEyesDelay = 0;
            }

            if(actionStatus == 3)
            {
                countClosedEyesDelay += Time.deltaTime;
            }
            else if(actionStatus != 3)
            {
                countClosedEyesDelay = 0;
            }

            // Phase 0 waits countOpeningEyesTime and picks a random action only while the boss is
            // neither running nor jumping; the running and jumping paths each set the timer back
            // to 0 when they end.
            if(actionStatus == 0 && countOpeningEyesDelay > countOpeningEyesTime && runStatus == 0 && jumpStatus == 0)
            {
                RandomActionByCloseEyes(UnityEngine.Random.Range(0, 8));
                countOpeningEyesDelay = 0;
            }

            if (actionStatus == 1 && countOpenedEyesDelay > countOpenedEyesTime)
            {
                actionStatus = 2;
                countOpenedEyesDelay = 0;
            }

            // Phase 2 fires one attack after countClosingEyesTime and stays in phase 2 until
            // LetsClosingEyes, which runs from an Invoke or at the end of the hide attack.
            if (actionStatus == 2 && countClosingEyesDelay > countClosingEyesTime && eyesAttackChance)
            {
                eyesAttackChance = false;
                RandomBulletAttack(UnityEngine.Random.Range(0, 8));
                countClosingEyesDelay = 0;
            }

            if(actionStatus == 3 && countClosedEyesDelay > countClosedEyesTime)
            {
                actionStatus = 0;
                countClosedEyesDelay = 0;
            }

            // A run moves at −moveSpeed, so the L facing with positive speed travels toward
            // negative x; once the wall sensor touches, FixedUpdate takes over.
            if (runStatus == 1 && !touchingWall)
            {
                mybody.velocity = new Vector2(-moveSpeed, mybody.velocity.y);
                if (crazyMode)
                {
                    countShadowDelay += Time.deltaTime;
                    if (countShadowDelay > countShadowTime)
                    {
                        countShadowDelay = 0;
                        Instantiate(finalSelectRunningEffect, transform.position, transform.rotation);
                    }
                }
            }
            else if(runStatus == 2 && !trunBackWall)
            {
                mybody.velocity = new Vector2(moveSpeed / 2, mybody.velocity.y);
            }

            // Take-off velocity was already set by DoubleJumpPower; this marks the jump once while
            // still on the ground, and the landing trigger clears the mark.
            if (jumpStatus == 1 && onGround && !jumped)
            {
                jumped = true;
                if (crazyMode)
                {
                    countShadowDelay += Time.deltaTime;
                    if (countShadowDelay > countShadowTime)
                    {
                        countShadowDelay = 0;
                        Instantiate(finalSelectJumpingEffect, transform.position, transform.rotation);
                    }
                }
            }
            
            // Each drop picks a point from elements 0 to 13 and a prefab from elements 0 to 5;
            // crazyMode adds a second, separately chosen drop.
            if(iceShootON && actionStatus == 2)
            {
                countIceShootDelay += Time.deltaTime;
                if(countIceShootDelay > countIceShootTime)
                {
                    countIceShootDelay = 0;
                    RandomIceBulletShootPoint(UnityEngine.Random.Range(0, 14));
                    RandomIceBullet(UnityEngine.Random.Range(0, 6));
                    Instantiate(finalSelectedIceBullet, finalSelectedIceShootPoint.position, finalSelectedIceShootPoint.rotation);

                    if (crazyMode)
                    {
                        RandomIceBulletShootPoint(UnityEngine.Random.Range(0, 14));
                        RandomIceBullet(UnityEngine.Random.Range(0, 6));
                        Instantiate(finalSelectedIceBullet, finalSelectedIceShootPoint.position, finalSelectedIceShootPoint.rotation);
                    }
                }
            }

            // Hide attack: state 3 fires three volleys, then the tag is set to "Untagged" and
            // state 2 begins; after 1.7 s state 2 teleports to a side, state 1 restores the
            // "EnemyAttack" tag after another 1.7 s, and state 0 fires three more volleys and
            // closes the eyes.
            if (hideAttack && actionStatus == 2)
            {
                if(hideAttackState == 3)
                {
                    countHideAttackDelay += Time.deltaTime;
                    if(countHideAttackDelay > countHideAttackTime && hideAttackShootTime < 3)
                    {
                        // A normal volley is six bullets from the gun point; crazyMode adds four,
                        // difficulty 2 adds two more, and selection 0 on that difficulty adds two
                        // more, for up to 14.
                        Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                        Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                        Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                        Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                        Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                        Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                        if (crazyMode)
                        {
                            Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                            Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                            Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                            Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                            // Only the first shooting state has the difficulty 2 extra bullets;
                            // state 0 stops at ten.
                            if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
                            {
                                Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                                Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                                {
                                    Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                                    Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                                }
                            }
                        }
                        countHideAttackDelay = 0;
                        hideAttackShootTime++;

                        if(hideAttackShootTime >= 3)
                        {
                            tag = "Untagged";
                            hideAttackState = 2;
                        }
                    }
                }
                else if(hideAttackState == 2)
                {
                    countHideAttackDelay += Time.deltaTime;
                    if(countHideAttackDelay > 1.7f)
                    {
                        countHideAttackDelay = 0;
                        // Random.Range(0, 3) gives 0 to 2; RandomHideAttackMove sends 0 and 1 to
                        // one side and 2 to the other.
                        RandomHideAttackMove(UnityEngine.Random.Range(0, 3));
                    }
                }
                else if (hideAttackState == 1)
                {
                    countHideAttackDelay += Time.deltaTime;
                    if (countHideAttackDelay > 1.7f)
                    {
                        tag = "EnemyAttack";
                        countHideAttackDelay = 0;
                        hideAttackState = 0;
                    }
                }
                else if (hideAttackState == 0)
                {
                    countHideAttackDelay += Time.deltaTime;
                    if (countHideAttackDelay > countHideAttackTime && hideAttackShootTime < 3)
                    {
                        Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                        Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                        Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                        Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                        Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                        Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                        if (crazyMode)
                        {
                            Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                            Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                            Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                            Instantiate(finalSelectedHideAttackBullet, gunShootPoint.position, gunShootPoint.rotation);
                        }
                        countHideAttackDelay = 0;
                        hideAttackShootTime++;

                        if(hideAttackShootTime >= 3)
                        {
                            // After the third volley of the second round, the hide attack ends and
                            // the eye cycle moves to phase 3.
                            LetsClosingEyes();
                        }
                    }
                }
            }
        }

        Animate();
    }

    /// <summary>
    /// With Random.Range(0, 8): 0–2 open the eyes (3 in 8), 6–7 start a run (2 in 8), and 3–5 jump
    /// (3 in 8).
    /// </summary>
    private void RandomActionByCloseEyes(int randomNumber)
    {
        if(randomNumber < 3)
        {
            actionStatus = 1;
        }
        else if(randomNumber > 5)
        {
            runStatus = 1;
        }
        else
        {
            // The jump velocity is set here; Update sets jumped on the next frame it sees the boss
            // on the ground.
            DoubleJumpPower(UnityEngine.Random.Range(0, 5));
            jumpStatus = 1;
        }
    }

    /// <summary>
    /// With values 0–7: 0–2 fire the laser and close the eyes after the restored delay, 6–7 roar
    /// and start ice rain, closing 2 s earlier, and 3–5 start the hide attack, which closes the
    /// eyes itself. Example: a delay of 6 closes after 6 s for the laser and 4 s for ice.
    /// </summary>
    private void RandomBulletAttack(int randomNumber)
    {
        if(randomNumber < 3)
        {
            Instantiate(finalSelectEyesLaserBullet, eyesLaserShootPoint.position, eyesLaserShootPoint.rotation);
            afterEyesAttackDelayTime = originAfterEyesAttackDelayTime;
            Invoke("LetsClosingEyes", afterEyesAttackDelayTime);
        }
        else if(randomNumber > 5)
        {
            Instantiate(bossRoarSound, eyesLaserShootPoint.position, eyesLaserShootPoint.rotation);
            iceShootON = true;
            Invoke("LetsClosingEyes", afterEyesAttackDelayTime - 2f);
        }
        else
        {
            hideAttack = true;
            hideAttackState = 3;
        }
    }

    /// <summary>
    /// 0 or 1 faces R (scale −1) and moves the boss to the L point; any other value faces L at the
    /// R point. The L/R prefabs and signed speeds are switched to match the new facing.
    /// </summary>
    private void RandomHideAttackMove(int randomNumber)
    {
        if(randomNumber < 2)
        {
            finalSelectEyesLaserBullet = eyesLaserBulletR;
            finalSelectedHideAttackBullet = hideAttackBulletR;
            finalSelectRunningEffect = runningEffectR;
            finalSelectJumpingEffect = jumpingEffectR;
            finalBossDeath = bossDeathR;
            moveSpeed = originMoveSpeedR;
            jumpMoveSpeed = originJumpMoveSpeedR;

            transform.localScale = new Vector3(-1f, 1f, 1f);
            transform.position = hideAttackMovePositionL.position;
        }
        else
        {
            finalSelectEyesLaserBullet = eyesLaserBulletL;
            finalSelectedHideAttackBullet = hideAttackBulletL;
            finalSelectRunningEffect = runningEffectL;
            finalSelectJumpingEffect = jumpingEffectL;
            finalBossDeath = bossDeathL;
            moveSpeed = originMoveSpeedL;
            jumpMoveSpeed = originJumpMoveSpeedL;

            transform.localScale = new Vector3(1f, 1f, 1f);
            transform.position = hideAttackMovePositionR.position;
        }
        // Starts the second shooting round from zero volleys, after the 1.7 s wait in state 1.
        hideAttackShootTime = 0;
        hideAttackState = 1;
    }

    /// <summary>
    /// Ends all attack patterns, enters phase 3 and sets eyesAttackChance again so the next closing
    /// phase can attack.
    /// </summary>
    private void LetsClosingEyes()
    {
        actionStatus = 3;
        eyesAttackChance = true;
        iceShootON = false;
        hideAttack = false;
        hideAttackState = 0;
        hideAttackShootTime = 0;
    }

    /// <summary>
    /// Scheduled from FixedUpdate after a wall hit; starts the retreat and allows the next wall
    /// impact to play its effects.
    /// </summary>
    private void TurnBack()
    {
        runStatus = 2;
        trunBackChance = true;
    }

    /// <summary>
    /// Copies the indexed element into finalSelectedIceShootPoint; a value with no case leaves the
    /// previous point in place.
    /// </summary>
    private void RandomIceBulletShootPoint(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                finalSelectedIceShootPoint = skyIceShootPoint[0];
                break;
            case 1:
                finalSelectedIceShootPoint = skyIceShootPoint[1];
                break;
            case 2:
                finalSelectedIceShootPoint = skyIceShootPoint[2];
                break;
            case 3:
                finalSelectedIceShootPoint = skyIceShootPoint[3];
                break;
            case 4:
                finalSelectedIceShootPoint = skyIceShootPoint[4];
                break;
            case 5:
                finalSelectedIceShootPoint = skyIceShootPoint[5];
                break;
            case 6:
                finalSelectedIceShootPoint = skyIceShootPoint[6];
                break;
            case 7:
                finalSelectedIceShootPoint = skyIceShootPoint[7];
                break;
            case 8:
                finalSelectedIceShootPoint = skyIceShootPoint[8];
                break;
            case 9:
                finalSelectedIceShootPoint = skyIceShootPoint[9];
                break;
            case 10:
                finalSelectedIceShootPoint = skyIceShootPoint[10];
                break;
            case 11:
                finalSelectedIceShootPoint = skyIceShootPoint[11];
                break;
            case 12:
                finalSelectedIceShootPoint = skyIceShootPoint[12];
                break;
            case 13:
                finalSelectedIceShootPoint = skyIceShootPoint[13];
                break;
            case 14:
                finalSelectedIceShootPoint = skyIceShootPoint[14];
                break;
        }
    }
    /// <summary>
    /// Same mapping for the ice prefab; Update passes values 0 to 5.
    /// </summary>
    private void RandomIceBullet(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                finalSelectedIceBullet = iceBullet[0];
                break;
            case 1:
                finalSelectedIceBullet = iceBullet[1];
                break;
            case 2:
                finalSelectedIceBullet = iceBullet[2];
                break;
            case 3:
                finalSelectedIceBullet = iceBullet[3];
                break;
            case 4:
                finalSelectedIceBullet = iceBullet[4];
                break;
            case 5:
                finalSelectedIceBullet = iceBullet[5];
                break;
            case 6:
                finalSelectedIceBullet = iceBullet[6];
                break;
        }
    }

    /// <summary>
    /// With values 0–4: 0–1 jump with jumpHeight, 4 with twice it, and 2–3 with three times it.
    /// Example: jumpHeight 5 gives 5, 10 or 15.
    /// </summary>
    private void DoubleJumpPower(int ramdomNumber)
    {
        if(ramdomNumber < 2)
        {
            mybody.velocity = new Vector2(-jumpMoveSpeed, jumpHeight);
        }
        else if (ramdomNumber > 3)
        {
            mybody.velocity = new Vector2(-jumpMoveSpeed, jumpHeight * 2);
        }
        else
        {
            mybody.velocity = new Vector2(-jumpMoveSpeed, jumpHeight * 3);
        }
    }

    /// <summary>
    /// Invoked after afterJumpActionDelayTime by the landing trigger.
    /// </summary>
    private void LetActionAfterJump()
    {
        RandomActionAfterJump(UnityEngine.Random.Range(0, 7));
    }

    /// <summary>
    /// With Random.Range(0, 7): 0–1 open the eyes, 6 starts a run, 2–4 start the retreat directly,
    /// and 5 jumps again at three times jumpHeight.
    /// </summary>
    private void RandomActionAfterJump(int randomNumber)
    {
        if (randomNumber < 2)
        {
            actionStatus = 1;
        }
        else if (randomNumber > 5)
        {
            runStatus = 1;
        }
        else if (randomNumber == 2 || randomNumber == 3 || randomNumber == 4)
        {
            runStatus = 2;
        }
        else
        {
            DoubleJumpPower(3);
            jumpStatus = 1;
        }
    }

    /// <summary>
    /// Runs every frame, even before activation, so the animators always show the current state
    /// integers.
    /// </summary>
    private void Animate()
    {
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].SetInteger("StatusHP", statusHP);
            animators[i].SetInteger("ActionStatus", actionStatus);
            animators[i].SetInteger("RunStatus", runStatus);
            animators[i].SetInteger("JumpStatus", jumpStatus);
            animators[i].SetInteger("HideAttackState", hideAttackState);
        }
    }

    // collision
    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // One-shot activation: the trigger object is destroyed, and the rename lets FixedUpdate
        // run.
        if (ifTouch.name == "GetBossStart")
        {
            isON = true;
            name = "Boss6P2_2ModeMainON";
            Destroy(ifTouch.gameObject);
        }
        // Landing after a jump: spawns jumpBulletCreator at the ground sensor, stops the boss,
        // clears the jump flags, shakes the camera and schedules the next action.
        if(ifTouch.name == "LastBossZonePlace" && jumped)
        {
            Instantiate(jumpBulletCreator, groundSensor.position, groundSensor.rotation);
            countOpeningEyesDelay = 0; // set the countOpeningEyesDelay a constant
            mybody.velocity = new Vector2(0, 0);
            jumpStatus = 0;
            jumped = false;
            Instantiate(EarthquakeSound);
            if (!crazyMode)
                cameraShake.ShakeCameraFunction(0.30f, 1f);
            else
                cameraShake.ShakeCameraFunction(0.65f, 1.10f);

            // If the boss lands below the y of either hide-attack move point, it is raised to that
            // height.
            if (transform.position.y < hideAttackMovePositionL.position.y)
            {
                transform.position = new Vector2(transform.position.x, hideAttackMovePositionL.position.y);
            }
            if (transform.position.y < hideAttackMovePositionR.position.y)
            {
                transform.position = new Vector2(transform.position.x, hideAttackMovePositionR.position.y);
            }
            Invoke("LetActionAfterJump", afterJumpActionDelayTime);
        }
        // A solid left-zone wall turns the boss to face R only if it currently faces L; setting
        // the scale outright means repeated contact does not turn it back.
        if (ifTouch.name == "LastZoneWallL" && ifTouch.tag == "Solid" && jumped)
        {
            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                countOpeningEyesDelay = 0; // set the countOpeningEyesDelay a constant -->
                Instantiate(EarthquakeSound);
                if (!crazyMode)
                    cameraShake.ShakeCameraFunction(0.30f, 1f);
                else
                    cameraShake.ShakeCameraFunction(0.65f, 1.10f);
                transform.localScale = new Vector3(-1f, 1f, 1f);

                // Changing final select things to do
                finalSelectEyesLaserBullet = eyesLaserBulletR;
                finalSelectedHideAttackBullet = hideAttackBulletR;
                finalSelectRunningEffect = runningEffectR;
                finalSelectJumpingEffect = jumpingEffectR;
                finalBossDeath = bossDeathR;
                moveSpeed = originMoveSpeedR;
                jumpMoveSpeed = originJumpMoveSpeedR;
            }
        }
        // Mirror of the left wall: turns the boss to face L with L prefabs and positive speeds if
        // it currently faces R.
        if (ifTouch.name == "LastZoneWallR" && ifTouch.tag == "Solid" && jumped)
        {
            if (transform.localScale.x < 0)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                countOpeningEyesDelay = 0; // set the countOpeningEyesDelay a constant -->
                Instantiate(EarthquakeSound);
                if (!crazyMode)
                    cameraShake.ShakeCameraFunction(0.30f, 1f);
                else
                    cameraShake.ShakeCameraFunction(0.65f, 1.10f);
                transform.localScale = new Vector3(1f, 1f, 1f);

                // Changing final select things to do
                finalSelectEyesLaserBullet = eyesLaserBulletL;
                finalSelectedHideAttackBullet = hideAttackBulletL;
                finalSelectRunningEffect = runningEffectL;
                finalSelectJumpingEffect = jumpingEffectL;
                finalBossDeath = bossDeathL;
                moveSpeed = originMoveSpeedL;
                jumpMoveSpeed = originJumpMoveSpeedL;
            }
        }
    }
}
