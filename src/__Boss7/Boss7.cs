/*
 * Runs a stage boss as a frame-by-frame state machine. Update first plays a scripted opening of a
 * dash, a drift and a first fireball. Once isON is set, it bobs the boss up and down and, every
 * countActionTime seconds, rolls an attack through RandomAttackType. Each attack has its own step
 * field and cooldown counter: Update acts on a step for one frame, parks it at 99, and a method
 * scheduled with Invoke sets the next step after a delay, so the Invoke timings set the pacing.
 * OnTriggerEnter2D reacts to named PathPoint triggers to end the opening dash and drive the charge
 * attack, and falling HP unlocks a stronger mode and finally an explosion-and-finish sequence.
 */
using UnityEngine;

public class Boss7 : MonoBehaviour
{
    private Rigidbody2D mybody;
    /// <summary>
    /// Filled from every child Animator in Start; Animate pushes mainActionStatus into each of them
    /// every frame.
    /// </summary>
    private Animator[] animators;
    private CameraShakeForStage7 cameraShake;
    /// <summary>
    /// Value 99 marks a charge: Update then applies assaultAttackSpeed horizontally and spawns
    /// trail effects, and OnTriggerEnter2D puts it back to 0 on the opening line or on a matching
    /// wall.
    /// </summary>
    public int mainActionStatus;    //待機0 跑路99
    /// <summary>
    /// Raised to 1 or 2 when a roar or shot starts and returned to 0 by the TurnBack methods
    /// scheduled with Invoke; within this class these three fields are only written, never read.
    /// </summary>
    public int animationHairStatus;    //Breath Crazy Brea
    public int animationBodyStatus;    //Breath
    public int animationHandStatus;    //Null

    public bool isDeath;    //死亡
    public GameObject BossRoar;    //怒吼
    public GameObject BossRoar_s;    //小怒吼

    /// <summary>
    /// Any nonzero value stops the charge block in Update from applying assaultAttackSpeed and
    /// stops wall triggers from starting a charge; ReadyToFight sets it to 0.
    /// </summary>
    public int isStartAction;   //開場動作 戰鬥0 衝刺1 移動2 第一次火球3
    /// <summary>
    /// Within this class only ReadyToFight sets it; until then idle bobbing and the fireball and
    /// assault blocks are skipped, while the laser, sky fire and electric blocks sit outside this
    /// check.
    /// </summary>
    public bool isON;   //開始Boss Act
    public bool bossZoneStay;    //boss是否在boss區
    /// <summary>
    /// Overwritten in Start when a DontDestroyPlayerSelected object exists; otherwise the Inspector
    /// value stays.
    /// </summary>
    public float HP;    //生命
    private float originHP;    //原生命ＨＰ
    public bool crazyMode;    //狂暴模式
    /// <summary>
    /// When it falls to 0 or below, Update refills it from OriginRoarHP and counts one roar.
    /// </summary>
    public float roarHP;    //怒吼血量
    private float OriginRoarHP;    //原生怒吼血量
    /// <summary>
    /// Counts small roars; once it reaches 5, the next refill plays a full roar and resets it to 0.
    /// </summary>
    private int roarCount;    //怒吼次數

    public bool isUp;   //Boss上下
    public float gravity;   //Boss上下重力
    /// <summary>
    /// Seconds since the last up/down flip; Start sets it to 2 so the first idle frame already
    /// flips direction.
    /// </summary>
    private float countJumpDelay;    //轉換時間
    /// <summary>
    /// Seconds spent idle; compared with countActionTime to decide when to roll the next attack,
    /// and pulled back by RandomAttackType case 0.
    /// </summary>
    private float countActionDelay;    //動作時間
    public float countActionTime;    //動作時間總合
    /// <summary>
    /// On death it is set to 999 so no attack block matches again.
    /// </summary>
    public int actionType;    //待機 0 火球 1 衝刺 2 雷射 3 天火落 4 電球 5

    //---------------------------第一招火球衝刺攻擊---------------------------
    public GameObject bossFireBall;    //Boss的火球
    public GameObject bossFireBallEffect;    //Boss的火球特效載入點
    public Transform bossFireBallShootPoint;    //Boss的火球射出(載入點)
    public GameObject moveMagicGo;    //魔力移動 去
    public GameObject moveMagicBack;    //魔力移動 回
    public Transform moveMagicGoPoint;    //魔力移動 去點
    public Transform moveMagicBackHighPoint;    //魔力移動 回高點
    /// <summary>
    /// Step 99 means waiting for an Invoke callback to set the next step; 1–4 are the first volley,
    /// and 5–8 and 9–12 are follow-up volleys chosen by the sign of the facing scale.
    /// </summary>
    public int fireBallStep;    //火球步驟
    /// <summary>
    /// Cooldown counter that grows only while fireBallStep is 0 and must exceed countFireBallTime
    /// before the attack can start.
    /// </summary>
    private float countFireBallDelay;    //動作時間
    public float countFireBallTime;    //動作時間總合
    //---------------------------第二招衝刺攻擊---------------------------
    public GameObject roarForAssault;    //衝刺怒吼
    public float assaultAttackSpeed;    //衝刺攻擊速度
    public int assaultAttackStep;    //衝刺攻擊步驟 Boss衝刺撞牆Step 01 2
    /// <summary>
    /// Grows only while assaultAttackStep is 0; the charge starts once it exceeds
    /// countCanAssaultTime.
    /// </summary>
    private float countCanAssaultDelay;    //動作時間
    public float countCanAssaultTime;    //動作時間總合
    //---------------------------第三招追蹤雷射---------------------------
    public GameObject bossLaserR;    //Boss雷射範圍 右
    public GameObject bossLaserL;    //Boss雷射範圍 左
    public int laserStep;    //雷射步驟     開雷射步驟Step 01234
    private float countLaserDelay;    //動作時間
    public float countLaserTime;    //動作時間總合
    /// <summary>
    /// Counts shots in the current burst; step 4 loops back to step 1 until it reaches 3.
    /// </summary>
    public int laserShootTime;    //雷射射擊次數
    /// <summary>
    /// true makes the laser track the Player object, false the Player2P object.
    /// </summary>
    public bool follow1PforLaser;    //雷射追蹤1P
    private float countFollowPlayerDelay;    //動作時間 雷射
    /// <summary>
    /// Seconds the boss tracks its target before firing; Start and crazy mode adjust it.
    /// </summary>
    public float countFollowPlayerTime;    //動作時間總合 追蹤
    //---------------------------第四招天火落---------------------------    
    public Transform[] skyPointR;    //天火射出點右
    public Transform[] skyPointL;    //天火射出點左
    public Transform skyBlackScreenEffectPoint;  //黑幕射出地方
    public GameObject skyBlackScreenEffect; //出現黑幕的天火落特效
    public int skyFireStep;    //天火落步驟  0 1 2 3 4
    private float countSkyFireDelay;    //動作時間
    public float countSkyFireTime;    //動作時間總合
    private float countSkyFireShootDelay;    //發射延遲
    /// <summary>
    /// Counts fireballs in the current sky fire; the volley ends once it passes 12.
    /// </summary>
    private int countSkyFireShootTime;    //發射次數
    //---------------------------第五招電球術---------------------------
    public GameObject electricBall;    //電球
    public GameObject thunder;    //閃電
    public GameObject thunderEffect;    //雷特效
    /// <summary>
    /// RandomElectricBallPoint indexes 0–19; thunderPoint is indexed 0–5 by the thunder methods.
    /// </summary>
    public Transform[] electricBallPoint;    //電球 召喚點
    public Transform[] thunderPoint;    //閃電 召喚點
    public int electricStep;    //電球運行
    /// <summary>
    /// Once electric step 2 sets these, Update keeps firing balls and thunder regardless of
    /// actionType until their counts run out.
    /// </summary>
    private bool ElectricBall_ON;    //電球發射
    private bool Thunder_ON;    //閃電發射
    private float countElectricBallDelay;    //動作時間
    public float countElectricBallTime;    //動作時間總合
    private float countElectricBallShootDelay;    //發射延遲
    private int countE_ShootTime;    //發射次數--小
    private float countThunderShootDelay;    //發射延遲-大
    private int countT_ShootTime;    //發射次數--大
    //-----------------------------------------------------------
    public GameObject stoneColoumAttackL;    //100 石柱災害
    public GameObject stoneColoumAttackR;    //100 石柱災害
    public GameObject assaultEffect;    //衝刺攻擊特效
    /// <summary>
    /// Accumulates only while mainActionStatus is 99 and is zeroed otherwise, so each charge starts
    /// its trail timer fresh.
    /// </summary>
    private float countAssaultEffectDelay;    //衝刺攻擊特效延遲
    public GameObject waterUP;    //水位上升
    public GameObject TsunamiSound;    //海嘯聲音
    //---------------------------死亡---------------------------
    public GameObject BossDeath_s;    //Boss死亡小爆炸
    public GameObject BossDeath_b;    //Boss死亡大爆炸
    /// <summary>
    /// RandomDeathEffect reads indices 0–8 of this array.
    /// </summary>
    public Transform[] deathEffectPoint;    //死亡爆炸點
    private float countDeathEffectDelay;    //爆炸延遲
    /// <summary>
    /// Interval in seconds between rounds of death explosions.
    /// </summary>
    public float countDeathEffectTime;    //爆炸延遲時間
    private int countDETime;    //爆炸次數
    /// <summary>
    /// Filled on death with every object tagged EnemyCreator so they can be destroyed.
    /// </summary>
    private GameObject[] deleteALLCreator;
    public GameObject finish_Music;    //完成音樂
    public GameObject finishTheGame;    //完成遊戲

    //=========================================================================================================================    
    void Start()
    {
        // The Rigidbody2D is the only way Update moves the boss apart from direct teleports in the
        // step methods, so it must exist on this object.
        mybody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();
        cameraShake = FindObjectOfType<CameraShakeForStage7>();

        //=========================================================
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {//難易度血量設定
            // difficultyStatus picks one of four HP and timing sets, and for values 2, 1 and 0
            // selected == 0 gets its own set. Timing fields are shifted from their Inspector
            // values, so positive deltas lengthen cooldowns and negative ones shorten them.
            // Example: an Inspector countLaserTime of 5 becomes 10 for status 0 with selected 0,
            // and 3 for status 2 with selected nonzero.
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {//disHell
                roarHP = 200;
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {//JA
                    HP = 12200;
                    assaultAttackSpeed = assaultAttackSpeed;
                    countFollowPlayerTime = countFollowPlayerTime;
                    countFireBallTime = countFireBallTime;
                    countCanAssaultTime = countCanAssaultTime;
                    countLaserTime = countLaserTime;
                    countSkyFireTime = countSkyFireTime;
                    countElectricBallTime = countElectricBallTime;
                }
                else
                {
                    HP = 15200;
                    assaultAttackSpeed += 2;
                    countFollowPlayerTime -= 0.25f;
                    countFireBallTime -= 1;
                    countCanAssaultTime -= 1;
                    countLaserTime -= 2;
                    countSkyFireTime -= 5;
                    countElectricBallTime -= 5;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {//level2 Difficult
                roarHP = 100;
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {//JA
                    HP = 9500;
                    assaultAttackSpeed -= 7;
                    countFollowPlayerTime += 1;
                    countFireBallTime += 5;
                    countCanAssaultTime += 3;
                    countLaserTime += 3;
                    countSkyFireTime += 15;
                    countElectricBallTime += 10;
                }
                else
                {
                    HP = 11000;
                    assaultAttackSpeed -= 3;
                    countFollowPlayerTime += 0.5f;
                    countFireBallTime += 3;
                    countCanAssaultTime += 2;
                    countLaserTime += 0.5f;
                    countSkyFireTime += 10;
                    countElectricBallTime += 3;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {//level1 Normal
                roarHP = 80;
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {//JA
                    HP = 6000;
                    assaultAttackSpeed -= 11;
                    countFollowPlayerTime += 2;
                    countFireBallTime += 8;
                    countCanAssaultTime += 6;
                    countLaserTime += 5;
                    countSkyFireTime += 30;
                    countElectricBallTime += 20;
                }
                else
                {
                    HP = 7500;
                    assaultAttackSpeed -= 8;
                    countFollowPlayerTime += 1.2f;
                    countFireBallTime += 6.5f;
                    countCanAssaultTime += 3.5f;
                    countLaserTime += 2;
                    countSkyFireTime += 20;
                    countElectricBallTime += 13;
                }

            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {//Easy
                roarHP = 250;
                // This branch ignores selected, so both choices get the same values.
                HP = 16000;
                assaultAttackSpeed += 10;
                countFollowPlayerTime -= 0.55f;
                countFireBallTime -= 1.5f;
                countCanAssaultTime -= 1.5f;
                countLaserTime -= 2.5f;
                countSkyFireTime -= 10;
                countElectricBallTime -= 10;
            }
        }
        //------------------------------------------------------------
        originHP = HP;
        OriginRoarHP = roarHP;
        roarCount = 0;
        // Assault and laser counters starting at -20 need 20 extra seconds of isON time before
        // first use; countFireBallDelay is set to 0 again further down, so its -20 does not carry
        // over.
        countFireBallDelay = -20;    //火球發射延遲調整
        countCanAssaultDelay = -20;    //衝刺攻擊延遲調整        
        countLaserDelay = -20;    //雷射攻擊延遲調整        countLaserDelay就是建構後幾秒可以開始雷射
        countJumpDelay = 2;   //移動時間
        countAssaultEffectDelay = 0;
        countFollowPlayerDelay = 0;
        countSkyFireShootDelay = 0;
        countSkyFireShootTime = 0;
        countElectricBallDelay = 0;
        countElectricBallShootDelay = 0;
        countThunderShootDelay = 0;
        countE_ShootTime = 0;
        countT_ShootTime = 0;
        ElectricBall_ON = false;
        Thunder_ON = false;
        // The opening fireball at isStartAction 3 counts up from this 0.
        countFireBallDelay = 0;     //第一個火球
        countDeathEffectDelay = 0;
        countDETime = 0;
    }

    //============================================================================================================


    //==========================================================================================================    
    void Update()
    {
        // Opening phases: 1 charges at 30 on x until OnTriggerEnter2D meets StepOneLine, 2 drifts
        // at -2.5 on x, and 3 stands still and casts the first fireball.
        if (isStartAction == 1)
        {  //衝
            mybody.velocity = new Vector2(30, mybody.velocity.y);

        }
        else if (isStartAction == 2)
        {   //往右
            mybody.velocity = new Vector2(-2.5f, mybody.velocity.y);
        }
        else if (isStartAction == 3)
        {    //第一次火球
            mybody.velocity = new Vector2(0, mybody.velocity.y);
            countFireBallDelay += Time.deltaTime;

            // After 3 seconds the counter is set to -999 so this runs once. Timeline from then:
            // glow effects at 1, 1.3 and 1.6 s, the ball leaves at 1.5 s, animations reset at 5 s,
            // and ReadyToFight starts the fight at 7 s.
            if (countFireBallDelay > 3)
            {//動作一(開火球)                
                countFireBallDelay = -999;
                animationHairStatus = 2;
                animationHandStatus = 1;
                Invoke("RoarTurnBack", 5);
                Invoke("HandStopTurnBack", 5);
                Invoke("ReadyToFight", 7);
                Invoke("FireBallReadyEffect", 1);
                Invoke("FireBallReadyEffect", 1.3f);
                Invoke("FireBallReadyEffect", 1.6f);
                Invoke("FireBallShoot", 1.5f);
            }
        }

        //============================================================================

        if (HP <= 0 && !isDeath)
        {//死亡
            // isDeath makes this run once: every cooldown goes to -999 and actionType to 999 so no
            // attack can start again, then all EnemyCreator objects are destroyed and the
            // last-stage timer is stopped and hidden if one exists.
            isDeath = true;
            countFireBallDelay = -999;
            countCanAssaultDelay = -999;
            countLaserDelay = -999;
            countSkyFireDelay = -999;
            countElectricBallDelay = -999;

            actionType = 999;
            //血量低於0
            //消除全部怪/消除全部子彈            
            deleteALLCreator = GameObject.FindGameObjectsWithTag("EnemyCreator");
            foreach (GameObject allCreater in deleteALLCreator)
            {
                Destroy(allCreater.gameObject);
            }
            if (FindObjectsOfType<Stage7_LastTimer>().Length >= 1)
            {
                FindObjectOfType<Stage7_LastTimer>().isON = false;
                FindObjectOfType<Stage7_LastTimer>().gameObject.GetComponent<Canvas>().enabled = false;
            }
        }
        else if (HP < originHP / 2 && !crazyMode)
        {//血量補給
            // Runs once, the first frame HP is under half of originHP. Example: originHP 6000 and
            // HP falls to 2990, so HP becomes 3540, crazyMode unlocks sky fire and electric
            // attacks, and sky fire's counter jumps to half its threshold so it becomes ready
            // sooner. Being an else-if, it is skipped on a frame where HP is already 0 or below.
            HP += 550;
            crazyMode = true;
            countSkyFireDelay = countSkyFireTime / 2;
            assaultAttackSpeed += 3;
            countFollowPlayerTime -= 0.35f;
        }
        //怒吼攻擊
        if (roarHP <= 0)
        {
            // Refilled first so the next roar needs roarHP to drop by OriginRoarHP again. With
            // roarCount 0–4 a small roar plays; the sixth trigger plays the full roar, shakes the
            // camera and resets the count, giving five small roars, then one big one.
            roarHP = OriginRoarHP;
            if (roarCount < 5)
            {//卡過一次
                Instantiate(BossRoar_s);
                roarCount += 1;
            }
            else
            {//卡第幾次
                if (countSkyFireDelay > countSkyFireTime / 2)
                {//危險
                    // If sky fire's counter is past halfway, the full roar pushes it back 15
                    // seconds.
                    countSkyFireDelay -= 15;
                }
                Instantiate(BossRoar);
                Invoke("CameraShake_Small", 0.3f);
                animationHairStatus = 1;
                animationBodyStatus = 1;
                animationHandStatus = 1;
                Invoke("RoarTurnBack", 2.5f);
                Invoke("BodySpeedTurnBack", 1.3f);
                Invoke("HandStopTurnBack", 2.3f);
                roarCount = 0;
            }
        }
        //================================================================================
        //======================================所有會用到的轉移點
        moveMagicGoPoint.position = new Vector3(FindObjectOfType<Boss7>().transform.position.x, FindObjectOfType<Boss7>().transform.position.y, -5);
        moveMagicBackHighPoint.position = new Vector3(FindObjectOfType<Boss7>().transform.position.x, 4, -5);


        if (isON)
        {
            //====================================Boss待機/上下移動
            if (assaultAttackStep == 0 && fireBallStep == 0 && laserStep == 0 && FindObjectOfType<Boss7StartLine>().isON)
            {//呼呼 up down                                                                          //找stepOne
                // Idle bobbing runs only while no fireball, assault or laser step is active and
                // the Boss7StartLine object reports isON.
                countActionDelay += Time.deltaTime;
                countJumpDelay += Time.deltaTime;

                // Vertical speed is gravity up or down; outside the boss zone the boss also creeps
                // at -0.75 on x.
                if (isUp)
                {
                    if (!bossZoneStay)
                    {//往上
                        mybody.velocity = new Vector2(-0.75f, gravity);
                    }
                    else
                    {//往上                                                  
                        mybody.velocity = new Vector2(0, gravity);
                    }
                }
                else
                {//往下
                    if (!bossZoneStay)
                    {//往下
                        mybody.velocity = new Vector2(-0.75f, -gravity);
                    }
                    else
                    {//往下                                                  
                        mybody.velocity = new Vector2(0, -gravity);
                    }
                }

                // Attack roll happens only when idle time exceeds countActionTime and no attack is
                // selected. Random.Range with int bounds excludes the maximum, so rolls are 0–3
                // before crazy mode and 0–5 after.
                if (countActionDelay > countActionTime && actionType == 0)
                {
                    countActionDelay = 0;
                    if (!bossZoneStay)
                    {//停止移動
                        mybody.velocity = new Vector2(-0.75f, 0);
                    }
                    else
                    {//停止移動
                        mybody.velocity = new Vector2(0, 0);
                    }
                    //隨機選擇打法
                    if (!crazyMode)
                    {
                        RandomAttackType(Random.Range(0, 4));
                    }
                    else
                    {
                        RandomAttackType(Random.Range(0, 6));
                    }
                }
                // Every 1.5 s the velocity is zeroed for one frame and the direction flips; the
                // next frame applies the new direction.
                if (countJumpDelay > 1.5f)
                {
                    if (!bossZoneStay)
                    {//停止移動
                        mybody.velocity = new Vector2(-0.75f, 0);
                    }
                    else
                    {//停止移動
                        mybody.velocity = new Vector2(0, 0);
                    }
                    countJumpDelay = 0;
                    if (isUp)
                    {
                        isUp = false;
                    }
                    else
                    {
                        isUp = true;
                    }
                }
            }
            //================================確認攻擊狀態
            if (fireBallStep == 0)
            {
                // Cooldowns advance only while their attack is idle, so time spent mid-attack does
                // not count toward the next use.
                countFireBallDelay += Time.deltaTime;
            }
            if (assaultAttackStep == 0)
            {
                countCanAssaultDelay += Time.deltaTime;
            }
            if (laserStep == 0)
            {
                countLaserDelay += Time.deltaTime;
            }
            if (skyFireStep == 0)
            {
                countSkyFireDelay += Time.deltaTime;
            }
            if (electricStep == 0)
            {
                countElectricBallDelay += Time.deltaTime;
            }
            //=========--------------第一招火球攻擊--------------

            if (actionType == 1 && countFireBallDelay > countFireBallTime && fireBallStep == 0)
            {//第一招火球 寫在檢測裡是為了可以遊走
                // Step 0 with the cooldown elapsed: stop, reset the cooldown and enter step 1.
                // Each later step acts for one frame, then parks at 99 until its Invoke callback
                // sets the next step.
                if (!bossZoneStay)
                {//停止移動
                    mybody.velocity = new Vector2(-0.75f, 0);
                }
                else
                {//停止移動
                    mybody.velocity = new Vector2(0, 0);
                }
                countFireBallDelay = 0;
                fireBallStep = 1;
            }
            else if (actionType == 1 && fireBallStep == 1)
            {//移動1
                fireBallStep = 99;
                // The departure effect plays here; 0.8 s later FireBallActionStep2 moves the boss
                // to y 99, and after another 0.8 s FireBallActionStep3 brings it back at y 4.
                Instantiate(moveMagicGo, moveMagicGoPoint.position, moveMagicGoPoint.rotation);
                Invoke("FireBallActionStep2", 0.8f);
            }
            else if (actionType == 1 && fireBallStep == 2)
            {//移動2                 位置改變為畫面上
                fireBallStep = 99;
                Invoke("FireBallActionStep3", 0.8f);
            }
            else if (actionType == 1 && fireBallStep == 3)
            {//移動回高點

                fireBallStep = 99;
                // Return effect at the high anchor; 1.2 s later step 4 fires.
                Instantiate(moveMagicBack, moveMagicBackHighPoint.position, moveMagicBackHighPoint.rotation);
                Invoke("FireBallActionStep4", 1.2f);
            }
            else if (actionType == 1 && fireBallStep == 4)
            {//動作一(開火球)            
                fireBallStep = 99;
                animationHairStatus = 2;
                animationHandStatus = 1;
                Invoke("RoarTurnBack", 5);
                Invoke("HandStopTurnBack", 5);

                // Chosen before the shot: the attack either ends in 7 s or chains into another
                // volley 6 s later.
                RandomActionAfterFireBallShoot(Random.Range(0, 2));

                Invoke("FireBallReadyEffect", 1);
                Invoke("FireBallReadyEffect", 1.3f);
                Invoke("FireBallReadyEffect", 1.6f);
                Invoke("FireBallShoot", 1.5f);
            }
            else if (actionType == 1 && fireBallStep == 5)
            {//移動五L                   
                // Follow-up volley reached when the facing scale is negative; FireBallActionStep6L
                // flips facing and shifts 14 units before reappearing.
                fireBallStep = 99;
                Instantiate(moveMagicGo, moveMagicGoPoint.position, moveMagicGoPoint.rotation);
                Invoke("FireBallActionStep6L", 0.8f);
            }
            else if (actionType == 1 && fireBallStep == 6)
            {//移動六L                 位置改變為畫面上
                fireBallStep = 99;
                Invoke("FireBallActionStep7L", 0.6f);
            }
            else if (actionType == 1 && fireBallStep == 7)
            {//移動回高點 MAGIC
                fireBallStep = 99;
                Instantiate(moveMagicBack, moveMagicBackHighPoint.position, moveMagicBackHighPoint.rotation);
                Invoke("FireBallActionStep8L", 1f);
            }
            else if (actionType == 1 && fireBallStep == 8)
            {//動作L(開火)            
                fireBallStep = 99;
                animationHairStatus = 2;
                animationHandStatus = 1;
                Invoke("RoarTurnBack", 5);
                Invoke("HandStopTurnBack", 5);

                // Every volley rolls again, and since each follow-up flips facing, a chain
                // alternates between steps 5 and 9 until a roll of 0 ends it.
                RandomActionAfterFireBallShoot(Random.Range(0, 2));

                Invoke("FireBallReadyEffect", 1);
                Invoke("FireBallReadyEffect", 1.3f);
                Invoke("FireBallReadyEffect", 1.6f);
                Invoke("FireBallShoot", 1.5f);
            }
            else if (actionType == 1 && fireBallStep == 9)
            {//移動九R                   
                fireBallStep = 99;
                Instantiate(moveMagicGo, moveMagicGoPoint.position, moveMagicGoPoint.rotation);
                Invoke("FireBallActionStep10R", 0.8f);
            }
            else if (actionType == 1 && fireBallStep == 10)
            {//移動十R                 位置改變為畫面上
                fireBallStep = 99;
                Invoke("FireBallActionStep11R", 0.6f);
            }
            else if (actionType == 1 && fireBallStep == 11)
            {//移動回高點
                fireBallStep = 99;
                Instantiate(moveMagicBack, moveMagicBackHighPoint.position, moveMagicBackHighPoint.rotation);
                Invoke("FireBallActionStep12R", 1f);
            }
            else if (actionType == 1 && fireBallStep == 12)
            {//動作R(開火)            
                fireBallStep = 99;
                animationHairStatus = 2;
                animationHandStatus = 1;
                Invoke("RoarTurnBack", 5);
                Invoke("HandStopTurnBack", 5);
                RandomActionAfterFireBallShoot(Random.Range(0, 2));
                Invoke("FireBallReadyEffect", 1);
                Invoke("FireBallReadyEffect", 1.3f);
                Invoke("FireBallReadyEffect", 1.6f);
                Invoke("FireBallShoot", 1.5f);
            }
            else if (actionType == 1 && countFireBallDelay < countFireBallTime && fireBallStep == 0)
            {
                //隨機選擇打法
                if (!crazyMode)
                {
                    // Cooldown not ready: the attack is rerolled instead of waited for, so the
                    // boss may go back to idle or pick another attack.
                    RandomAttackType(Random.Range(0, 4));
                }
                else
                {
                    RandomAttackType(Random.Range(0, 6));
                }
            }

            //=========--------------第二招衝刺攻擊--------------
            if (actionType == 2 && countCanAssaultDelay > countCanAssaultTime && assaultAttackStep == 0)
            {//Boss衝刺
                // Assault start: stop, play the assault roar, reset the cooldown and begin the
                // walk in step 1.
                if (!bossZoneStay)
                {//停止移動
                    mybody.velocity = new Vector2(-0.75f, 0);
                }
                else
                {//停止移動
                    mybody.velocity = new Vector2(0, 0);
                }
                Instantiate(roarForAssault);
                countCanAssaultDelay = 0;
                assaultAttackStep = 1;
            }
            //-------------------------------------------------衝刺
            else if (actionType == 2 && assaultAttackStep == 1)
            {//開始衝刺
                // Step 1 walks at 6 toward the facing side until OnTriggerEnter2D meets a wall and
                // sets step 2 with mainActionStatus 99.
                if (transform.localScale.x > 0)
                {//左到右
                    mybody.velocity = new Vector2(6, mybody.velocity.y);
                }
                else
                {//不是左到右
                    mybody.velocity = new Vector2(-6, mybody.velocity.y);
                }
            }
            else if (actionType == 2 && assaultAttackStep == 2 && mainActionStatus == 0)
            {//回衝刺反方向
                // After the wall bounce sets mainActionStatus back to 0, the boss walks back at 6
                // until a stop line ends the attack.
                if (transform.localScale.x > 0)
                {//左到右
                    mybody.velocity = new Vector2(-6, mybody.velocity.y);
                }
                else
                {//不是左到右
                    mybody.velocity = new Vector2(6, mybody.velocity.y);
                }
            }
            else if (actionType == 2 && countCanAssaultDelay < countCanAssaultTime && assaultAttackStep == 0)
            {
                //隨機選擇打法
                if (!crazyMode)
                {
                    RandomAttackType(Random.Range(0, 4));
                }
                else
                {
                    RandomAttackType(Random.Range(0, 6));
                }
            }
        }

        //衝刺攻擊-------------------------------------------------------
        if (mainActionStatus == 99)
        {
            // Runs after the attack blocks, so during a charge this velocity overrides anything
            // set above in the same frame. Its sign is opposite to the step-1 walk: a positive
            // scale.x gives -assaultAttackSpeed.
            if (isStartAction == 0)
            {
                if (transform.localScale.x > 0)
                {//左到右
                    mybody.velocity = new Vector2(-assaultAttackSpeed, mybody.velocity.y);
                }
                else
                {//不是左到右
                    mybody.velocity = new Vector2(assaultAttackSpeed, mybody.velocity.y);
                }
            }
            countAssaultEffectDelay += Time.deltaTime;
            // Spawns a trail effect about every 0.15 s while charging.
            if (countAssaultEffectDelay > 0.15)
            {
                countAssaultEffectDelay = 0;
                Instantiate(assaultEffect, transform.position, transform.rotation);
            }

        }
        else
        {
            countAssaultEffectDelay = 0;
        }

        //=========--------------第三招追蹤雷射--------------
        if (actionType == 3)
        {
            // Target fallback runs every frame: switch to Player if Player2P is dead, switch to
            // Player2P if following Player and Player is dead, and always use Player when no
            // Player2P exists.
            if (FindObjectsOfType<Player2P>().Length >= 1 && !follow1PforLaser && FindObjectOfType<Player2P>().isDeath2P)
            {
                follow1PforLaser = true;
            }
            else if (FindObjectsOfType<Player2P>().Length >= 1 && follow1PforLaser && FindObjectOfType<Player>().isDeath)
            {
                follow1PforLaser = false;
            }
            else if (FindObjectsOfType<Player2P>().Length <= 0)
            {
                follow1PforLaser = true;
            }
            //----------------------------------------追or鎖
            if (countLaserDelay > countLaserTime && laserStep == 0)
            {
                countLaserDelay = 0;
                laserStep = 1;
            }
            else if (laserStep == 1)
            {//隨機設定
                if (FindObjectsOfType<Player2P>().Length >= 1)
                {
                    RandomFollowPlayer(Random.Range(0, 4));
                }
                else
                {
                    follow1PforLaser = true;
                }
                laserStep = 2;
            }
            else if (laserStep == 2)
            {//追Player
                countFollowPlayerDelay += Time.deltaTime;
                // Tracks the target's height at 4 units/s for countFollowPlayerTime seconds; if
                // the target is dead, the boss holds still.
                if (countFollowPlayerDelay < countFollowPlayerTime)
                {
                    if (follow1PforLaser)
                    {//追蹤P1 up down
                        if (!FindObjectOfType<Player>().isDeath)
                        {
                            if (transform.position.y > FindObjectOfType<Player>().transform.position.y)
                            {//往下
                                if (!bossZoneStay)
                                {
                                    mybody.velocity = new Vector2(-0.75f, -4);
                                }
                                else
                                {
                                    mybody.velocity = new Vector2(0, -4);
                                }
                            }
                            else if (transform.position.y < FindObjectOfType<Player>().transform.position.y)
                            {//往上
                                if (!bossZoneStay)
                                {
                                    mybody.velocity = new Vector2(-0.75f, 4);
                                }
                                else
                                {
                                    mybody.velocity = new Vector2(0, 4);
                                }
                            }
                        }
                        else
                        {
                            if (!bossZoneStay)
                            {//停止移動
                                mybody.velocity = new Vector2(-0.75f, 0);
                            }
                            else
                            {//停止移動
                                mybody.velocity = new Vector2(0, 0);
                            }
                        }
                    }
                    else if (!follow1PforLaser)
                    {//追蹤P2 up down
                        if (!FindObjectOfType<Player2P>().isDeath2P)
                        {
                            if (transform.position.y > FindObjectOfType<Player2P>().transform.position.y)
                            {//往下
                                if (!bossZoneStay)
                                {
                                    mybody.velocity = new Vector2(-0.75f, -4);
                                }
                                else
                                {
                                    mybody.velocity = new Vector2(0, -4);
                                }
                            }
                            else if (transform.position.y < FindObjectOfType<Player2P>().transform.position.y)
                            {//往上
                                if (!bossZoneStay)
                                {
                                    mybody.velocity = new Vector2(-0.75f, 4);
                                }
                                else
                                {
                                    mybody.velocity = new Vector2(0, 4);
                                }
                            }
                        }
                        else
                        {
                            if (!bossZoneStay)
                            {//停止移動
                                mybody.velocity = new Vector2(-0.75f, 0);
                            }
                            else
                            {//停止移動
                                mybody.velocity = new Vector2(0, 0);
                            }
                        }
                    }
                }
                else
                {
                    // Tracking time is used up: the timer resets for the next shot and step 3
                    // fires.
                    countFollowPlayerDelay = 0;
                    laserStep = 3;
                }
            }
            else if (laserStep == 3)
            {//射擊
                // Step 3 stops the boss, counts the shot, fires LaserShoot at 1.4 s and moves to
                // step 4 at 3.1 s.
                if (!bossZoneStay)
                {//停止移動
                    mybody.velocity = new Vector2(-0.75f, 0);
                }
                else
                {//停止移動
                    mybody.velocity = new Vector2(0, 0);
                }
                laserStep = 99;
                laserShootTime += 1;
                //開啟Boss射擊動畫 跟子彈
                animationHairStatus = 2;
                animationHandStatus = 1;
                Invoke("RoarTurnBack", 3);
                Invoke("HandStopTurnBack", 3);
                Invoke("LaserShoot", 1.4f);
                Invoke("LaserActionStep4", 3.1f);
            }
            else if (laserStep == 4)
            {//射完的步驟
                // Three shots per burst: counts 1 and 2 return to step 1 for a new target roll; at
                // 3 the count resets and LaserReturnStandBy runs, sooner in crazy mode.
                if (laserShootTime < 3)
                {//檢查射幾次
                    laserStep = 1;
                }
                else
                {//射完三次歸零
                    laserStep = 99;
                    laserShootTime = 0;
                    if (!crazyMode)
                    {
                        Invoke("LaserReturnStandBy", 0.5f);
                    }
                    else
                    {
                        Invoke("LaserReturnStandBy", 0.1f);
                    }
                }
            }
            else if (countLaserDelay < countLaserTime && laserStep == 0)
            {
                if (!crazyMode)
                {
                    RandomAttackType(Random.Range(0, 4));
                }
                else
                {
                    RandomAttackType(Random.Range(0, 6));
                }
            }
        }

        //=========--------------第四招天火落--------------
        if (actionType == 4)
        {
            // Sky fire start: stop, full roar with the big camera shake, then step 1 spawns the
            // dark screen effect.
            if (countSkyFireDelay > countSkyFireTime && skyFireStep == 0)
            {//第一步
                //Boss天火落
                countSkyFireDelay = 0;
                if (!bossZoneStay)
                {//停止移動
                    mybody.velocity = new Vector2(-0.75f, 0);
                }
                else
                {//停止移動
                    mybody.velocity = new Vector2(0, 0);
                }
                Instantiate(BossRoar);
                Invoke("CameraShake_Big", 0.3f);
                animationHairStatus = 1;
                animationBodyStatus = 1;
                animationHandStatus = 1;
                Invoke("RoarTurnBack", 2.5f);
                Invoke("BodySpeedTurnBack", 1.3f);
                Invoke("HandStopTurnBack", 2.3f);
                skyFireStep = 1;
            }
            else if (skyFireStep == 1)
            {//第二步
                skyFireStep = 99;
                Instantiate(skyBlackScreenEffect, skyBlackScreenEffectPoint.position, skyBlackScreenEffectPoint.rotation);
                Invoke("SkyFireActionStep2", 1.5f);
            }
            else if (skyFireStep == 2)
            {//第三步
                skyFireStep = 99;

                Instantiate(moveMagicGo, moveMagicGoPoint.position, moveMagicGoPoint.rotation);
                Invoke("SkyFireActionStep3", 0.6f);
            }
            else if (skyFireStep == 3)
            {//第四步
                // Fires every 0.35 s while the count is 0–12, giving 13 fireballs from random
                // points on the facing side; with scale.x exactly 0 neither side fires but the
                // count still rises.
                countSkyFireShootDelay += Time.deltaTime;
                if (countSkyFireShootDelay > 0.35f && countSkyFireShootTime <= 12)
                {//發射
                    if (transform.localScale.x > 0)
                    {//隨機右邊
                        RandomSkyFireShootR(Random.Range(0, 16));
                    }
                    else if (transform.localScale.x < 0)
                    {//隨機左邊
                        RandomSkyFireShootL(Random.Range(0, 16));
                    }
                    countSkyFireShootDelay = 0;
                    countSkyFireShootTime += 1;
                }
                else if (countSkyFireShootTime > 12)
                {//結束      
                    skyFireStep = 99;
                    countSkyFireShootTime = 0;

                    // After 0.3 s SkyFireActionStep4 brings the boss back to y 4 and step 4 plays
                    // the return effect.
                    Invoke("SkyFireActionStep4", 0.3f);

                }
            }
            else if (skyFireStep == 4)
            {//第五步
                skyFireStep = 99;
                Instantiate(moveMagicBack, moveMagicBackHighPoint.position, moveMagicBackHighPoint.rotation);
                Invoke("SkyFireReturnStandBy", 0.55f);
            }
            else if (countSkyFireDelay < countSkyFireTime && skyFireStep == 0)
            {
                //隨機選擇打法
                if (!crazyMode)
                {
                    RandomAttackType(Random.Range(0, 4));
                }
                else
                {
                    RandomAttackType(Random.Range(0, 6));
                }
            }
        }

        //=========--------------第五招電球術--------------
        if (actionType == 5)
        {
            // Electric start mirrors sky fire's opening: stop, full roar, then the dark screen
            // effect and a 2.5 s wait.
            if (countElectricBallDelay > countElectricBallTime && electricStep == 0)
            {//第一步
                //Boss電球
                countElectricBallDelay = 0;
                if (!bossZoneStay)
                {//停止移動
                    mybody.velocity = new Vector2(-0.75f, 0);
                }
                else
                {//停止移動
                    mybody.velocity = new Vector2(0, 0);
                }
                Instantiate(BossRoar);
                Invoke("CameraShake_Big", 0.3f);
                animationHairStatus = 1;
                animationBodyStatus = 1;
                animationHandStatus = 1;
                Invoke("RoarTurnBack", 2.5f);
                Invoke("BodySpeedTurnBack", 1.3f);
                Invoke("HandStopTurnBack", 2.3f);

                electricStep = 1;
            }
            else if (electricStep == 1)
            {//第二步                    
                electricStep = 99;
                Instantiate(skyBlackScreenEffect, skyBlackScreenEffectPoint.position, skyBlackScreenEffectPoint.rotation);
                Invoke("ElectricActionStep2", 2.5f);
            }
            else if (electricStep == 2)
            {//第三步
                // Turns the ball and thunder timers on and frees actionType at once, so the boss
                // resumes idling and can pick other attacks while they fire.
                ElectricBall_ON = true;
                Thunder_ON = true;
                actionType = 0;
                electricStep = 0;
            }
            else if (countElectricBallDelay < countElectricBallTime && electricStep == 0)
            {
                //隨機選擇打法
                if (!crazyMode)
                {
                    RandomAttackType(Random.Range(0, 4));
                }
                else
                {
                    RandomAttackType(Random.Range(0, 6));
                }
            }
        }

        if (ElectricBall_ON)
        {
            countElectricBallShootDelay += Time.deltaTime;
            // One ball every 3.5 s for counts 0–8, so nine balls, then the flag clears when the
            // count reaches 9.
            if (countElectricBallShootDelay > 3.5f && countE_ShootTime <= 8)
            {//發射
                RandomElectricBallPoint(Random.Range(0, 20));
                countElectricBallShootDelay = 0;
                countE_ShootTime += 1;
            }
            else if (countE_ShootTime > 8)
            {
                countE_ShootTime = 0;
                ElectricBall_ON = false;
            }

        }
        if (Thunder_ON)
        {
            countThunderShootDelay += Time.deltaTime;

            // One strike every 2.6 s. Once the count reaches 7, the next frame with the delay
            // still under 2.6 s takes the stop branch, so seven strikes occur.
            if (countThunderShootDelay > 2.6f && countT_ShootTime <= 10)
            {//發射
                RandomThunderPoint(Random.Range(0, 6));
                countThunderShootDelay = 0;
                countT_ShootTime += 1;
            }
            else if (countT_ShootTime > 6)
            {
                countT_ShootTime = 0;
                Thunder_ON = false;
            }

        }

        //==================死亡/生命值到0才會開啟
        if (isDeath)
        {  //先讓boss停下來                
            // Death holds the boss in place; every countDeathEffectTime seconds two random
            // explosions spawn, for counts 0–30, which is 31 rounds.
            mybody.velocity = new Vector2(0, 0);
            countDeathEffectDelay += Time.deltaTime;
            if (countDeathEffectDelay > countDeathEffectTime && countDETime <= 30)
            {//生成
                RandomDeathEffect(Random.Range(0, 10));
                RandomDeathEffect(Random.Range(0, 10));
                countDeathEffectDelay = 0;
                countDETime += 1;
            }
            else if (countDETime > 30)
            {//結束      
                // Final round passed: the large explosion plays if its prefab is set.
                if (BossDeath_b != null)
                {//死亡巨大動畫
                    Instantiate(BossDeath_b, transform.position, transform.rotation);
                }

                //----------勝利音樂
                if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus != 0)
                {//關卡7最後的地方
                    if (FindObjectsOfType<Stage7_LastTimer>().Length >= 1)
                    {
                        Instantiate(finish_Music);
                    }
                    else
                    {//完成三關後
                        Instantiate(finishTheGame);
                    }
                }
                else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
                {//如果簡單難度打完
                    Instantiate(finishTheGame);
                }

                if (FindObjectsOfType<Player>().Length >= 1)
                {//1P胜利动画
                    FindObjectOfType<Player>().isDeath = true;
                }
                if (FindObjectsOfType<Player2P>().Length >= 1)
                {//2P胜利动画
                    FindObjectOfType<Player2P>().isDeath2P = true;
                }
                // Allows pausing again once the fight is over.
                if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
                {//現在可以暫停
                    if (FindObjectOfType<DontDestroyPlayerSelected>().canPause == false)
                    {
                        FindObjectOfType<DontDestroyPlayerSelected>().canPause = true;
                    }

                }

                //----------
                Destroy(FindObjectOfType<BossZone_Music>().gameObject);
                // Destroy is deferred to the end of the frame, so Animate below still runs once
                // for this boss.
                Destroy(this.gameObject);
            }
        }



        //移動動畫
        Animate();
    }
    //===========================================================================================

    private void RoarTurnBack()
    {
        // The three TurnBack methods are Invoke targets that return an animation field to 0; when
        // several are pending, the earliest one already resets the field.
        animationHairStatus = 0;
    }

    private void BodySpeedTurnBack()
    {
        animationBodyStatus = 0;
    }

    private void HandStopTurnBack()
    {
        animationHandStatus = 0;
    }

    /// <summary>
    /// Public entry for the opening roar: stops the boss, roars, and schedules isStartAction 3 at 1
    /// s and the water rise at 12 s.
    /// </summary>
    public void StartReadyRoar()
    {
        mybody.velocity = new Vector2(0, 0);
        Instantiate(BossRoar);
        Invoke("CameraShake_Small", 0.3f);
        animationHairStatus = 1;
        animationBodyStatus = 1;
        animationHandStatus = 1;
        Invoke("RoarTurnBack", 2.5f);
        Invoke("BodySpeedTurnBack", 1.3f);
        Invoke("HandStopTurnBack", 2.3f);
        Invoke("StartReadyFireBall", 1);
        Invoke("WaterUP", 12);
    }

    private void StartReadyFireBall()
    {
        isStartAction = 3;
    }

    private void WaterUP()
    {
        // Needs a WaterAttack component on the waterUP object.
        waterUP.GetComponent<WaterAttack>().isON = true;
    }

    private void CameraShake_Small()
    {
        // Small shake preset (0.2, 0.85); CameraShake_Big uses (0.7, 1.8).
        cameraShake.ShakeCameraFunction(0.2f, 0.85f);
    }

    private void CameraShake_Big()
    {
        cameraShake.ShakeCameraFunction(0.7f, 1.8f);
    }

    /// <summary>
    /// Invoked 7 s into the opening shot: ends the opening phase, retags the boss as EnemyAttack,
    /// resets the fireball cooldown, and sets isON so Update's attack logic starts.
    /// </summary>
    private void ReadyToFight()
    {
        isStartAction = 0;
        tag = "EnemyAttack";
        countFireBallDelay = 0;
        isON = true;//可以按照其他招數依序出
    }

    private void FireBallReadyEffect()
    {
        Instantiate(bossFireBallEffect, bossFireBallShootPoint.position, bossFireBallShootPoint.rotation);
    }
    private void FireBallShoot()
    {
        Instantiate(bossFireBall, bossFireBallShootPoint.position, bossFireBallShootPoint.rotation);
    }
    #region 第一招火球

    /// <summary>
    /// Moves the boss to y 99 and hands control back to Update at step 2.
    /// </summary>
    private void FireBallActionStep2()
    {
        transform.position = new Vector2(transform.position.x, 99);
        fireBallStep = 2;
    }
    private void FireBallActionStep3()
    {
        transform.position = new Vector2(transform.position.x, 4);
        fireBallStep = 3;
    }
    private void FireBallActionStep4()
    {
        fireBallStep = 4;
    }
    
    private void FireBallActionStep5L()
    {
        fireBallStep = 5;
    }
    /// <summary>
    /// Prepares the volley on the other side: moves to y 99, mirrors facing, and Translate moves 14
    /// units along the local x axis, since its default space is Self.
    /// </summary>
    private void FireBallActionStep6L()
    {
        transform.position = new Vector2(transform.position.x, 99);//往地底
        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);//轉換左右
        transform.Translate(14, 0, 0);
        fireBallStep = 6;
    }
    private void FireBallActionStep7L()
    {
        transform.position = new Vector2(transform.position.x, 4);
        fireBallStep = 7;
    }
    private void FireBallActionStep8L()
    {
        fireBallStep = 8;
    }
    
    private void FireBallActionStep9R()
    {
        fireBallStep = 9;
    }
    /// <summary>
    /// Same as FireBallActionStep6L but shifts -14 on local x, undoing that move after two flips.
    /// </summary>
    private void FireBallActionStep10R()
    {
        transform.position = new Vector2(transform.position.x, 99);//往地底
        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);//轉換左右
        transform.Translate(-14, 0, 0);
        fireBallStep = 10;
    }
    private void FireBallActionStep11R()
    {
        transform.position = new Vector2(transform.position.x, 4);
        fireBallStep = 11;
    }
    private void FireBallActionStep12R()
    {
        fireBallStep = 12;
    }


    /// <summary>
    /// Called at steps 4, 8 and 12. Case 0 ends the fireball attack in 7 s; case 1 schedules step 5
    /// when scale.x is negative or step 9 when it is positive, 6 s later.
    /// </summary>
    private void RandomActionAfterFireBallShoot(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                Invoke("FireReturnStandBy", 7);
                break;
            case 1:
                if (transform.localScale.x < 0)
                {
                    Invoke("FireBallActionStep5L", 6);
                }
                else if (transform.localScale.x > 0)
                {
                    Invoke("FireBallActionStep9R", 6);
                }
                break;
        }
    }
    #endregion
    /// <summary>
    /// Reopens the idle roll; the fireball cooldown was already reset when the attack began.
    /// </summary>
    private void FireReturnStandBy()
    {
        fireBallStep = 0;
        actionType = 0;
    }

    //===================================================

    private void RandomFollowPlayer(int randomNumber)
    {
        if (randomNumber < 2)
        {//追P1
            follow1PforLaser = true;
        }
        else
        {//追P2
            follow1PforLaser = false;
        }
    }

    /// <summary>
    /// Picks the beam prefab by the sign of the facing scale; both spawn at the fireball shoot
    /// point.
    /// </summary>
    private void LaserShoot()
    {
        if (transform.localScale.x > 0)
        {
            Instantiate(bossLaserR, bossFireBallShootPoint.position, bossFireBallShootPoint.rotation);
        }
        if (transform.localScale.x < 0)
        {
            Instantiate(bossLaserL, bossFireBallShootPoint.position, bossFireBallShootPoint.rotation);
        }
    }

    private void LaserActionStep4()
    {
        laserStep = 4;
    }

    /// <summary>
    /// Ends a laser attack; in crazy mode it sets actionType 2 directly, so a charge follows, or a
    /// reroll if the assault cooldown is not ready.
    /// </summary>
    private void LaserReturnStandBy()
    {
        laserStep = 0;
        if (!crazyMode)
        {
            actionType = 0;
        }
        else
        {
            actionType = 2;
        }

    }
    //==================
    //天火落
    private void SkyFireActionStep2()
    {
        // Invoked 1.5 s after the dark screen effect so step 2 can play the departure effect.
        skyFireStep = 2;
    }

    private void SkyFireActionStep3()
    {
        transform.position = new Vector2(transform.position.x, 99);
        skyFireStep = 3;
    }

    private void SkyFireActionStep4()
    {
        transform.position = new Vector2(transform.position.x, 4);
        skyFireStep = 4;
    }

    /// <summary>
    /// Also resets the fireball cooldown, so after sky fire the fireball attack must wait a full
    /// countFireBallTime.
    /// </summary>
    private void SkyFireReturnStandBy()
    {
        countFireBallDelay = 0;
        skyFireStep = 0;
        actionType = 0;
    }
    //隨機射
    private void RandomSkyFireShootR(int randomNumber)
    {
        // Spawns bossFireBall at skyPointR[randomNumber]; values outside 0–15 spawn nothing.
        switch (randomNumber)
        {
            case 0:
                Instantiate(bossFireBall, skyPointR[0].position, skyPointR[0].rotation);
                break;
            case 1:
                Instantiate(bossFireBall, skyPointR[1].position, skyPointR[1].rotation);
                break;
            case 2:
                Instantiate(bossFireBall, skyPointR[2].position, skyPointR[2].rotation);
                break;
            case 3:
                Instantiate(bossFireBall, skyPointR[3].position, skyPointR[3].rotation);
                break;
            case 4:
                Instantiate(bossFireBall, skyPointR[4].position, skyPointR[4].rotation);
                break;
            case 5:
                Instantiate(bossFireBall, skyPointR[5].position, skyPointR[5].rotation);
                break;
            case 6:
                Instantiate(bossFireBall, skyPointR[6].position, skyPointR[6].rotation);
                break;
            case 7:
                Instantiate(bossFireBall, skyPointR[7].position, skyPointR[7].rotation);
                break;
            case 8:
                Instantiate(bossFireBall, skyPointR[8].position, skyPointR[8].rotation);
                break;
            case 9:
                Instantiate(bossFireBall, skyPointR[9].position, skyPointR[9].rotation);
                break;
            case 10:
                Instantiate(bossFireBall, skyPointR[10].position, skyPointR[10].rotation);
                break;
            case 11:
                Instantiate(bossFireBall, skyPointR[11].position, skyPointR[11].rotation);
                break;
            case 12:
                Instantiate(bossFireBall, skyPointR[12].position, skyPointR[12].rotation);
                break;
            case 13:
                Instantiate(bossFireBall, skyPointR[13].position, skyPointR[13].rotation);
                break;
            case 14:
                Instantiate(bossFireBall, skyPointR[14].position, skyPointR[14].rotation);
                break;
            case 15:
                Instantiate(bossFireBall, skyPointR[15].position, skyPointR[15].rotation);
                break;
        }
    }
    private void RandomSkyFireShootL(int randomNumber)
    {
        // Left-side twin of RandomSkyFireShootR, using skyPointL.
        switch (randomNumber)
        {
            case 0:
                Instantiate(bossFireBall, skyPointL[0].position, skyPointL[0].rotation);
                break;
            case 1:
                Instantiate(bossFireBall, skyPointL[1].position, skyPointL[1].rotation);
                break;
            case 2:
                Instantiate(bossFireBall, skyPointL[2].position, skyPointL[2].rotation);
                break;
            case 3:
                Instantiate(bossFireBall, skyPointL[3].position, skyPointL[3].rotation);
                break;
            case 4:
                Instantiate(bossFireBall, skyPointL[4].position, skyPointL[4].rotation);
                break;
            case 5:
                Instantiate(bossFireBall, skyPointL[5].position, skyPointL[5].rotation);
                break;
            case 6:
                Instantiate(bossFireBall, skyPointL[6].position, skyPointL[6].rotation);
                break;
            case 7:
                Instantiate(bossFireBall, skyPointL[7].position, skyPointL[7].rotation);
                break;
            case 8:
                Instantiate(bossFireBall, skyPointL[8].position, skyPointL[8].rotation);
                break;
            case 9:
                Instantiate(bossFireBall, skyPointL[9].position, skyPointL[9].rotation);
                break;
            case 10:
                Instantiate(bossFireBall, skyPointL[10].position, skyPointL[10].rotation);
                break;
            case 11:
                Instantiate(bossFireBall, skyPointL[11].position, skyPointL[11].rotation);
                break;
            case 12:
                Instantiate(bossFireBall, skyPointL[12].position, skyPointL[12].rotation);
                break;
            case 13:
                Instantiate(bossFireBall, skyPointL[13].position, skyPointL[13].rotation);
                break;
            case 14:
                Instantiate(bossFireBall, skyPointL[14].position, skyPointL[14].rotation);
                break;
            case 15:
                Instantiate(bossFireBall, skyPointL[15].position, skyPointL[15].rotation);
                break;
        }
    }





    //電球术
    private void ElectricActionStep2()
    {
        // Invoked 2.5 s after the dark screen effect; step 2 then switches on the ball and thunder
        // timers.
        electricStep = 2;
    }

    private void RandomElectricBallPoint(int randomNumber)
    {
        // Spawns one ball at electricBallPoint[randomNumber]; values outside 0–19 spawn nothing.
        switch (randomNumber)
        {
            case 0:
                Instantiate(electricBall, electricBallPoint[0].position, electricBallPoint[0].rotation);
                break;
            case 1:
                Instantiate(electricBall, electricBallPoint[1].position, electricBallPoint[1].rotation);
                break;
            case 2:
                Instantiate(electricBall, electricBallPoint[2].position, electricBallPoint[2].rotation);
                break;
            case 3:
                Instantiate(electricBall, electricBallPoint[3].position, electricBallPoint[3].rotation);
                break;
            case 4:
                Instantiate(electricBall, electricBallPoint[4].position, electricBallPoint[4].rotation);
                break;
            case 5:
                Instantiate(electricBall, electricBallPoint[5].position, electricBallPoint[5].rotation);
                break;
            case 6:
                Instantiate(electricBall, electricBallPoint[6].position, electricBallPoint[6].rotation);
                break;
            case 7:
                Instantiate(electricBall, electricBallPoint[7].position, electricBallPoint[7].rotation);
                break;
            case 8:
                Instantiate(electricBall, electricBallPoint[8].position, electricBallPoint[8].rotation);
                break;
            case 9:
                Instantiate(electricBall, electricBallPoint[9].position, electricBallPoint[9].rotation);
                break;
            case 10:
                Instantiate(electricBall, electricBallPoint[10].position, electricBallPoint[10].rotation);
                break;
            case 11:
                Instantiate(electricBall, electricBallPoint[11].position, electricBallPoint[11].rotation);
                break;
            case 12:
                Instantiate(electricBall, electricBallPoint[12].position, electricBallPoint[12].rotation);
                break;
            case 13:
                Instantiate(electricBall, electricBallPoint[13].position, electricBallPoint[13].rotation);
                break;
            case 14:
                Instantiate(electricBall, electricBallPoint[14].position, electricBallPoint[14].rotation);
                break;
            case 15:
                Instantiate(electricBall, electricBallPoint[15].position, electricBallPoint[15].rotation);
                break;
            case 16:
                Instantiate(electricBall, electricBallPoint[16].position, electricBallPoint[16].rotation);
                break;
            case 17:
                Instantiate(electricBall, electricBallPoint[17].position, electricBallPoint[17].rotation);
                break;
            case 18:
                Instantiate(electricBall, electricBallPoint[18].position, electricBallPoint[18].rotation);
                break;
            case 19:
                Instantiate(electricBall, electricBallPoint[19].position, electricBallPoint[19].rotation);
                break;
        }
    }

    #region 雷電術
    private void RandomThunderPoint(int randomNumber)
    {
        // Spawns the warning effect at thunderPoint[randomNumber], then the matching
        // thunderShootCase method drops the strike there 0.65 s later.
        switch (randomNumber)
        {
            case 0:
                //產生特效
                Instantiate(thunderEffect, thunderPoint[0].position, thunderPoint[0].rotation);
                Invoke("thunderShootCase0", 0.65f);
                break;
            case 1:
                //產生特效
                Instantiate(thunderEffect, thunderPoint[1].position, thunderPoint[1].rotation);
                Invoke("thunderShootCase1", 0.65f);
                break;
            case 2:
                //產生特效
                Instantiate(thunderEffect, thunderPoint[2].position, thunderPoint[2].rotation);
                Invoke("thunderShootCase2", 0.65f);
                break;
            case 3:
                //產生特效
                Instantiate(thunderEffect, thunderPoint[3].position, thunderPoint[3].rotation);
                Invoke("thunderShootCase3", 0.65f);
                break;
            case 4:
                //產生特效
                Instantiate(thunderEffect, thunderPoint[4].position, thunderPoint[4].rotation);
                Invoke("thunderShootCase4", 0.65f);
                break;
            case 5:
                //產生特效
                Instantiate(thunderEffect, thunderPoint[5].position, thunderPoint[5].rotation);
                Invoke("thunderShootCase5", 0.65f);
                break;
        }
    }

    /// <summary>
    /// Each thunderShootCase method is an Invoke target bound to one fixed thunderPoint index.
    /// </summary>
    private void thunderShootCase0()
    {
        Instantiate(thunder, thunderPoint[0].position, thunderPoint[0].rotation);
    }
    private void thunderShootCase1()
    {
        Instantiate(thunder, thunderPoint[1].position, thunderPoint[1].rotation);
    }
    private void thunderShootCase2()
    {
        Instantiate(thunder, thunderPoint[2].position, thunderPoint[2].rotation);
    }
    private void thunderShootCase3()
    {
        Instantiate(thunder, thunderPoint[3].position, thunderPoint[3].rotation);
    }
    private void thunderShootCase4()
    {
        Instantiate(thunder, thunderPoint[4].position, thunderPoint[4].rotation);
    }
    private void thunderShootCase5()
    {
        Instantiate(thunder, thunderPoint[5].position, thunderPoint[5].rotation);
    }
    #endregion

    /// <summary>
    /// Case 0 keeps the boss idle and pulls countActionDelay back by 0.5 s, or 0.1 s in crazy mode.
    /// From the idle roll the counter was just set to 0, so the next roll waits countActionTime +
    /// 0.5 s. Other cases zero the counter and select the attack.
    /// </summary>
    private void RandomAttackType(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0://回到遊玩狀態
                if (!crazyMode)
                {
                    countActionDelay -= 0.5f;
                }
                else
                {
                    countActionDelay -= 0.1f;
                }
                actionType = 0;
                break;
            case 1://第一招火球
                countActionDelay = 0;
                actionType = 1;
                break;
            case 2://衝刺攻擊
                countActionDelay = 0;
                actionType = 2;
                break;
            case 3://追蹤雷射
                countActionDelay = 0;
                actionType = 3;
                break;
            case 4://天火落
                countActionDelay = 0;
                actionType = 4;
                break;
            case 5://電球術
                countActionDelay = 0;
                actionType = 5;
                break;
        }
    }


    /// <summary>
    /// Cases 0–8 use deathEffectPoint, case 9 explodes at the boss's own position, and every case
    /// skips when BossDeath_s is null.
    /// </summary>
    private void RandomDeathEffect(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                if (BossDeath_s != null)
                {
                    Instantiate(BossDeath_s, deathEffectPoint[0].position, deathEffectPoint[0].rotation);
                }
                break;
            case 1:
                if (BossDeath_s != null)
                {
                    Instantiate(BossDeath_s, deathEffectPoint[1].position, deathEffectPoint[1].rotation);
                }
                break;
            case 2:
                if (BossDeath_s != null)
                {
                    Instantiate(BossDeath_s, deathEffectPoint[2].position, deathEffectPoint[2].rotation);
                }
                break;
            case 3:
                if (BossDeath_s != null)
                {
                    Instantiate(BossDeath_s, deathEffectPoint[3].position, deathEffectPoint[3].rotation);
                }
                break;
            case 4:
                if (BossDeath_s != null)
                {
                    Instantiate(BossDeath_s, deathEffectPoint[4].position, deathEffectPoint[4].rotation);
                }
                break;
            case 5:
                if (BossDeath_s != null)
                {
                    Instantiate(BossDeath_s, deathEffectPoint[5].position, deathEffectPoint[5].rotation);
                }
                break;
            case 6:
                if (BossDeath_s != null)
                {
                    Instantiate(BossDeath_s, deathEffectPoint[6].position, deathEffectPoint[6].rotation);
                }
                break;
            case 7:
                if (BossDeath_s != null)
                {
                    Instantiate(BossDeath_s, deathEffectPoint[7].position, deathEffectPoint[7].rotation);
                }
                break;
            case 8:
                if (BossDeath_s != null)
                {
                    Instantiate(BossDeath_s, deathEffectPoint[8].position, deathEffectPoint[8].rotation);
                }
                break;
            case 9:
                if (BossDeath_s != null)
                {
                    Instantiate(BossDeath_s, transform.position, transform.rotation);
                }
                break;
        }
    }





    /// <summary>
    /// Only mainActionStatus reaches the animators here.
    /// </summary>
    private void Animate()
    {
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].SetInteger("MainActionStatus", mainActionStatus);
        }
    }

    //判斷
    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        //開始階段/轉向移動
        if (mainActionStatus == 99 && isStartAction == 1 && ifTouch.tag == "PathPoint" && ifTouch.name == "StepOneLine")
        {
            // Opening: the dash ends at the trigger named StepOneLine; the boss turns, switches to
            // drifting, spawns a stone column and a sound, and destroys the line so it cannot
            // trigger again.
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);//轉法 正到負 -> 負到正
            mainActionStatus = 0;
            isStartAction = 2;
            //開啟石柱
            Instantiate(stoneColoumAttackL, bossFireBallShootPoint.position, stoneColoumAttackL.transform.rotation);
            //海嘯聲音
            Instantiate(TsunamiSound);
            Destroy(ifTouch.gameObject);
        }

        //衝刺攻擊
        if (assaultAttackStep == 1 && isStartAction == 0 && ifTouch.tag == "PathPoint")
        {
            // Either wall during step 1 starts the charge by setting step 2 and mainActionStatus
            // 99.
            if (ifTouch.name == "AssaultWallL" || ifTouch.name == "AssaultWallR")
            {
                assaultAttackStep = 2;    //一端對撞
                mainActionStatus = 99;
            }
        }
        if (mainActionStatus == 99 && assaultAttackStep == 2 && isStartAction == 0 && ifTouch.tag == "PathPoint")
        {
            // The block above runs first in the same call, so the wall that starts a charge is
            // also tested here. Only the wall matching the facing ends the charge: AssaultWallL
            // with positive scale.x, AssaultWallR with negative. That end brings a stone column, a
            // small shake, a facing flip, and mainActionStatus 0 so Update's step-2 walk takes
            // over.
            if (ifTouch.name == "AssaultWallL")
            {
                if (transform.localScale.x > 0)
                {//左到右
                    //石柱
                    Instantiate(stoneColoumAttackR, bossFireBallShootPoint.position, bossFireBallShootPoint.rotation);
                    CameraShake_Small();
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);//轉法 正到負 -> 負到正
                    mainActionStatus = 0;
                }
            }
            if (ifTouch.name == "AssaultWallR")
            {
                if (transform.localScale.x < 0)
                {
                    Instantiate(stoneColoumAttackL, bossFireBallShootPoint.position, bossFireBallShootPoint.rotation);
                    CameraShake_Small();
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);//轉法 正到負 -> 負到正
                    mainActionStatus = 0;
                }
            }
        }

        if (mainActionStatus == 0 && assaultAttackStep == 2 && ifTouch.tag == "PathPoint")
        {
            // A stop line ends the walk back: horizontal speed is zeroed and the boss returns to
            // idle.
            if (ifTouch.name == "AssaultStopLineL" || ifTouch.name == "AssaultStopLineR")
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                actionType = 0;
                assaultAttackStep = 0;
            }
        }
    }

}
