/*
 * Runs a two-phase boss as a state machine that advances once per frame. Update reads actionStatus
 * together with the jumped flag to choose an airborne or a grounded behaviour. Each skill then
 * moves through its own step counter and timer until it returns control to grounded idle state 0,
 * which faces the target and picks the next skill through RandomSkill. OnTriggerEnter2D turns
 * landings, the upper stop line and the impact walls into state changes. Health thresholds switch
 * on crazy mode and a later EX stage, and zero health starts a timed chain of explosions before
 * the object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss8 : MonoBehaviour
{
    /// <summary>
    /// Movement writes this body's velocity directly and never adds forces. Every moving state
    /// therefore sets a full velocity vector, and states that must hold still zero it each frame.
    /// The only exceptions are the teleports done through transform.
    /// </summary>
    private Rigidbody2D mybody;
    /// <summary>
    /// Every Animator on this object and its children, gathered once in Start. Animate sets the
    /// same parameters on each of them, so a child added after Start is not included.
    /// </summary>
    private Animator[] animators;
    private BoxCollider2D mybox;

    /// <summary>
    /// Camera shaker shared by every shake in this class. Landings, the lightning opening and the
    /// curse phases each pass their own pair of values.
    /// </summary>
    public CameraShakeForStage8 cameraShake;
    /// <summary>
    /// Aura objects are shown or hidden by enabling their SpriteRenderer and Animator, not the
    /// GameObject. Boss8_Effect turns on with crazy mode and is swapped for Boss8_EffectEX while
    /// the curse skill runs. Crossing the super-jump stop line in crazy mode swaps them back.
    /// </summary>
    public GameObject Boss8_Effect;
    public GameObject Boss8_EffectEX;
    /// <summary>
    /// Disabled, not stopped, when crazy mode begins. Nothing in this class re-enables it.
    /// </summary>
    public AudioSource BG_MusicChange_OFF;
    /// <summary>
    /// Sound prefabs are spawned by Instantiate with no position. Indices 0 to 6 are used: 0 water
    /// hole, 1 lightning, 2 wind leap, 3 big laser and destroy lasers, 4 crazy mode and final
    /// death, 5 the repeated lightning, 6 curse start. The array needs at least seven entries.
    /// </summary>
    public GameObject [] boss8_SoundEffect;
    /// <summary>
    /// boss8_Death is spawned twice per tick of the death countdown at random points.
    /// boss8_DeathBig is spawned once when the countdown runs out, and finish is spawned then only
    /// if it is assigned.
    /// </summary>
    public GameObject boss8_Death;
    public GameObject boss8_DeathBig;
    public GameObject finish;

    /// <summary>
    /// Gates every skill and movement branch in Update. The health thresholds, the death sequence
    /// and Animate run without it. Nothing in this class sets it, so the boss stays idle until it
    /// is set from outside.
    /// </summary>
    [HideInInspector]public bool isON;
    /// <summary>
    /// Latched true when HP reaches zero and never cleared afterwards. While it is set, both skill
    /// branches are blocked.
    /// </summary>
    private bool isDeath;

    /// <summary>
    /// The meaning of actionStatus depends on jumped. Airborne: 0 super jump rise, 1 hover before
    /// the drop, 2 drop, 3 jump attack, 4 double jump attack, 5 wind laser. Grounded: 99 recovery,
    /// 0 idle, 1 sword, 2 super ball, 3 big laser, 4 impact charge, 5 water hole, 6 lightning, 7
    /// curse.
    /// </summary>
    [Header("Actions Status")]
    public int actionStatus;
    
    [Header("Special Status")]
    public float HP;
    /// <summary>
    /// Captured in Start after difficulty scaling and never changed afterwards. The crazy and EX
    /// thresholds are fractions of this value.
    /// </summary>
    private float originHP;
    /// <summary>
    /// Set once when HP falls below half of originHP. It unlocks lightning and curse, shortens
    /// several timers, doubles the super ball output, and sends super-jump landings into the impact
    /// charge instead of recovery.
    /// </summary>
    public bool crazyMode;
    /// <summary>
    /// Second stage, set once when HP falls below a tenth of originHP, and only after crazyMode is
    /// already on.
    /// </summary>
    private bool crazyModeEX;
    
    [Header("SuperJump")]
    public float moveSpeed;
    /// <summary>
    /// Selects which half of the state machine runs: true for airborne behaviours, false for
    /// grounded ones. Landing triggers clear it. RandomSkill, the stop line, the impact walls and
    /// Start set it.
    /// </summary>
    public bool jumped;
    /// <summary>
    /// superJumpSpeed is used as-is for the super jump rise and negated for the drop. gravity is
    /// the per-second growth of vsp in GetGravity, not a Rigidbody2D setting.
    /// </summary>
    public float superJumpSpeed, gravity;
    /// <summary>
    /// Downward step that GetGravity adds to the vertical velocity each frame. Landings reset it to
    /// zero so the next arc does not inherit the previous fall speed.
    /// </summary>
    private float vsp;

    /// <summary>
    /// Prefabs and spawn points that CreateStayPlaceForNormalStatus rebuilds when the big laser,
    /// water hole and lightning skills end.
    /// </summary>
    public GameObject[] stayPlaceForNormal;
    public Transform[] stayPlaceCreatePointForNormal;

    /// <summary>
    /// Zone prefab spawned by the water hole and curse skills. The water hole skill later finds
    /// Boss8_StayZone instances in the scene and destroys them one per frame.
    /// </summary>
    public GameObject boss8_StayZone;

    /// <summary>
    /// Spawned on crossing the stop line. Its localScale is set to the boss's scale before cloning,
    /// so the clone faces the same way.
    /// </summary>
    public GameObject superJumpDownEffect;
    /// <summary>
    /// Five drop points. The boss teleports to one and super jump balls appear at the other four,
    /// so the array needs at least five entries.
    /// </summary>
    public Transform[] superJumpFallingPoint;

    /// <summary>
    /// Super jump timers. 01 is the wait before rising in airborne state 0, 02 the hover in
    /// airborne state 1, and 03 the grounded recovery in state 99. 02 and 03 reset themselves when
    /// they fire. 01 resets at the stop line, and all three reset on a drop landing or a wind laser
    /// landing.
    /// </summary>
    private float countJumpedAction01Delay, countJumpedAction02Delay, countJumpedAction03Delay;
    public float countJumpedAction01Time, countJumpedAction02Time, countJumpedAction03Time;

    /// <summary>
    /// Idle wait before the next skill in grounded state 0. Start shifts countActionTime by
    /// difficulty, crazy mode subtracts 1.7 and EX halves it. For example, an inspector value of 4
    /// at difficulty 3 with selected 0 becomes 3, then 1.3, then 0.65 seconds.
    /// </summary>
    private float countActionDelay;
    public float countActionTime;

    /// <summary>
    /// One-shot permission for the jump attack launch. It is false after Start, set true by
    /// landings, and consumed on the first frame of airborne state 3 or 4. The launch velocity is
    /// therefore applied once, and gravity shapes the rest of the arc.
    /// </summary>
    private bool canJumpAttackChance;
    /// <summary>
    /// Launch speed and height for airborne state 3. State 4 doubles both.
    /// </summary>
    public float jumpAttackMoveSpeed, jumpAttackJumpHeight;
    public GameObject superJumpBall;
    /// <summary>
    /// Index of the drop point chosen by RandomSuperJumpFallingPoint. Airborne state 1 spawns balls
    /// at every other index.
    /// </summary>
    public int superJumpPosition;

    /// <summary>
    /// jumpAttackSoundEffect plays on ordinary landings. superJumpAttackSoundEffect plays on drop
    /// landings and wind laser landings.
    /// </summary>
    public GameObject jumpAttackSoundEffect, superJumpAttackSoundEffect;

    [Header("Sword Skill")]
    public GameObject swordBullet;
    public Transform[] swordShootPoint;
    /// <summary>
    /// 0 while the volley fires, 1 during the cooldown that follows it.
    /// </summary>
    public int swordStep;
    private float countSwordActionDelay, countSwordShootDelay;
    /// <summary>
    /// countSwordShootTime is the gap between shots. countSwordActionTime caps the firing phase and
    /// also sets the length of the cooldown. Crazy mode lowers the shot gap by 0.1.
    /// </summary>
    public float countSwordActionTime, countSwordShootTime;
    /// <summary>
    /// Shots left in the current volley, counting down from 9. Each shot uses swordShootPoint[9 -
    /// countSword_Time], so point 0 fires first and point 8 last, and the array needs nine entries.
    /// </summary>
    private int countSword_Time;

    [Header("Super Ball")]
    public GameObject superBall;
    /// <summary>
    /// Charge-up effect placed once at superBallReadyEffectPoint at the start of the skill.
    /// </summary>
    public GameObject superBallReadyEffect;
    public Transform superBallReadyEffectPoint;
    /// <summary>
    /// Index 0 fires outside crazy mode. Indices 1 and 2 fire together in crazy mode.
    /// </summary>
    public Transform[] superBallShootPoint;
    /// <summary>
    /// 0 places the ready effect, 1 waits for the charge, 2 fires, 3 waits before returning to
    /// idle.
    /// </summary>
    public int superBallStep;
    private float countSuperBallShootDelay;
    /// <summary>
    /// One length is reused for three waits: the inspector value for the charge, 0.7 s before
    /// firing, then 2.2 s after firing (1.75 s in crazy mode). originCountSuperBallShootTime
    /// restores the inspector value at the end.
    /// </summary>
    public float countSuperBallShootTime;
    private float originCountSuperBallShootTime;

    [Header("Big Laser Skill")]
    public GameObject bigLaserList;
    /// <summary>
    /// Sixteen laser points. Indices 0 to 7 serve RandomBigLaserListL and 8 to 15 serve
    /// RandomBigLaserListR.
    /// </summary>
    public Transform[] bisLaserListShootPoint;
    /// <summary>
    /// Column laser shooter. The big laser skill triggers it on remaining counts 3 and 7, and the
    /// curse shield phase triggers it at regular times.
    /// </summary>
    public Boss8_Skill6_BigLaserColoumShootPoint bigLaserColoumTurnON;
    /// <summary>
    /// 0 clears stones and rises, 1 pauses, 2 fires the shot sequence, 3 waits, 4 descends and
    /// clears, then the boss returns to idle.
    /// </summary>
    public int bigLaserStep;
    private float countBigLaserShootDelay;
    /// <summary>
    /// Gap between shots in big laser phase 2. Crazy mode lowers it by 0.2.
    /// </summary>
    public float countBigLaserShootTime;
    /// <summary>
    /// Shots per big laser run. Crazy mode adds 4 to both this and originCountBigLaser_Time, so the
    /// larger count survives the reset at the end of each run.
    /// </summary>
    public int countBigLaser_Time;
    private int originCountBigLaser_Time;
    /// <summary>
    /// Four platform prefabs, each placed twice across four points, so both arrays need four
    /// entries.
    /// </summary>
    public GameObject[] stayPlaceForBigLaserSkill;
    public Transform[] stayPlaceCreatePointForBigLaserSkill;

    [Header("Wind Laser Skill")]
    public GameObject windLaser;
    /// <summary>
    /// Spawn points for RandomWindLaser. Patterns reach index 11, so each list needs twelve
    /// entries.
    /// </summary>
    public Transform[] windLaserCreatePointL;
    public Transform[] windLaserCreatePointR;
    /// <summary>
    /// 0 leaps, 1 chases across the target, 2 hovers, 3 dives, 4 waits between landings. A landing
    /// during phase 1 or 3 fires a pattern.
    /// </summary>
    public int windLaserStep;
    public float windJumpMoveSpeed;
    /// <summary>
    /// Horizontal speed of the leap and chase, and the leap height. The dive uses 1.5 times the
    /// height, pointing down.
    /// </summary>
    public float windJumpHeight;
    private float countWindLaserNextActionDelay;
    /// <summary>
    /// Full wait between landings in phase 4. Half of it is the hover in phase 2. Crazy mode lowers
    /// it by 0.8.
    /// </summary>
    public float countWindLaserNextActionTime;
    /// <summary>
    /// Landings per wind laser skill. Each qualifying landing uses one, and crazy mode adds one to
    /// both this and its saved original.
    /// </summary>
    public int countWindLaser_Time;
    private int originCountWindLaser_Time;

    [Header("Impact Skill")]
    public GameObject[] ImpactEffectAfterSuperJump;
    /// <summary>
    /// 0 is the windup wait, 1 the charge, which runs until an impact wall is touched.
    /// </summary>
    public int impactStep;
    /// <summary>
    /// Charge speed. It grows by 5 per second during a charge and is set back to
    /// originImpactMoveSpeed at a wall, so each charge starts from the same speed. EX raises both
    /// values by 10.
    /// </summary>
    public float impactMoveSpeed;
    private float countImpactNextActionDelay;
    public float countImpactNextActionTime;
    private float originImpactMoveSpeed;
    private float countImpactEffectDelay;
    private float countImpactAndWindLaserDelay;
    /// <summary>
    /// Gap between the wind lasers fired during a charge. Start lowers it on harder settings, and
    /// EX halves it.
    /// </summary>
    public float countImpactAndWindLaserTime;

    [Header("Water Hole Skill")]
    public GameObject[] waterHole;
    public Transform[] waterHoleCreatePoint;
    /// <summary>
    /// Six zone points. The water hole skill picks them at random and the curse skill uses fixed
    /// ones.
    /// </summary>
    public Transform[] waterHoleStayZoneCreatePoint;

    /// <summary>
    /// Four platform prefabs for the water hole skill, placed in pairs across four points.
    /// </summary>
    public GameObject[] waterHoleStayPlace;
    public Transform[] waterHoleStayPlaceCreatePoint;

    /// <summary>
    /// 0 clears and rises, 1 places zones, 2 spawns holes, 3 waits for the holes to end, 4 descends
    /// and clears, 5 waits for bullets and zones to go, then idle.
    /// </summary>
    public int waterHoleStep;
    private float countWaterHoleNextActionDelay;
    /// <summary>
    /// Gap between holes in phase 2. Crazy mode lowers it by 0.2.
    /// </summary>
    public float countWaterHoleNextActionTime;
    /// <summary>
    /// Holes per run, restored from originCountWaterHole_Time at the end. Crazy mode adds one to
    /// both.
    /// </summary>
    public int countWaterHole_Time;
    private int originCountWaterHole_Time;

    [Header("Lightning Skill")]
    private float countLightningSkillCD_Delay;
    /// <summary>
    /// Lightning cooldown. EX lowers it by 10 s.
    /// </summary>
    public float countLightningSkillCD_Time;
    /// <summary>
    /// LightningMain and bigWorm spawn at the point on the side picked by facing. thunder and
    /// electricShock always spawn at thunderCreatePoint.
    /// </summary>
    public GameObject LightningMain;
    public Transform[] LightningMainCreatePoint;
    public GameObject thunder, electricShock;
    public Transform thunderCreatePoint;
    public GameObject bigWorm;
    public Transform[] bigWormCreatePoint;

    
    /// <summary>
    /// Lightning platform prefabs and points. The layout is mirrored by facing, so both arrays need
    /// four entries.
    /// </summary>
    public GameObject[] stayPlaceForLightningSkill;
    public Transform[] stayPlaceCreatePointForLightningSkill;

    /// <summary>
    /// 0 sets up, 1 to 3 are timed strikes, 4 repeats strikes while a Boss8_EXSkill_Lightning runs,
    /// 5 is the recovery before the impact charge.
    /// </summary>
    public int lightningStep;
    private float countLightningNextActionDelay;
    /// <summary>
    /// Gap between repeated strikes in lightning phase 4.
    /// </summary>
    public float countLightningNextActionTime;
    /// <summary>
    /// Lets phase 4 play boss8_SoundEffect[5] once per lightning skill. It is re-armed when phase 4
    /// ends.
    /// </summary>
    private bool canEXSound;

    [Header("Curse Skill")]
    private float countCurseSkillCD_Delay;
    /// <summary>
    /// Curse cooldown. EX lowers it by 10 s.
    /// </summary>
    public float countCurseSkillCD_Time;

    /// <summary>
    /// Spawned when the curse shield breaks and when EX begins.
    /// </summary>
    public GameObject curseCancalEffect;
    /// <summary>
    /// The chop prefab and its 44 points, used as four columns of eleven: 0-10, 11-21, 22-32,
    /// 33-43.
    /// </summary>
    public GameObject curseChop;
    public Transform[] curseCreatePoint;

    /// <summary>
    /// 0 raises the shield, 1 holds it, 2 runs the chop waves, 3 fires the destroy lasers, 4 is a
    /// clean-up wait, 5 rises to the stop line.
    /// </summary>
    public int curseStep;
    /// <summary>
    /// Tested in curse phase 1. Nothing in this class lowers it, and it is restored from
    /// originCurseShieldHP whenever phase 1 ends. Start sets it by difficulty.
    /// </summary>
    public float curseShieldHP;
    private float originCurseShieldHP;
    private float countCurseNextActionDelay;
    /// <summary>
    /// Gap between chop waves. It shrinks by 0.03 after each wave and is restored when the waves
    /// end.
    /// </summary>
    public float countCurseNextActionTime;
    private float originCountCurseNextActionTime;
    /// <summary>
    /// Chop waves per curse, restored from originCountCurse_Time.
    /// </summary>
    public int countCurse_Time;
    private int originCountCurse_Time;
    /// <summary>
    /// How long phase 1 holds the shield before the chop waves, and also the length of the shake
    /// started in phase 0. Start sets it by difficulty.
    /// </summary>
    public float countCurseShieldAttackTime;
    /// <summary>
    /// Time in phase 1 when the next column laser fires. It moves 6 s later after each shot and is
    /// restored when phase 1 ends.
    /// </summary>
    public float countCurseShiedAttackDEF_Time;
    private float originCountCurseShiedAttackDEF_Time;
    /// <summary>
    /// One destroyLaser is spawned at each point in destroyLaserCreatePoint during curse phase 3.
    /// </summary>
    public GameObject destroyLaser;
    public Transform[] destroyLaserCreatePoint;

    [Header("Death Effect")]
    public Transform[] deathEffectPoint;
    private float countDeathEffectDelay;
    /// <summary>
    /// Gap between death bursts. It shrinks by 0.035 after each burst.
    /// </summary>
    public float countDeathEffectTime;
    /// <summary>
    /// Bursts left before the final explosion.
    /// </summary>
    public int countDE_Time;

    /// <summary>
    /// True aims at the Player object, false at the Player2P object. Start picks it at random.
    /// Grounded idle switches it when the current target is dead or when no Player2P exists.
    /// </summary>
    private bool follow1P;
    // Start is called before the first frame update
    void Start()
    {
        // Components are fetched once here. Update, GetGravity, Animate and the trigger all depend
        // on mybody and animators being set.
        mybody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();
        mybox = GetComponent<BoxCollider2D>();

        // Difficulty scaling applies only when a DontDestroyPlayerSelected exists; without one the
        // inspector values stand. HP, curseShieldHP and countCurseShieldAttackTime are set
        // outright. countActionTime, impactMoveSpeed and countImpactAndWindLaserTime are shifted
        // from their inspector values.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                // Hardest setting. With selected 0, HP 30000 puts crazy mode below 15000 and EX
                // below 3000. Any other selected value raises HP to 45000 and tightens the timers
                // further.
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 30000;
                    countActionTime -= 1;
                    impactMoveSpeed += 10;
                    countImpactAndWindLaserTime -= 0.6f;
                    curseShieldHP = 1500;
                    countCurseShieldAttackTime = 22;
                }
                else
                {
                    HP = 45000;
                    countActionTime -= 1.5f;
                    impactMoveSpeed += 15;
                    countImpactAndWindLaserTime -= 0.7f;
                    curseShieldHP = 2600;
                    countCurseShieldAttackTime = 21;
                }
            }
            else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                // difficultyStatus 2 with selected 0 changes only health and the shield, leaving
                // every timer at its inspector value.
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 20000;
                    curseShieldHP = 800;
                    countCurseShieldAttackTime = 15;
                }
                else
                {
                    HP = 28000;
                    countActionTime -= 0.3f;
                    impactMoveSpeed += 5;
                    countImpactAndWindLaserTime -= 0.2f;
                    curseShieldHP = 1400;
                    countCurseShieldAttackTime = 14.5f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus < 2)
            {
                // Any difficultyStatus below 2 lengthens the idle wait and slows the impact
                // charge.
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 13000;
                    countActionTime += 0.5f;
                    impactMoveSpeed -= 5;
                    curseShieldHP = 550;
                    countCurseShieldAttackTime = 14;
                }
                else
                {
                    HP = 18000;
                    countActionTime += 0.3f;
                    impactMoveSpeed -= 3;
                    curseShieldHP = 950;
                    countCurseShieldAttackTime = 13.5f;
                }
            }
        }
        // Must follow the difficulty block, because the crazy and EX thresholds in Update are
        // fractions of this value.
        originHP = HP;

        // Starting airborne means the first frames run the airborne branch with whatever
        // actionStatus the inspector holds. With 0, that is a super jump after
        // countJumpedAction01Time.
        jumped = true;
        isDeath = false;
        crazyMode = false;
        crazyModeEX = false;

        vsp = 0f;
        countActionDelay = 0f;

        canJumpAttackChance = false;

        countSwordActionDelay = 0f;
        countSwordShootDelay = 0f;
        // The volley counter starts full, so the first sword shot uses swordShootPoint[0].
        countSword_Time = 9;

        countSuperBallShootDelay = 0f;
        // The saved originals let skills change their working values during a run and restore them
        // afterwards. They are taken after the difficulty block, so they include its changes.
        originCountSuperBallShootTime = countSuperBallShootTime;

        countBigLaserShootDelay = 0f;
        originCountBigLaser_Time = countBigLaser_Time;

        countWindLaserNextActionDelay = 0;
        originCountWindLaser_Time = countWindLaser_Time;

        countImpactNextActionDelay = 0f;
        countImpactEffectDelay = 0f;
        countImpactAndWindLaserDelay = 0f;
        originImpactMoveSpeed = impactMoveSpeed;

        countWaterHoleNextActionDelay = 0f;
        originCountWaterHole_Time = countWaterHole_Time;

        countLightningSkillCD_Delay = 0f;
        // Armed so the first repeated strike in lightning phase 4 plays its sound.
        canEXSound = true;
        countLightningNextActionDelay = 0f;

        countCurseSkillCD_Delay = 0f;
        countCurseNextActionDelay = 0f;
        originCountCurseNextActionTime = countCurseNextActionTime;
        originCurseShieldHP = curseShieldHP;
        originCountCurseShiedAttackDEF_Time = countCurseShiedAttackDEF_Time;
        originCountCurse_Time = countCurse_Time;

        countDeathEffectDelay = 0f;

        // Integer Random.Range excludes the upper bound, so 0 to 3 is drawn and each target has
        // even odds.
        RandomFollowPlayer(Random.Range(0, 4));
    }

    // Update is called once per frame
    void Update()
    {
        // The health checks form one else-if chain, so at most one branch runs per frame. The
        // frame HP first reaches zero only latches isDeath. The death countdown runs on later
        // frames, and only when neither threshold branch matches.
        if(HP <= 0 && !isDeath)
        {
            isDeath = true;
            
        }
        else if (HP < originHP / 2 && !crazyMode)
        {
            // Crazy mode entry, run once. It switches the music and aura, adds 1500 HP back, and
            // tightens the skill timers and counts. Each count rises together with its saved
            // original, so later resets keep the new values.
            BG_MusicChange_OFF.enabled = false;
            Boss8_Effect.GetComponent<SpriteRenderer>().enabled = true;
            Boss8_Effect.GetComponent<Animator>().enabled = true;

            Instantiate(boss8_SoundEffect[4]);
            HP += 1500;
            countActionTime -= 1.7f;
            countSwordShootTime -= 0.1f;
            countBigLaserShootTime -= 0.2f;
            countBigLaser_Time += 4;
            originCountBigLaser_Time += 4;
            countWindLaserNextActionTime -= 0.8f;
            countWindLaser_Time += 1;
            originCountWindLaser_Time += 1;
            countWaterHoleNextActionTime -= 0.2f;
            countWaterHole_Time += 1;
            originCountWaterHole_Time += 1;
            crazyMode = true;
        }
        else if (HP < originHP / 10 && crazyMode && !crazyModeEX)
        {
            // EX entry, run once after crazy mode. For example, with originHP 20000 it fires below
            // 2000, adds 250 HP, halves the idle wait and the impact laser gap, cuts both special
            // cooldowns by 10 s and speeds up the impact charge.
            HP += 250;
            countActionTime /= 2;
            countLightningSkillCD_Time -= 10;
            countCurseSkillCD_Time -= 10;
            impactMoveSpeed += 10;
            originImpactMoveSpeed += 10;
            countImpactAndWindLaserTime /= 2;
            Instantiate(curseCancalEffect, transform.position, transform.rotation);
            crazyModeEX = true;
        }
        else if (isDeath)
        {
            // The body is pinned every frame while the death bursts play.
            mybody.velocity = new Vector2(0f, 0f);
            countDeathEffectDelay += Time.deltaTime;
            // Each tick spawns two bursts and shortens the next gap. With countDeathEffectTime 0.5
            // and countDE_Time 3, bursts come after 0.5, 0.465 and 0.43 s, then the next frame
            // spawns the final explosion.
            if (countDeathEffectDelay > countDeathEffectTime && countDE_Time > 0)
            {
                RandomDeathEffect(Random.Range(0, 13));
                RandomDeathEffect(Random.Range(0, 13));
                countDeathEffectDelay = 0f;
                countDeathEffectTime -= 0.035f;
                countDE_Time -= 1;
            }
            else if (countDE_Time <= 0)
            {
                // Final explosion, sound and the optional finish object, then the boss destroys
                // its own GameObject.
                Instantiate(boss8_DeathBig, transform.position, transform.rotation);
                Instantiate(boss8_SoundEffect[4]);

                if (finish != null)
                {
                    Instantiate(finish);
                }

                Destroy(gameObject);
            }
        }

        // Everything below needs isON. The health and death logic above and the Animate call at
        // the end run regardless.
        if (isON)
        {
            // The special cooldowns advance only in crazy mode, so lightning and curse cannot be
            // picked before it. Each stops growing once past its time, so idle keeps seeing it as
            // ready.
            if (crazyMode)
            {
                if (countLightningSkillCD_Delay <= countLightningSkillCD_Time)
                {
                    countLightningSkillCD_Delay += Time.deltaTime;
                }
                if (countCurseSkillCD_Delay <= countCurseSkillCD_Time)
                {
                    countCurseSkillCD_Delay += Time.deltaTime;
                }
            }

            // Airborne half of the machine. Each airborne state runs until OnTriggerEnter2D lands
            // the boss or moves it on.
            if (jumped && !isDeath)
            {
                //超級跳動作
                if (actionStatus == 0)
                {
                    // After the wait the boss rises at superJumpSpeed every frame until it crosses
                    // SuperJumpStopLine. That trigger teleports it to a drop point and sets state
                    // 1.
                    countJumpedAction01Delay += Time.deltaTime;
                    if(countJumpedAction01Delay > countJumpedAction01Time)
                    {
                        mybody.velocity = new Vector2(0f, superJumpSpeed);
                    }
                } //落下準備動作
                else if (actionStatus == 1)
                {
                    // Hover before the drop. The trigger already zeroed the velocity, and nothing
                    // here moves the boss.
                    countJumpedAction02Delay += Time.deltaTime;
                    if(countJumpedAction02Delay > countJumpedAction02Time)
                    {   
                        countJumpedAction02Delay = 0f;
                        //產生境況互相關聯，編號只與落下位置有關
                        //A
                        if (superJumpPosition == 0)
                        {
                            // Balls fill the four drop points the boss did not pick.
                            // superJumpPosition 0 skips point 0, 2 skips point 2, and so on,
                            // leaving the boss's own point clear.
                            Instantiate(superJumpBall, superJumpFallingPoint[1].position, superJumpFallingPoint[1].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[2].position, superJumpFallingPoint[2].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[3].position, superJumpFallingPoint[3].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[4].position, superJumpFallingPoint[4].rotation);
                        }//B
                        else if (superJumpPosition == 1)
                        {
                            Instantiate(superJumpBall, superJumpFallingPoint[0].position, superJumpFallingPoint[0].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[2].position, superJumpFallingPoint[2].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[3].position, superJumpFallingPoint[3].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[4].position, superJumpFallingPoint[4].rotation);
                        }//C
                        else if (superJumpPosition == 2)
                        {
                            Instantiate(superJumpBall, superJumpFallingPoint[0].position, superJumpFallingPoint[0].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[1].position, superJumpFallingPoint[1].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[3].position, superJumpFallingPoint[3].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[4].position, superJumpFallingPoint[4].rotation);
                        }//D
                        else if (superJumpPosition == 3)
                        {
                            Instantiate(superJumpBall, superJumpFallingPoint[0].position, superJumpFallingPoint[0].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[1].position, superJumpFallingPoint[1].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[2].position, superJumpFallingPoint[2].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[4].position, superJumpFallingPoint[4].rotation);
                        }//E
                        else if (superJumpPosition == 4)
                        {
                            Instantiate(superJumpBall, superJumpFallingPoint[0].position, superJumpFallingPoint[0].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[1].position, superJumpFallingPoint[1].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[2].position, superJumpFallingPoint[2].rotation);
                            Instantiate(superJumpBall, superJumpFallingPoint[3].position, superJumpFallingPoint[3].rotation);
                        }
                        // The drop begins next frame, and the ZoneSolidPlace landing for state 2
                        // ends it.
                        actionStatus = 2;
                    }
                
                }//進入落下產生能量球動作
                else if (actionStatus == 2)
                {
                    // Constant-speed drop with no gravity. Only the ZoneSolidPlace trigger for
                    // state 2 stops it.
                    mybody.velocity = new Vector2(0f, -superJumpSpeed);
                }
                else if (actionStatus == 3)
                {
                    // The launch velocity is applied once. GetGravity then bends the arc until a
                    // landing sets state 99 and re-arms canJumpAttackChance.
                    if (canJumpAttackChance)
                    {
                        //起跳給速度
                        canJumpAttackChance = false;
                        // A positive x scale faces the -x side, because idle sets scale 1 when the
                        // target is at lower x. The leap therefore heads toward the target.
                        if (transform.localScale.x > 0)
                        {
                            mybody.velocity = new Vector2(-jumpAttackMoveSpeed, jumpAttackJumpHeight);
                        }
                        else
                        {
                            mybody.velocity = new Vector2(jumpAttackMoveSpeed, jumpAttackJumpHeight);
                        }
                    }

                    GetGravity();
                }
                else if (actionStatus == 4)
                {
                    // Same as state 3 with speed and height both doubled. It is also the hop that
                    // follows an impact charge hitting a wall.
                    if (canJumpAttackChance)
                    {
                        //起跳給速度
                        canJumpAttackChance = false;
                        if (transform.localScale.x > 0)
                        {
                            mybody.velocity = new Vector2(-jumpAttackMoveSpeed * 2f, jumpAttackJumpHeight * 2f);
                        }
                        else
                        {
                            mybody.velocity = new Vector2(jumpAttackMoveSpeed * 2f, jumpAttackJumpHeight * 2f);
                        }
                    }

                    GetGravity();
                }
                else if (actionStatus == 5)
                    {
                        //放箭技能
                        if (windLaserStep == 0)
                        {
                            // Leap toward the facing side at the wind speed, play the leap sound,
                            // then move to the chase.
                            if (transform.localScale.x > 0)
                            {
                                mybody.velocity = new Vector2(-windJumpMoveSpeed, windJumpHeight);
                            }
                            else if (transform.localScale.x < 0)
                            {
                                mybody.velocity = new Vector2(windJumpMoveSpeed, windJumpHeight);
                            }
                            Instantiate(boss8_SoundEffect[2]);
                            windLaserStep = 1;
                        }
                        else if (windLaserStep == 1)
                        {
                            // Chase phase. Gravity keeps acting while the horizontal speed is
                            // rewritten each frame, and the chase ends once the boss passes the
                            // target's x position. A landing before that also counts, because the
                            // trigger fires a pattern from phase 1.
                            GetGravity();

                            if (follow1P)
                            {
                                // When following Player, the horizontal correction starts only 0.2
                                // s into this phase, so the launch from phase 0 alone carries the
                                // boss at first.
                                countWindLaserNextActionDelay += Time.deltaTime;

                                if (countWindLaserNextActionDelay > 0.2f)
                                {
                                    if (transform.localScale.x > 0)
                                    {
                                        if (transform.position.x > FindObjectOfType<Player>().transform.position.x)
                                        {
                                            mybody.velocity = new Vector2(-windJumpMoveSpeed, mybody.velocity.y);
                                        }
                                        else if (transform.position.x < FindObjectOfType<Player>().transform.position.x)
                                        {
                                            // Passing the target stops the boss dead mid-air and
                                            // resets the timer for the hover.
                                            mybody.velocity = new Vector2(0f, 0f);
                                            countWindLaserNextActionDelay = 0;
                                            windLaserStep = 2;
                                        }
                                    }
                                    else if (transform.localScale.x < 0)
                                    {
                                        if (transform.position.x < FindObjectOfType<Player>().transform.position.x)
                                        {
                                            mybody.velocity = new Vector2(windJumpMoveSpeed, mybody.velocity.y);
                                        }
                                        else if (transform.position.x > FindObjectOfType<Player>().transform.position.x)
                                        {
                                            mybody.velocity = new Vector2(0f, 0f);
                                            countWindLaserNextActionDelay = 0;
                                            windLaserStep = 2;
                                        }
                                    }
                                }
                            }
                            else if (!follow1P)
                            {
                                // When following Player2P there is no 0.2 s delay. Every test
                                // first checks that a Player2P exists, so without one the launch
                                // speed is kept.
                                if (transform.localScale.x > 0)
                                {
                                    if (FindObjectsOfType<Player2P>().Length >= 1 && transform.position.x > FindObjectOfType<Player2P>().transform.position.x)
                                    {
                                        mybody.velocity = new Vector2(-windJumpMoveSpeed, mybody.velocity.y);
                                    }
                                    else if (FindObjectsOfType<Player2P>().Length >= 1 && transform.position.x < FindObjectOfType<Player2P>().transform.position.x)
                                    {
                                        mybody.velocity = new Vector2(0f, 0f);
                                        windLaserStep = 2;
                                    }
                                }
                                else if (transform.localScale.x < 0)
                                {
                                    if (FindObjectsOfType<Player2P>().Length >= 1 && transform.position.x < FindObjectOfType<Player2P>().transform.position.x)
                                    {
                                        mybody.velocity = new Vector2(windJumpMoveSpeed, mybody.velocity.y);
                                    }
                                    else if (FindObjectsOfType<Player2P>().Length >= 1 && transform.position.x > FindObjectOfType<Player2P>().transform.position.x)
                                    {
                                        mybody.velocity = new Vector2(0f, 0f);
                                        windLaserStep = 2;
                                    }
                                }
                            }
                        }
                        else if (windLaserStep == 2)
                        {
                            // Hover for half of countWindLaserNextActionTime, for example 0.6 s
                            // when it is 1.2.
                            countWindLaserNextActionDelay += Time.deltaTime;
                            mybody.velocity = new Vector2(0f, 0f);
                            if (countWindLaserNextActionDelay > countWindLaserNextActionTime / 2)
                            {
                                countWindLaserNextActionDelay = 0;
                                windLaserStep = 3;
                            }
                        }
                        else if (windLaserStep == 3)
                        {
                            // Straight dive at 1.5 times the jump height. The ZoneSolidPlace
                            // trigger in phase 3 fires the pattern and moves to phase 4.
                            mybody.velocity = new Vector2(0f, -windJumpHeight * 1.5f);
                        }
                        else if(windLaserStep == 4)
                        {
                            countWindLaserNextActionDelay += Time.deltaTime;
                            // While landings remain, wait the full interval, turn toward the
                            // target and leap again from phase 0.
                            if (countWindLaserNextActionDelay > countWindLaserNextActionTime && countWindLaser_Time > 0)
                            {
                                mybody.velocity = new Vector2(0f, 0f);

                                if (follow1P)
                                {
                                    if (transform.position.x > FindObjectOfType<Player>().transform.position.x)
                                    {
                                        transform.localScale = new Vector3(1f, 1f, 1f);
                                    }
                                    else if (transform.position.x < FindObjectOfType<Player>().transform.position.x)
                                    {
                                        transform.localScale = new Vector3(-1f, 1f, 1f);
                                    }
                                }
                                else if (!follow1P)
                                {
                                    // With no Player2P present, the facing stays as it was.
                                    if (FindObjectsOfType<Player2P>().Length >= 1 && transform.position.x > FindObjectOfType<Player2P>().transform.position.x)
                                    {
                                        transform.localScale = new Vector3(1f, 1f, 1f);
                                    }
                                    else if (FindObjectsOfType<Player2P>().Length >= 1 && transform.position.x < FindObjectOfType<Player2P>().transform.position.x)
                                    {
                                        transform.localScale = new Vector3(-1f, 1f, 1f);
                                    }
                                }

                                countWindLaserNextActionDelay = 0f;
                                windLaserStep = 0;
                            }
                            else if(countWindLaser_Time <= 0)
                            {
                                // No landings left: restore the count and drop to grounded idle at
                                // once, without waiting for the interval.
                                mybody.velocity = new Vector2(0f, 0f);
                                countWindLaser_Time = originCountWindLaser_Time;
                                countWindLaserNextActionDelay = 0f;
                                jumped = false;
                                windLaserStep = 0;
                                actionStatus = 0;
                            }
                        }
                    }
            }
            else if (!jumped && !isDeath)
            {
                // Grounded recovery after a landing. The boss holds still for
                // countJumpedAction03Time, then goes to idle.
                if(actionStatus == 99)
                {
                    mybody.velocity = new Vector2(0f, 0f);
                    countJumpedAction03Delay += Time.deltaTime;
                    if(countJumpedAction03Delay > countJumpedAction03Time)
                    {
                        countJumpedAction03Delay = 0f;
                        actionStatus = 0;
                    }
                }
                else if (actionStatus == 0)
                {
                    // Idle: stand still, settle the target, face it and count toward the next
                    // skill.
                    mybody.velocity = new Vector2(0f, 0f);

                    // Retarget rules, first match only. A dead Player2P sends the boss to Player,
                    // a dead Player sends it to Player2P, and with no Player2P it follows Player.
                    // This ensures a Player2P exists whenever the facing code below looks one up.
                    if (FindObjectsOfType<Player2P>().Length >= 1 && !follow1P && FindObjectOfType<Player2P>().isDeath2P)
                    {
                        follow1P = true;
                    }
                    else if (FindObjectsOfType<Player2P>().Length >= 1 && follow1P && FindObjectOfType<Player>().isDeath)
                    {
                        follow1P = false;
                    }
                    else if (FindObjectsOfType<Player2P>().Length <= 0)
                    {
                        follow1P = true;
                    }

                    // Scale is 1 when the target is at lower x and -1 otherwise. The skills read
                    // this sign as their forward direction.
                    if (follow1P)
                    {
                        if (transform.position.x > FindObjectOfType<Player>().transform.position.x)
                        {
                            transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                        else
                        {
                            transform.localScale = new Vector3(-1f, 1f, 1f);
                        }
                    }
                    else if (!follow1P)
                    {
                        if (transform.position.x > FindObjectOfType<Player2P>().transform.position.x)
                        {
                            transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                        else
                        {
                            transform.localScale = new Vector3(-1f, 1f, 1f);
                        }
                    }

                    countActionDelay += Time.deltaTime;
                    // Skill pick. Outside crazy mode, the eight basic draws of RandomSkill have
                    // equal odds. In crazy mode a ready lightning wins, then a ready curse (only
                    // while lightning is still cooling), and otherwise a basic draw.
                    if (countActionDelay > countActionTime)
                    {
                        countActionDelay = 0f;

                        if (!crazyMode)
                        {
                            RandomSkill(Random.Range(0, 8));

                        }
                        else if (crazyMode)
                        {
                            if (countLightningSkillCD_Delay > countLightningSkillCD_Time)
                            {
                                RandomSkill(8);
                                
                            }
                            else if (countLightningSkillCD_Delay < countLightningSkillCD_Time && countCurseSkillCD_Delay > countCurseSkillCD_Time)
                            {
                                RandomSkill(9);
                            }
                            else
                            {
                                RandomSkill(Random.Range(0, 8));
                            }
                        }
                        
                    }
                }
                else if (actionStatus == 1)
                {
                    // Sword volley. A shot comes every countSwordShootTime until either the volley
                    // is spent or countSwordActionTime runs out.
                    if (swordStep == 0)
                    {
                        countSwordActionDelay += Time.deltaTime;
                        countSwordShootDelay += Time.deltaTime;

                        if (countSwordShootDelay > countSwordShootTime && countSword_Time > 0)
                        {
                            switch (countSword_Time)
                            {
                                case 0:
                                    break;
                                case 9:
                                    Instantiate(swordBullet, swordShootPoint[0].position, swordShootPoint[0].rotation);
                                    break;
                                case 8:
                                    Instantiate(swordBullet, swordShootPoint[1].position, swordShootPoint[1].rotation);
                                    break;
                                case 7:
                                    Instantiate(swordBullet, swordShootPoint[2].position, swordShootPoint[2].rotation);
                                    break;
                                case 6:
                                    Instantiate(swordBullet, swordShootPoint[3].position, swordShootPoint[3].rotation);
                                    break;
                                case 5:
                                    Instantiate(swordBullet, swordShootPoint[4].position, swordShootPoint[4].rotation);
                                    break;
                                case 4:
                                    Instantiate(swordBullet, swordShootPoint[5].position, swordShootPoint[5].rotation);
                                    break;
                                case 3:
                                    Instantiate(swordBullet, swordShootPoint[6].position, swordShootPoint[6].rotation);
                                    break;
                                case 2:
                                    Instantiate(swordBullet, swordShootPoint[7].position, swordShootPoint[7].rotation);
                                    break;
                                case 1:
                                    Instantiate(swordBullet, swordShootPoint[8].position, swordShootPoint[8].rotation);
                                    break;
                            }

                            // Each shot restarts the shot timer and uses one count.
                            countSwordShootDelay = 0f;
                            countSword_Time -= 1;
                        }

                        // When the action time ends, the cooldown starts at -1, so it lasts
                        // countSwordActionTime plus one second. The counter is refilled here, so
                        // any shots not yet fired are dropped.
                        if (countSwordActionDelay > countSwordActionTime)
                        {
                            countSwordActionDelay = -1f;
                            swordStep = 1;
                            countSword_Time = 9;
                        }
                    }
                    else if (swordStep == 1)
                    {
                        countSwordActionDelay += Time.deltaTime;
                        if(countSwordActionDelay > countSwordActionTime)
                        {
                            countSwordActionDelay = 0f;
                            swordStep = 0;
                            actionStatus = 0;
                        }
                    }
                }
                else if (actionStatus == 2)
                {
                    if (superBallStep == 0)
                    {
                        // Phase 0 lasts one frame and places the charge-up effect.
                        Instantiate(superBallReadyEffect, superBallReadyEffectPoint.position, superBallReadyEffectPoint.rotation);
                        superBallStep = 1;
                    }
                    else if(superBallStep == 1)
                    {
                        countSuperBallShootDelay += Time.deltaTime;
                        if(countSuperBallShootDelay > countSuperBallShootTime)
                        {
                            // After the charge, the shared timer is cut to 0.7 s for the pause
                            // before firing.
                            countSuperBallShootDelay = 0f;
                            countSuperBallShootTime = 0.7f;
                            superBallStep = 2;
                        }
                    }
                    else if (superBallStep == 2)
                    {
                        countSuperBallShootDelay += Time.deltaTime;
                        if (countSuperBallShootDelay > countSuperBallShootTime)
                        {
                            countSuperBallShootDelay = 0f;

                            // The wait after firing is set here, before phase 3 reads it: 2.2 s
                            // after one ball, 1.75 s after the crazy-mode pair.
                            if (!crazyMode)
                            {
                                countSuperBallShootTime = 2.2f;
                                Instantiate(superBall, superBallShootPoint[0].position, superBallShootPoint[0].rotation);
                            }
                            else
                            {
                                countSuperBallShootTime = 1.75f;
                                Instantiate(superBall, superBallShootPoint[1].position, superBallShootPoint[1].rotation);
                                Instantiate(superBall, superBallShootPoint[2].position, superBallShootPoint[2].rotation);
                            }

                            superBallStep = 3;
                        }
                    }
                    else if (superBallStep == 3)
                    {
                        countSuperBallShootDelay += Time.deltaTime;
                        if (countSuperBallShootDelay > countSuperBallShootTime)
                        {
                            countSuperBallShootDelay = 0f;
                            // Restoring the inspector length is needed because phases 1 and 2
                            // overwrite it. Without this, the next charge would last 2.2 or 1.75
                            // s.
                            countSuperBallShootTime = originCountSuperBallShootTime;
                            superBallStep = 0;
                            actionStatus = 0;
                        }
                    }
                }
                else if (actionStatus == 3)
                {
                    // The timer runs through every phase of this state, and each phase tests it
                    // against its own limit.
                    countBigLaserShootDelay += Time.deltaTime;
                    if (bigLaserStep == 0)
                    {
                        // Creep forward at 0.8 while the floating stones are cleared, calling
                        // LetsDestroy on one S8_FlyStone_Place per frame.
                        if (transform.localScale.x > 0)
                        {
                            mybody.velocity = new Vector2(-0.8f, 0f);
                        }
                        else
                        {
                            mybody.velocity = new Vector2(0.8f, 0f);
                        }

                        if(FindObjectsOfType<S8_FlyStone_Place>().Length >= 1)
                        {
                            FindObjectOfType<S8_FlyStone_Place>().LetsDestroy();
                        }

                        // Rise only after 1.1 s and once no S8_FlyStone_Place is found.
                        if (countBigLaserShootDelay > 1.1f && FindObjectsOfType<S8_FlyStone_Place>().Length <= 0)
                        {
                            Instantiate(boss8_SoundEffect[3]);
                            mybody.velocity = new Vector2(0f, 0f);
                            // Moves the boss 100 units up in local space for the barrage. Phase 3
                            // undoes the same offset.
                            transform.Translate(0f, 100, 0f);
                            // Platform prefabs 0 and 2 go at points 1 and 2, and prefabs 1 and 3
                            // at points 0 and 3.
                            Instantiate(stayPlaceForBigLaserSkill[0], stayPlaceCreatePointForBigLaserSkill[1].position, stayPlaceCreatePointForBigLaserSkill[1].rotation);
                            Instantiate(stayPlaceForBigLaserSkill[0], stayPlaceCreatePointForBigLaserSkill[2].position, stayPlaceCreatePointForBigLaserSkill[2].rotation);
                            Instantiate(stayPlaceForBigLaserSkill[1], stayPlaceCreatePointForBigLaserSkill[0].position, stayPlaceCreatePointForBigLaserSkill[0].rotation);
                            Instantiate(stayPlaceForBigLaserSkill[1], stayPlaceCreatePointForBigLaserSkill[3].position, stayPlaceCreatePointForBigLaserSkill[3].rotation);
                            Instantiate(stayPlaceForBigLaserSkill[2], stayPlaceCreatePointForBigLaserSkill[1].position, stayPlaceCreatePointForBigLaserSkill[1].rotation);
                            Instantiate(stayPlaceForBigLaserSkill[2], stayPlaceCreatePointForBigLaserSkill[2].position, stayPlaceCreatePointForBigLaserSkill[2].rotation);
                            Instantiate(stayPlaceForBigLaserSkill[3], stayPlaceCreatePointForBigLaserSkill[0].position, stayPlaceCreatePointForBigLaserSkill[0].rotation);
                            Instantiate(stayPlaceForBigLaserSkill[3], stayPlaceCreatePointForBigLaserSkill[3].position, stayPlaceCreatePointForBigLaserSkill[3].rotation);

                            countBigLaserShootDelay = 0f;
                            bigLaserStep = 1;
                        }
                    }
                    else if (bigLaserStep == 1)
                    {
                        // A 1.5 s pause between rising and the first shot.
                        if(countBigLaserShootDelay > 1.5f)
                        {
                            countBigLaserShootDelay = 0;
                            bigLaserStep = 2;
                        }
                    }
                    else if(bigLaserStep == 2)
                    {
                        if(countBigLaserShootDelay > countBigLaserShootTime && countBigLaser_Time > 0)
                        {
                           // Shot type by remaining count: 3 and 7 fire the column laser, other
                           // even counts a random left laser, other odd counts a random right
                           // laser. Starting from 8, the order is L, column, L, R, L, column, L,
                           // R.
                           if (countBigLaser_Time == 3 || countBigLaser_Time == 7)
                           {
                                bigLaserColoumTurnON.LetsFollowReadyToShoot();
                            }
                           else if (countBigLaser_Time % 2 == 0)
                           {
                                RandomBigLaserListL(Random.Range(0, 8));
                           }
                           else if (countBigLaser_Time % 2 != 0)
                           {
                                RandomBigLaserListR(Random.Range(0, 8));
                           }

                            countBigLaserShootDelay = 0f;
                            countBigLaser_Time -= 1;
                        }
                        else if(countBigLaser_Time <= 0)
                        {
                            // The timer is not reset here, so the 5.8 s wait in phase 3 counts
                            // from the last shot.
                            countBigLaser_Time = originCountBigLaser_Time;
                            bigLaserStep = 3;
                        }
                    }
                    else if (bigLaserStep == 3)
                    {
                        if(countBigLaserShootDelay > 5.8f)
                        {
                            // Undoes the 100-unit rise from phase 0.
                            transform.Translate(0f, -100, 0f);
                            countBigLaserShootDelay = 0f;
                            bigLaserStep = 4;
                        }
                    }
                    else if (bigLaserStep == 4)
                    {
                        // Descent clean-up mirrors phase 0, then the normal platforms are rebuilt
                        // before returning to idle.
                        if (transform.localScale.x > 0)
                        {
                            mybody.velocity = new Vector2(-0.8f, 0f);
                        }
                        else
                        {
                            mybody.velocity = new Vector2(0.8f, 0f);
                        }

                        if (FindObjectsOfType<S8_FlyStone_Place>().Length >= 1)
                        {
                            FindObjectOfType<S8_FlyStone_Place>().LetsDestroy();
                        }

                        if (countBigLaserShootDelay > 1.1f && FindObjectsOfType<S8_FlyStone_Place>().Length <= 0)
                        {
                            countBigLaserShootDelay = 0f;
                            mybody.velocity = new Vector2(0f, 0f);
                            CreateStayPlaceForNormalStatus();
                            bigLaserStep = 0;
                            actionStatus = 0;
                        }
                    }
                }
                else if (actionStatus == 4)
                {
                    if (impactStep == 0)
                    {
                        // Windup before the charge. Grounded state 4 is reached only from a
                        // crazy-mode drop landing or the end of the lightning skill, never from
                        // RandomSkill.
                        countImpactNextActionDelay += Time.deltaTime;
                        if (countImpactNextActionDelay > countImpactNextActionTime)
                        {
                            countImpactNextActionDelay = 0f;
                            impactStep = 1;
                        }
                    }
                    else if (impactStep == 1)
                    {
                        // Charge: speed rises by 5 per second, a wind laser fires every
                        // countImpactAndWindLaserTime and a trail every 0.06 s. The charge stops
                        // only at an ImpactStopWall trigger.
                        countImpactAndWindLaserDelay += Time.deltaTime;
                        countImpactEffectDelay += Time.deltaTime;
                        impactMoveSpeed += 5 * Time.deltaTime;

                        if (countImpactAndWindLaserDelay > countImpactAndWindLaserTime)
                        {
                            countImpactAndWindLaserDelay = 0f;
                            // The laser uses windLaserCreatePointR[0] while charging toward -x and
                            // windLaserCreatePointL[0] while charging toward +x.
                            if (transform.localScale.x > 0)
                            {
                                Instantiate(windLaser, windLaserCreatePointR[0].position, windLaserCreatePointR[0].rotation);
                            }
                            else if (transform.localScale.x < 0)
                            {
                                Instantiate(windLaser, windLaserCreatePointL[0].position, windLaserCreatePointL[0].rotation);
                            }
                        }
                        if (countImpactEffectDelay > 0.06f)
                        {
                            countImpactEffectDelay = 0f;
                            // The scale of both prefab objects is set to the boss's before
                            // cloning, so the trail faces the charge direction.
                            ImpactEffectAfterSuperJump[0].transform.localScale = transform.localScale;
                            ImpactEffectAfterSuperJump[1].transform.localScale = transform.localScale;
                            Instantiate(ImpactEffectAfterSuperJump[Random.Range(0, 2)], transform.position, transform.rotation);
                        }

                        if (transform.localScale.x > 0)
                        {
                            mybody.velocity = new Vector2(-impactMoveSpeed, 0f);
                        }
                        else if (transform.localScale.x < 0)
                        {
                            mybody.velocity = new Vector2(impactMoveSpeed, 0f);
                        }
                    }
                }
                else if (actionStatus == 5)
                {
                    // One timer serves every water hole phase and is reset at each phase change.
                    countWaterHoleNextActionDelay += Time.deltaTime;
                    if (waterHoleStep == 0)
                    {
                        if (transform.localScale.x > 0)
                        {
                            mybody.velocity = new Vector2(-0.8f, 0f);
                        }
                        else
                        {
                            mybody.velocity = new Vector2(0.8f, 0f);
                        }

                        if (FindObjectsOfType<S8_FlyStone_Place>().Length >= 1)
                        {
                            FindObjectOfType<S8_FlyStone_Place>().LetsDestroy();
                        }
                        
                        // Leftover stay zones are destroyed one per frame alongside the stones.
                        if(FindObjectsOfType<Boss8_StayZone>().Length >= 1)
                        {
                            Destroy(FindObjectOfType<Boss8_StayZone>().gameObject);
                        }

                        // Rise only after 1.1 s and once neither stones nor stay zones are found.
                        if (countWaterHoleNextActionDelay > 1.1f && FindObjectsOfType<S8_FlyStone_Place>().Length <= 0 && FindObjectsOfType<Boss8_StayZone>().Length <= 0)
                        {
                            Instantiate(boss8_SoundEffect[0]);
                            mybody.velocity = new Vector2(0f, 0f);
                            transform.Translate(0f, 100, 0f);
                            // Platform prefabs 0 and 3 go at points 1 and 2, and prefabs 1 and 2
                            // at points 0 and 3.
                            Instantiate(waterHoleStayPlace[0], waterHoleStayPlaceCreatePoint[1].position, waterHoleStayPlaceCreatePoint[1].rotation);
                            Instantiate(waterHoleStayPlace[0], waterHoleStayPlaceCreatePoint[2].position, waterHoleStayPlaceCreatePoint[2].rotation);
                            Instantiate(waterHoleStayPlace[1], waterHoleStayPlaceCreatePoint[0].position, waterHoleStayPlaceCreatePoint[0].rotation);
                            Instantiate(waterHoleStayPlace[1], waterHoleStayPlaceCreatePoint[3].position, waterHoleStayPlaceCreatePoint[3].rotation);
                            Instantiate(waterHoleStayPlace[2], waterHoleStayPlaceCreatePoint[0].position, waterHoleStayPlaceCreatePoint[0].rotation);
                            Instantiate(waterHoleStayPlace[2], waterHoleStayPlaceCreatePoint[3].position, waterHoleStayPlaceCreatePoint[3].rotation);
                            Instantiate(waterHoleStayPlace[3], waterHoleStayPlaceCreatePoint[1].position, waterHoleStayPlaceCreatePoint[1].rotation);
                            Instantiate(waterHoleStayPlace[3], waterHoleStayPlaceCreatePoint[2].position, waterHoleStayPlaceCreatePoint[2].rotation);

                            countWaterHoleNextActionDelay = 0f;
                            waterHoleStep = 1;
                        }
                    }
                    else if (waterHoleStep == 1)
                    {
                        if(countWaterHoleNextActionDelay > 1.5f)
                        {
                            // Zones are drawn at random from six points, with repeats allowed:
                            // three draws outside crazy mode, two in it.
                            if (!crazyMode)
                            {
                                RandomStayZoneForWaterHoleSkill(Random.Range(0, 6));
                            }

                            RandomStayZoneForWaterHoleSkill(Random.Range(0, 6));
                            RandomStayZoneForWaterHoleSkill(Random.Range(0, 6));

                            countWaterHoleNextActionDelay = 0f;
                            waterHoleStep = 2;
                        }
                    }
                    else if (waterHoleStep == 2)
                    {
                        // A random hole out of four appears every countWaterHoleNextActionTime
                        // until the count runs out.
                        if (countWaterHoleNextActionDelay > countWaterHoleNextActionTime && countWaterHole_Time > 0)
                        {
                            RandomWaterHoleCreatePoint(Random.Range(0, 4));
                            
                            countWaterHoleNextActionDelay = 0f;
                            countWaterHole_Time -= 1;
                        }
                        else if (countWaterHole_Time <= 0)
                        {
                            // The count is restored for the next run, and the timer keeps running
                            // from the last hole.
                            countWaterHole_Time = originCountWaterHole_Time;
                            waterHoleStep = 3;
                        }
                    }
                    else if (waterHoleStep == 3)
                    {
                        // Descend only after 9 s and once no Boss8_WaterHole remains in the scene.
                        if(countWaterHoleNextActionDelay > 9f && FindObjectsOfType<Boss8_WaterHole>().Length <= 0)
                        {
                            transform.Translate(0f, -100, 0f);
                            countWaterHoleNextActionDelay = 0f;
                            waterHoleStep = 4;
                        }
                    }
                    else if (waterHoleStep == 4)
                    {
                        if (transform.localScale.x > 0)
                        {
                            mybody.velocity = new Vector2(-0.8f, 0f);
                        }
                        else
                        {
                            mybody.velocity = new Vector2(0.8f, 0f);
                        }

                        if (FindObjectsOfType<S8_FlyStone_Place>().Length >= 1)
                        {
                            FindObjectOfType<S8_FlyStone_Place>().LetsDestroy();
                        }

                        // After the stones are cleared and the normal platforms rebuilt, the skill
                        // waits in phase 5.
                        if (countWaterHoleNextActionDelay > 1.1f && FindObjectsOfType<S8_FlyStone_Place>().Length <= 0)
                        {
                            countWaterHoleNextActionDelay = 0f;
                            mybody.velocity = new Vector2(0f, 0f);
                            CreateStayPlaceForNormalStatus();
                            waterHoleStep = 5;
                        }
                    }
                    else if(waterHoleStep == 5)
                    {
                        // Stay zones are removed one per frame once two or fewer
                        // Boss8_Skill8_Bullet objects remain. The skill ends once no zone is left.
                        if (FindObjectsOfType<Boss8_Skill8_Bullet>().Length <= 2 && FindObjectsOfType<Boss8_StayZone>().Length >= 1)
                        {
                            Destroy(FindObjectOfType<Boss8_StayZone>().gameObject);
                        }
                        if (FindObjectsOfType<Boss8_StayZone>().Length <= 0)
                        {
                            countWaterHoleNextActionDelay = 0f;
                            waterHoleStep = 0;
                            actionStatus = 0;
                        }
                    }
                }
                else if (actionStatus == 6)
                {
                    // Lightning timer, reset at each phase change.
                    countLightningNextActionDelay += Time.deltaTime;
                    if (lightningStep == 0)
                    {
                        // Stones are cleared but not waited for. The set-up fires after 2 s either
                        // way.
                        if (FindObjectsOfType<S8_FlyStone_Place>().Length >= 1)
                        {
                            FindObjectOfType<S8_FlyStone_Place>().LetsDestroy();
                        }
                        if (countLightningNextActionDelay > 2f)
                        {
                            Instantiate(boss8_SoundEffect[1]);
                            // Horizontal shake, then a platform layout mirrored by facing.
                            cameraShake.ShakeCameraXFunction(0.3f, 2f);
                            if (transform.localScale.x > 0)
                            {
                                Instantiate(stayPlaceForLightningSkill[0], stayPlaceCreatePointForLightningSkill[0].position, stayPlaceCreatePointForLightningSkill[0].rotation);
                                Instantiate(stayPlaceForLightningSkill[1], stayPlaceCreatePointForLightningSkill[3].position, stayPlaceCreatePointForLightningSkill[3].rotation);
                                Instantiate(stayPlaceForLightningSkill[2], stayPlaceCreatePointForLightningSkill[3].position, stayPlaceCreatePointForLightningSkill[3].rotation);
                                Instantiate(stayPlaceForLightningSkill[3], stayPlaceCreatePointForLightningSkill[1].position, stayPlaceCreatePointForLightningSkill[1].rotation);
                                Instantiate(stayPlaceForLightningSkill[3], stayPlaceCreatePointForLightningSkill[2].position, stayPlaceCreatePointForLightningSkill[2].rotation);
                                Instantiate(stayPlaceForLightningSkill[2], stayPlaceCreatePointForLightningSkill[0].position, stayPlaceCreatePointForLightningSkill[0].rotation);
                            }
                            else if (transform.localScale.x < 0)
                            {
                                Instantiate(stayPlaceForLightningSkill[0], stayPlaceCreatePointForLightningSkill[3].position, stayPlaceCreatePointForLightningSkill[3].rotation);
                                Instantiate(stayPlaceForLightningSkill[1], stayPlaceCreatePointForLightningSkill[0].position, stayPlaceCreatePointForLightningSkill[0].rotation);
                                Instantiate(stayPlaceForLightningSkill[2], stayPlaceCreatePointForLightningSkill[0].position, stayPlaceCreatePointForLightningSkill[0].rotation);
                                Instantiate(stayPlaceForLightningSkill[3], stayPlaceCreatePointForLightningSkill[2].position, stayPlaceCreatePointForLightningSkill[2].rotation);
                                Instantiate(stayPlaceForLightningSkill[3], stayPlaceCreatePointForLightningSkill[1].position, stayPlaceCreatePointForLightningSkill[1].rotation);
                                Instantiate(stayPlaceForLightningSkill[2], stayPlaceCreatePointForLightningSkill[3].position, stayPlaceCreatePointForLightningSkill[3].rotation);
                            }

                            // The tag is changed for the length of the skill and set back to
                            // EnemyAttack in phase 5.
                            tag = "Untagged";
                            countLightningNextActionDelay = 0f;
                            lightningStep = 1;
                        }
                    }
                    else if (lightningStep == 1)
                    {
                        // Phases 1 to 3 strike after 3, 3 and 4.2 s. The main lightning and the
                        // worms appear on the side picked by facing.
                        if (countLightningNextActionDelay > 3f)
                        {
                            Instantiate(thunder, thunderCreatePoint.position, thunderCreatePoint.rotation);
                            if (transform.localScale.x > 0)
                            {
                                Instantiate(LightningMain, LightningMainCreatePoint[0].position, LightningMainCreatePoint[0].rotation);
                                Instantiate(bigWorm, bigWormCreatePoint[1].position, bigWormCreatePoint[1].rotation);
                            }
                            else if (transform.localScale.x < 0)
                            {
                                Instantiate(LightningMain, LightningMainCreatePoint[1].position, LightningMainCreatePoint[1].rotation);
                                Instantiate(bigWorm, bigWormCreatePoint[0].position, bigWormCreatePoint[0].rotation);
                            }

                            countLightningNextActionDelay = 0f;
                            lightningStep = 2;
                        }
                    }
                    else if (lightningStep == 2)
                    {
                        if(countLightningNextActionDelay > 3f)
                        {
                            Instantiate(thunder, thunderCreatePoint.position, thunderCreatePoint.rotation);
                            Instantiate(electricShock, thunderCreatePoint.position, thunderCreatePoint.rotation);

                            countLightningNextActionDelay = 0f;
                            lightningStep = 3;
                        }
                    }
                    else if (lightningStep == 3)
                    {
                        if (countLightningNextActionDelay > 4.2f)
                        {
                            Instantiate(thunder, thunderCreatePoint.position, thunderCreatePoint.rotation);
                            Instantiate(electricShock, thunderCreatePoint.position, thunderCreatePoint.rotation);
                            if (transform.localScale.x > 0)
                            {
                                Instantiate(bigWorm, bigWormCreatePoint[1].position, bigWormCreatePoint[1].rotation);
                            }
                            else if (transform.localScale.x < 0)
                            {
                                Instantiate(bigWorm, bigWormCreatePoint[0].position, bigWormCreatePoint[0].rotation);
                            }

                            countLightningNextActionDelay = 0f;
                            lightningStep = 4;
                        }
                    }
                    else if (lightningStep == 4)
                    {
                        // Phase 4 is paced by a Boss8_EXSkill_Lightning. Once its
                        // countNextActionDelay passes 15, the boss repeats thunder and shock every
                        // countLightningNextActionTime. Otherwise, once its actionStatus reaches
                        // 2, the boss clears stones and moves on. The first test wins, and without
                        // such an object the phase holds.
                        if (FindObjectsOfType<Boss8_EXSkill_Lightning>().Length >= 1 && (FindObjectOfType<Boss8_EXSkill_Lightning>().countNextActionDelay > 15f))
                        {   
                            if(countLightningNextActionDelay > countLightningNextActionTime)
                            {
                                countLightningNextActionDelay = 0f;
                                Instantiate(thunder, thunderCreatePoint.position, thunderCreatePoint.rotation);
                                Instantiate(electricShock, thunderCreatePoint.position, thunderCreatePoint.rotation);
                                // The EX sound plays on the first repeat only.
                                if (canEXSound)
                                {
                                    canEXSound = false;
                                    Instantiate(boss8_SoundEffect[5]);
                                }
                            }
                        }
                        else if(FindObjectsOfType<Boss8_EXSkill_Lightning>().Length >= 1 && (FindObjectOfType<Boss8_EXSkill_Lightning>().actionStatus >= 2))
                        {
                            if (FindObjectsOfType<S8_FlyStone_Place>().Length >= 1)
                            {
                                FindObjectOfType<S8_FlyStone_Place>().LetsDestroy();
                            }
                            // Wait until no stones are found, then re-arm the sound, rebuild the
                            // normal platforms and start the 2.55 s recovery.
                            if (FindObjectsOfType<S8_FlyStone_Place>().Length <= 0)
                            {
                                canEXSound = true;
                                CreateStayPlaceForNormalStatus();
                                countLightningNextActionDelay = 0f;
                                lightningStep = 5;
                            }
                        }
                    }
                    else if(lightningStep == 5)
                    {
                        if(countLightningNextActionDelay > 2.55f)
                        {
                            tag = "EnemyAttack";
                            countLightningNextActionDelay = 0f;
                            // The lightning cooldown restarts from zero, and the boss goes
                            // straight into the grounded impact charge.
                            countLightningSkillCD_Delay = 0f;
                            lightningStep = 0;
                            actionStatus = 4;
                        }
                    }
                }
                else if (actionStatus == 7)
                {
                    // The curse timer runs in phases 0 to 4 and stops in phase 5, which ends on a
                    // trigger instead.
                    if(curseStep != 5)
                    {
                        countCurseNextActionDelay += Time.deltaTime;
                    }
                    if(curseStep == 0)
                    {
                        // Shield up: the boss gains curseShieldHP as health and the shake lasts
                        // the whole shield window. The aura swaps to the EX version, and stay
                        // zones go at points 0, 1, 4 and 5.
                        HP += curseShieldHP;
                        cameraShake.ShakeCameraFunction(0.8f, countCurseShieldAttackTime);
                        Instantiate(boss8_SoundEffect[6]);
                        Boss8_Effect.GetComponent<SpriteRenderer>().enabled = false;
                        Boss8_Effect.GetComponent<Animator>().enabled = false;
                        Boss8_EffectEX.GetComponent<SpriteRenderer>().enabled = true;
                        Boss8_EffectEX.GetComponent<Animator>().enabled = true;
                        Instantiate(boss8_StayZone, waterHoleStayZoneCreatePoint[0].position, waterHoleStayZoneCreatePoint[0].rotation);
                        Instantiate(boss8_StayZone, waterHoleStayZoneCreatePoint[1].position, waterHoleStayZoneCreatePoint[1].rotation);
                        // Difficulty 3 adds zones at points 2 and 3.
                        if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
                        {
                            Instantiate(boss8_StayZone, waterHoleStayZoneCreatePoint[2].position, waterHoleStayZoneCreatePoint[2].rotation);
                            Instantiate(boss8_StayZone, waterHoleStayZoneCreatePoint[3].position, waterHoleStayZoneCreatePoint[3].rotation);
                        }
                        Instantiate(boss8_StayZone, waterHoleStayZoneCreatePoint[4].position, waterHoleStayZoneCreatePoint[4].rotation);
                        Instantiate(boss8_StayZone, waterHoleStayZoneCreatePoint[5].position, waterHoleStayZoneCreatePoint[5].rotation);

                        curseStep = 1;
                    }
                    else if(curseStep == 1)
                    {
                        // Slow upward drift while the shield holds.
                        mybody.velocity = new Vector2(0f, 0.1f);
                        // The checks are ordered: a broken shield beats the time limit, and the
                        // time limit beats the next column laser.
                        if(curseShieldHP <= 0)
                        {
                            
                            curseShieldHP = originCurseShieldHP;
                            countCurseShiedAttackDEF_Time = originCountCurseShiedAttackDEF_Time;
                            // A broken shield skips the chops and lasers. The curse cooldown is
                            // set to -15, so the next curse waits countCurseSkillCD_Time plus 15
                            // s, and phase 5 flies the boss up.
                            countCurseSkillCD_Delay = -15f;
                            countCurseNextActionDelay = 0;
                            Instantiate(curseCancalEffect, transform.position, transform.rotation);
                            curseStep = 5;
                        }
                        else if(countCurseNextActionDelay > countCurseShieldAttackTime)
                        {
                            // The shield held out: restore its values and start the chop waves.
                            curseShieldHP = originCurseShieldHP;
                            countCurseShiedAttackDEF_Time = originCountCurseShiedAttackDEF_Time;
                            countCurseNextActionDelay = 0;
                            curseStep = 2;
                        }
                        else if(countCurseNextActionDelay > countCurseShiedAttackDEF_Time)
                        {
                            // Column laser at the DEF time and then every 6 s. With DEF 5 and
                            // countCurseShieldAttackTime 15 it fires at 5 and 11 s, then the time
                            // limit ends the phase.
                            countCurseShiedAttackDEF_Time += 6;
                            bigLaserColoumTurnON.LetsFollowReadyToShoot();
                        }
                    }
                    else if(curseStep == 2)
                    {
                        mybody.velocity = new Vector2(0f, 0.12f);
                        // Each wave places one chop in each of the four columns at a random row.
                        // The gap shrinks by 0.03 per wave, for example 1.0, 0.97, 0.94.
                        if(countCurseNextActionDelay > countCurseNextActionTime && countCurse_Time > 0)
                        {
                            RandomCurseChopLeftColoum(Random.Range(0, 11));
                            RandomCurseChopMediumLeftColoum(Random.Range(0, 11));
                            RandomCurseChopMediumRightColoum(Random.Range(0, 11));
                            RandomCurseChopRightColoum(Random.Range(0, 11));

                            countCurseNextActionDelay = 0f;
                            countCurseNextActionTime -= 0.03f;
                            countCurse_Time -= 1;
                        }
                        else if(countCurse_Time <= 0)
                        {
                            // The count and gap are restored before the destroy lasers.
                            countCurse_Time = originCountCurse_Time;
                            countCurseNextActionTime = originCountCurseNextActionTime;
                            curseStep = 3;
                        }
                    }
                    else if(curseStep == 3)
                    {
                        if(countCurseNextActionDelay > 1f)
                        {
                            // One second after the last wave, a shake and sound start and one
                            // destroy laser appears per point.
                            cameraShake.ShakeCameraFunction(0.6f, 6f);
                            Instantiate(boss8_SoundEffect[3]);
                            for(int a = 0; a < destroyLaserCreatePoint.Length; a++)
                            {
                                Instantiate(destroyLaser, destroyLaserCreatePoint[a].position, destroyLaserCreatePoint[a].rotation);
                            }
                            
                            countCurseNextActionDelay = 0f;
                            curseStep = 4;
                        }
                    }
                    else if(curseStep == 4)
                    {
                        mybody.velocity = new Vector2(0f, 0f);
                        // PowerUp objects are destroyed one per frame during the 6 s wait.
                        if(FindObjectsOfType<PowerUp>().Length >= 1)
                        {
                            Destroy(FindObjectOfType<PowerUp>().gameObject);
                        }

                        if (countCurseNextActionDelay > 6f)
                        {
                            countCurseNextActionDelay = 0f;
                            // Halving the lightning progress pushes the next lightning back.
                            // Setting the curse cooldown to -5 delays the next curse by 5 s beyond
                            // its time.
                            countLightningSkillCD_Delay /= 2;
                            countCurseSkillCD_Delay = -5f;
                            curseStep = 5;
                        }
                    }
                    else if(curseStep == 5)
                    {
                        // Rise at 8 until SuperJumpStopLine. The trigger then restarts a super
                        // jump drop from a random point.
                        mybody.velocity = new Vector2(0f, 8f);
                    }
                }
            }
        }

        // Runs every frame, including while dead or while isON is false.
        Animate();
    }

    /// <summary>
    /// Adds a growing downward step to the vertical velocity. vsp drops by gravity times deltaTime
    /// each frame and is clamped at -4, but the clamp is tested before subtracting. With gravity 15
    /// and 0.02 s frames, vsp goes -0.3, -0.6 … -3.9, -4.2, then stays at -4. Fall speed keeps
    /// rising by up to 4 per frame until a landing resets vsp.
    /// </summary>
    private void GetGravity()
    {
        if (vsp <= -4f)
        {
            vsp = -4f;
        }
        else
        {
            vsp -= gravity * Time.deltaTime;
        }
        mybody.velocity = new Vector2(mybody.velocity.x, mybody.velocity.y + vsp);
    }

    /// <summary>
    /// Teleports the boss to the drop point with the given index and records it for the ball
    /// pattern in airborne state 1. Values outside 0 to 4 leave both position and superJumpPosition
    /// unchanged.
    /// </summary>
    private void RandomSuperJumpFallingPoint(int randomNumber)
     {
       switch (randomNumber)
        {
            case 0:
                transform.position = superJumpFallingPoint[0].position;
                superJumpPosition = 0;
                break;
            case 1:
                transform.position = superJumpFallingPoint[1].position;
                superJumpPosition = 1;
                break;
            case 2:
                transform.position = superJumpFallingPoint[2].position;
                superJumpPosition = 2;
                break;
            case 3:
                transform.position = superJumpFallingPoint[3].position;
                superJumpPosition = 3;
                break;
            case 4:
                transform.position = superJumpFallingPoint[4].position;
                superJumpPosition = 4;
                break;
        }
     }

    /// <summary>
    /// Spawns one boss8_Death at burst point randomNumber for draws 0 to 11, or at the boss itself
    /// for 12. Other values spawn nothing.
    /// </summary>
    private void RandomDeathEffect(int randomNumber)
    {
        switch(randomNumber)
        {
            case 0:
                Instantiate(boss8_Death, deathEffectPoint[0].position, deathEffectPoint[0].rotation);
                break;
            case 1:
                Instantiate(boss8_Death, deathEffectPoint[1].position, deathEffectPoint[1].rotation);
                break;
            case 2:
                Instantiate(boss8_Death, deathEffectPoint[2].position, deathEffectPoint[2].rotation);
                break;
            case 3:
                Instantiate(boss8_Death, deathEffectPoint[3].position, deathEffectPoint[3].rotation);
                break;
            case 4:
                Instantiate(boss8_Death, deathEffectPoint[4].position, deathEffectPoint[4].rotation);
                break;
            case 5:
                Instantiate(boss8_Death, deathEffectPoint[5].position, deathEffectPoint[5].rotation);
                break;
            case 6:
                Instantiate(boss8_Death, deathEffectPoint[6].position, deathEffectPoint[6].rotation);
                break;
            case 7:
                Instantiate(boss8_Death, deathEffectPoint[7].position, deathEffectPoint[7].rotation);
                break;
            case 8:
                Instantiate(boss8_Death, deathEffectPoint[8].position, deathEffectPoint[8].rotation);
                break;
            case 9:
                Instantiate(boss8_Death, deathEffectPoint[9].position, deathEffectPoint[9].rotation);
                break;
            case 10:
                Instantiate(boss8_Death, deathEffectPoint[10].position, deathEffectPoint[10].rotation);
                break;
            case 11:
                Instantiate(boss8_Death, deathEffectPoint[11].position, deathEffectPoint[11].rotation);
                break;
            case 12:
                Instantiate(boss8_Death, transform.position, transform.rotation);
                break;
        }
    }

    /// <summary>
    /// Maps a draw to a state. Draws 0, 1, 2 and 6 set jumped and start jump attack, double jump
    /// attack, super jump and wind laser. Draws 3, 4, 5 and 7 stay grounded for sword, super ball,
    /// big laser and water hole. Draws 8 and 9 are lightning and curse. Grounded cases leave jumped
    /// unchanged, which is false from idle.
    /// </summary>
    private void RandomSkill(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                actionStatus = 3;
                jumped = true;
                break;
            case 1:
                actionStatus = 4;
                jumped = true;
                break;
            case 2:
                actionStatus = 0;
                jumped = true;
                break;
            case 3:
                actionStatus = 1;
                break;
            case 4:
                actionStatus = 2;
                break;
            case 5:
                actionStatus = 3;
                break;
            case 6:
                actionStatus = 5;
                jumped = true;
                break;
            case 7:
                actionStatus = 5;
                break;
            case 8:
                actionStatus = 6;
                break;
            case 9:
                actionStatus = 7;
                break;
        }
    }

    /// <summary>
    /// Spawns one big laser at point randomNumber, from 0 to 7.
    /// </summary>
    private void RandomBigLaserListL(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                Instantiate(bigLaserList, bisLaserListShootPoint[0].position, bisLaserListShootPoint[0].rotation);
                break;
            case 1:
                Instantiate(bigLaserList, bisLaserListShootPoint[1].position, bisLaserListShootPoint[1].rotation);
                break;
            case 2:
                Instantiate(bigLaserList, bisLaserListShootPoint[2].position, bisLaserListShootPoint[2].rotation);
                break;
            case 3:
                Instantiate(bigLaserList, bisLaserListShootPoint[3].position, bisLaserListShootPoint[3].rotation);
                break;
            case 4:
                Instantiate(bigLaserList, bisLaserListShootPoint[4].position, bisLaserListShootPoint[4].rotation);
                break;
            case 5:
                Instantiate(bigLaserList, bisLaserListShootPoint[5].position, bisLaserListShootPoint[5].rotation);
                break;
            case 6:
                Instantiate(bigLaserList, bisLaserListShootPoint[6].position, bisLaserListShootPoint[6].rotation);
                break;
            case 7:
                Instantiate(bigLaserList, bisLaserListShootPoint[7].position, bisLaserListShootPoint[7].rotation);
                break;
        }
    }

    /// <summary>
    /// Right-side counterpart, mapping draws 0 to 7 onto points 8 to 15.
    /// </summary>
    private void RandomBigLaserListR(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                Instantiate(bigLaserList, bisLaserListShootPoint[8].position, bisLaserListShootPoint[9].rotation);
                break;
            case 1:
                Instantiate(bigLaserList, bisLaserListShootPoint[9].position, bisLaserListShootPoint[8].rotation);
                break;
            case 2:
                Instantiate(bigLaserList, bisLaserListShootPoint[10].position, bisLaserListShootPoint[10].rotation);
                break;
            case 3:
                Instantiate(bigLaserList, bisLaserListShootPoint[11].position, bisLaserListShootPoint[11].rotation);
                break;
            case 4:
                Instantiate(bigLaserList, bisLaserListShootPoint[12].position, bisLaserListShootPoint[12].rotation);
                break;
            case 5:
                Instantiate(bigLaserList, bisLaserListShootPoint[13].position, bisLaserListShootPoint[13].rotation);
                break;
            case 6:
                Instantiate(bigLaserList, bisLaserListShootPoint[14].position, bisLaserListShootPoint[14].rotation);
                break;
            case 7:
                Instantiate(bigLaserList, bisLaserListShootPoint[15].position, bisLaserListShootPoint[15].rotation);
                break;
        }
    }

    /// <summary>
    /// Fires one of five wind laser patterns, mirrored on the L and R lists, with extra lasers in
    /// crazy mode. Per side, pattern 0 has 4 lasers (6 in crazy mode), 1 has 6 (8), 2 has 5 (6), 3
    /// has 5 (6) and 4 has 4 (6).
    /// </summary>
    private void RandomWindLaser(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                Instantiate(windLaser, windLaserCreatePointL[0].position, windLaserCreatePointL[0].rotation);
                Instantiate(windLaser, windLaserCreatePointL[1].position, windLaserCreatePointL[1].rotation);
                Instantiate(windLaser, windLaserCreatePointL[2].position, windLaserCreatePointL[2].rotation);
                Instantiate(windLaser, windLaserCreatePointL[3].position, windLaserCreatePointL[3].rotation);

                Instantiate(windLaser, windLaserCreatePointR[0].position, windLaserCreatePointR[0].rotation);
                Instantiate(windLaser, windLaserCreatePointR[1].position, windLaserCreatePointR[1].rotation);
                Instantiate(windLaser, windLaserCreatePointR[2].position, windLaserCreatePointR[2].rotation);
                Instantiate(windLaser, windLaserCreatePointR[3].position, windLaserCreatePointR[3].rotation);

                if (crazyMode)
                {
                    Instantiate(windLaser, windLaserCreatePointL[4].position, windLaserCreatePointL[5].rotation);
                    Instantiate(windLaser, windLaserCreatePointL[5].position, windLaserCreatePointL[4].rotation);

                    Instantiate(windLaser, windLaserCreatePointR[4].position, windLaserCreatePointR[5].rotation);
                    Instantiate(windLaser, windLaserCreatePointR[5].position, windLaserCreatePointR[4].rotation);
                }
                break;
            case 1:
                Instantiate(windLaser, windLaserCreatePointL[2].position, windLaserCreatePointL[2].rotation);
                Instantiate(windLaser, windLaserCreatePointL[3].position, windLaserCreatePointL[3].rotation);
                Instantiate(windLaser, windLaserCreatePointL[6].position, windLaserCreatePointL[6].rotation);
                Instantiate(windLaser, windLaserCreatePointL[7].position, windLaserCreatePointL[7].rotation);
                Instantiate(windLaser, windLaserCreatePointL[10].position, windLaserCreatePointL[10].rotation);
                Instantiate(windLaser, windLaserCreatePointL[11].position, windLaserCreatePointL[11].rotation);

                Instantiate(windLaser, windLaserCreatePointR[2].position, windLaserCreatePointR[2].rotation);
                Instantiate(windLaser, windLaserCreatePointR[3].position, windLaserCreatePointR[3].rotation);
                Instantiate(windLaser, windLaserCreatePointR[6].position, windLaserCreatePointR[6].rotation);
                Instantiate(windLaser, windLaserCreatePointR[7].position, windLaserCreatePointR[7].rotation);
                Instantiate(windLaser, windLaserCreatePointR[10].position, windLaserCreatePointR[10].rotation);
                Instantiate(windLaser, windLaserCreatePointR[11].position, windLaserCreatePointR[11].rotation);
                if (crazyMode)
                {
                    Instantiate(windLaser, windLaserCreatePointL[4].position, windLaserCreatePointL[4].rotation);
                    Instantiate(windLaser, windLaserCreatePointL[8].position, windLaserCreatePointL[8].rotation);

                    Instantiate(windLaser, windLaserCreatePointR[4].position, windLaserCreatePointR[4].rotation);
                    Instantiate(windLaser, windLaserCreatePointR[8].position, windLaserCreatePointR[8].rotation);
                }
                break;
            case 2:
                Instantiate(windLaser, windLaserCreatePointL[1].position, windLaserCreatePointL[1].rotation);
                Instantiate(windLaser, windLaserCreatePointL[3].position, windLaserCreatePointL[3].rotation);
                Instantiate(windLaser, windLaserCreatePointL[5].position, windLaserCreatePointL[5].rotation);
                Instantiate(windLaser, windLaserCreatePointL[7].position, windLaserCreatePointL[7].rotation);
                Instantiate(windLaser, windLaserCreatePointL[9].position, windLaserCreatePointL[9].rotation);

                Instantiate(windLaser, windLaserCreatePointR[1].position, windLaserCreatePointR[1].rotation);
                Instantiate(windLaser, windLaserCreatePointR[3].position, windLaserCreatePointR[3].rotation);
                Instantiate(windLaser, windLaserCreatePointR[5].position, windLaserCreatePointR[5].rotation);
                Instantiate(windLaser, windLaserCreatePointR[7].position, windLaserCreatePointR[7].rotation);
                Instantiate(windLaser, windLaserCreatePointR[9].position, windLaserCreatePointR[9].rotation);
                if (crazyMode)
                {
                    Instantiate(windLaser, windLaserCreatePointL[11].position, windLaserCreatePointL[11].rotation);
                    Instantiate(windLaser, windLaserCreatePointR[11].position, windLaserCreatePointR[11].rotation);
                }
                break;
            case 3:
                Instantiate(windLaser, windLaserCreatePointL[0].position, windLaserCreatePointL[0].rotation);
                Instantiate(windLaser, windLaserCreatePointL[2].position, windLaserCreatePointL[2].rotation);
                Instantiate(windLaser, windLaserCreatePointL[4].position, windLaserCreatePointL[4].rotation);
                Instantiate(windLaser, windLaserCreatePointL[6].position, windLaserCreatePointL[6].rotation);
                Instantiate(windLaser, windLaserCreatePointL[8].position, windLaserCreatePointL[8].rotation);

                Instantiate(windLaser, windLaserCreatePointR[0].position, windLaserCreatePointR[0].rotation);
                Instantiate(windLaser, windLaserCreatePointR[2].position, windLaserCreatePointR[2].rotation);
                Instantiate(windLaser, windLaserCreatePointR[4].position, windLaserCreatePointR[4].rotation);
                Instantiate(windLaser, windLaserCreatePointR[6].position, windLaserCreatePointR[6].rotation);
                Instantiate(windLaser, windLaserCreatePointR[8].position, windLaserCreatePointR[8].rotation);
                if (crazyMode)
                {
                    Instantiate(windLaser, windLaserCreatePointL[10].position, windLaserCreatePointL[10].rotation);
                    Instantiate(windLaser, windLaserCreatePointR[10].position, windLaserCreatePointR[10].rotation);
                }
                break;
            case 4:
                Instantiate(windLaser, windLaserCreatePointL[6].position, windLaserCreatePointL[6].rotation);
                Instantiate(windLaser, windLaserCreatePointL[7].position, windLaserCreatePointL[7].rotation);
                Instantiate(windLaser, windLaserCreatePointL[9].position, windLaserCreatePointL[9].rotation);
                Instantiate(windLaser, windLaserCreatePointL[8].position, windLaserCreatePointL[8].rotation);

                Instantiate(windLaser, windLaserCreatePointR[6].position, windLaserCreatePointR[6].rotation);
                Instantiate(windLaser, windLaserCreatePointR[7].position, windLaserCreatePointR[7].rotation);
                Instantiate(windLaser, windLaserCreatePointR[9].position, windLaserCreatePointR[9].rotation);
                Instantiate(windLaser, windLaserCreatePointR[8].position, windLaserCreatePointR[8].rotation);
                if (crazyMode)
                {
                    Instantiate(windLaser, windLaserCreatePointL[4].position, windLaserCreatePointL[4].rotation);
                    Instantiate(windLaser, windLaserCreatePointL[5].position, windLaserCreatePointL[5].rotation);

                    Instantiate(windLaser, windLaserCreatePointR[4].position, windLaserCreatePointR[4].rotation);
                    Instantiate(windLaser, windLaserCreatePointR[5].position, windLaserCreatePointR[5].rotation);
                }
                break;
        }
    }

    /// <summary>
    /// Spawns hole prefab i at point i for draws 0 to 3.
    /// </summary>
    private void RandomWaterHoleCreatePoint(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                Instantiate(waterHole[0], waterHoleCreatePoint[0].position, waterHoleCreatePoint[0].rotation);
                break;
            case 1:
                Instantiate(waterHole[1], waterHoleCreatePoint[1].position, waterHoleCreatePoint[1].rotation);
                break;
            case 2:
                Instantiate(waterHole[2], waterHoleCreatePoint[2].position, waterHoleCreatePoint[2].rotation);
                break;
            case 3:
                Instantiate(waterHole[3], waterHoleCreatePoint[3].position, waterHoleCreatePoint[3].rotation);
                break;
        }
    }

    /// <summary>
    /// Places one stay zone at the drawn point out of six. Repeated draws stack zones on the same
    /// point.
    /// </summary>
    private void RandomStayZoneForWaterHoleSkill(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                Instantiate(boss8_StayZone, waterHoleStayZoneCreatePoint[0].position, waterHoleStayZoneCreatePoint[0].rotation);
                break;
            case 1:
                Instantiate(boss8_StayZone, waterHoleStayZoneCreatePoint[1].position, waterHoleStayZoneCreatePoint[1].rotation);
                break;
            case 2:
                Instantiate(boss8_StayZone, waterHoleStayZoneCreatePoint[2].position, waterHoleStayZoneCreatePoint[2].rotation);
                break;
            case 3:
                Instantiate(boss8_StayZone, waterHoleStayZoneCreatePoint[3].position, waterHoleStayZoneCreatePoint[3].rotation);
                break;
            case 4:
                Instantiate(boss8_StayZone, waterHoleStayZoneCreatePoint[4].position, waterHoleStayZoneCreatePoint[4].rotation);
                break;
            case 5:
                Instantiate(boss8_StayZone, waterHoleStayZoneCreatePoint[5].position, waterHoleStayZoneCreatePoint[5].rotation);
                break;
        }
    }

    /// <summary>
    /// Left column: draws 0 to 10 select curse points 0 to 10.
    /// </summary>
    private void RandomCurseChopLeftColoum(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                Instantiate(curseChop, curseCreatePoint[0].position, curseCreatePoint[0].rotation);
                break;
            case 1:
                Instantiate(curseChop, curseCreatePoint[1].position, curseCreatePoint[1].rotation);
                break;
            case 2:
                Instantiate(curseChop, curseCreatePoint[2].position, curseCreatePoint[2].rotation);
                break;
            case 3:
                Instantiate(curseChop, curseCreatePoint[3].position, curseCreatePoint[3].rotation);
                break;
            case 4:
                Instantiate(curseChop, curseCreatePoint[4].position, curseCreatePoint[4].rotation);
                break;
            case 5:
                Instantiate(curseChop, curseCreatePoint[5].position, curseCreatePoint[5].rotation);
                break;
            case 6:
                Instantiate(curseChop, curseCreatePoint[6].position, curseCreatePoint[6].rotation);
                break;
            case 7:
                Instantiate(curseChop, curseCreatePoint[7].position, curseCreatePoint[7].rotation);
                break;
            case 8:
                Instantiate(curseChop, curseCreatePoint[8].position, curseCreatePoint[8].rotation);
                break;
            case 9:
                Instantiate(curseChop, curseCreatePoint[9].position, curseCreatePoint[9].rotation);
                break;
            case 10:
                Instantiate(curseChop, curseCreatePoint[10].position, curseCreatePoint[10].rotation);
                break;
        }
    }

    /// <summary>
    /// Second column: draws 0 to 10 select curse points 11 to 21.
    /// </summary>
    private void RandomCurseChopMediumLeftColoum(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                Instantiate(curseChop, curseCreatePoint[11].position, curseCreatePoint[11].rotation);
                break;
            case 1:
                Instantiate(curseChop, curseCreatePoint[12].position, curseCreatePoint[12].rotation);
                break;
            case 2:
                Instantiate(curseChop, curseCreatePoint[13].position, curseCreatePoint[13].rotation);
                break;
            case 3:
                Instantiate(curseChop, curseCreatePoint[14].position, curseCreatePoint[14].rotation);
                break;
            case 4:
                Instantiate(curseChop, curseCreatePoint[15].position, curseCreatePoint[15].rotation);
                break;
            case 5:
                Instantiate(curseChop, curseCreatePoint[16].position, curseCreatePoint[16].rotation);
                break;
            case 6:
                Instantiate(curseChop, curseCreatePoint[17].position, curseCreatePoint[17].rotation);
                break;
            case 7:
                Instantiate(curseChop, curseCreatePoint[18].position, curseCreatePoint[18].rotation);
                break;
            case 8:
                Instantiate(curseChop, curseCreatePoint[19].position, curseCreatePoint[19].rotation);
                break;
            case 9:
                Instantiate(curseChop, curseCreatePoint[20].position, curseCreatePoint[20].rotation);
                break;
            case 10:
                Instantiate(curseChop, curseCreatePoint[21].position, curseCreatePoint[21].rotation);
                break;
        }
    }

    /// <summary>
    /// Third column: draws 0 to 10 select curse points 22 to 32.
    /// </summary>
    private void RandomCurseChopMediumRightColoum(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                Instantiate(curseChop, curseCreatePoint[22].position, curseCreatePoint[22].rotation);
                break;
            case 1:
                Instantiate(curseChop, curseCreatePoint[23].position, curseCreatePoint[23].rotation);
                break;
            case 2:
                Instantiate(curseChop, curseCreatePoint[24].position, curseCreatePoint[24].rotation);
                break;
            case 3:
                Instantiate(curseChop, curseCreatePoint[25].position, curseCreatePoint[25].rotation);
                break;
            case 4:
                Instantiate(curseChop, curseCreatePoint[26].position, curseCreatePoint[26].rotation);
                break;
            case 5:
                Instantiate(curseChop, curseCreatePoint[27].position, curseCreatePoint[27].rotation);
                break;
            case 6:
                Instantiate(curseChop, curseCreatePoint[28].position, curseCreatePoint[28].rotation);
                break;
            case 7:
                Instantiate(curseChop, curseCreatePoint[29].position, curseCreatePoint[29].rotation);
                break;
            case 8:
                Instantiate(curseChop, curseCreatePoint[30].position, curseCreatePoint[30].rotation);
                break;
            case 9:
                Instantiate(curseChop, curseCreatePoint[31].position, curseCreatePoint[31].rotation);
                break;
            case 10:
                Instantiate(curseChop, curseCreatePoint[32].position, curseCreatePoint[32].rotation);
                break;
        }
    }

    /// <summary>
    /// Right column: draws 0 to 10 select curse points 33 to 43, so curseCreatePoint needs 44
    /// entries.
    /// </summary>
    private void RandomCurseChopRightColoum(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                Instantiate(curseChop, curseCreatePoint[33].position, curseCreatePoint[33].rotation);
                break;
            case 1:
                Instantiate(curseChop, curseCreatePoint[34].position, curseCreatePoint[34].rotation);
                break;
            case 2:
                Instantiate(curseChop, curseCreatePoint[35].position, curseCreatePoint[35].rotation);
                break;
            case 3:
                Instantiate(curseChop, curseCreatePoint[36].position, curseCreatePoint[36].rotation);
                break;
            case 4:
                Instantiate(curseChop, curseCreatePoint[37].position, curseCreatePoint[37].rotation);
                break;
            case 5:
                Instantiate(curseChop, curseCreatePoint[38].position, curseCreatePoint[38].rotation);
                break;
            case 6:
                Instantiate(curseChop, curseCreatePoint[39].position, curseCreatePoint[39].rotation);
                break;
            case 7:
                Instantiate(curseChop, curseCreatePoint[40].position, curseCreatePoint[40].rotation);
                break;
            case 8:
                Instantiate(curseChop, curseCreatePoint[41].position, curseCreatePoint[41].rotation);
                break;
            case 9:
                Instantiate(curseChop, curseCreatePoint[42].position, curseCreatePoint[42].rotation);
                break;
            case 10:
                Instantiate(curseChop, curseCreatePoint[43].position, curseCreatePoint[43].rotation);
                break;
        }
    }

    /// <summary>
    /// Draws below 2 follow Player, and draws of 2 and above follow Player2P.
    /// </summary>
    private void RandomFollowPlayer(int randomNumber)
    {
        if(randomNumber < 2)
        {
            follow1P = true;
        }
        else
        {
            follow1P = false;
        }
    }

    /// <summary>
    /// Rebuilds the normal platform layout: prefab 0 at points 0 and 3, prefab 1 at points 1 and 2.
    /// Called at the end of the big laser, water hole and lightning skills.
    /// </summary>
    public void CreateStayPlaceForNormalStatus()
    {
        Instantiate(stayPlaceForNormal[0], stayPlaceCreatePointForNormal[0].position, stayPlaceCreatePointForNormal[0].rotation);
        Instantiate(stayPlaceForNormal[0], stayPlaceCreatePointForNormal[3].position, stayPlaceCreatePointForNormal[3].rotation);
        Instantiate(stayPlaceForNormal[1], stayPlaceCreatePointForNormal[1].position, stayPlaceCreatePointForNormal[1].rotation);
        Instantiate(stayPlaceForNormal[1], stayPlaceCreatePointForNormal[2].position, stayPlaceCreatePointForNormal[2].rotation);
    }

    /// <summary>
    /// Copies every state value into each cached animator by parameter name. The controllers must
    /// define these names with matching types.
    /// </summary>
    private void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetInteger("ActionStatus", actionStatus);
            animators[a].SetBool("Jumped", jumped);
            animators[a].SetBool("isDeath", isDeath);
            animators[a].SetInteger("SwordStep", swordStep);
            animators[a].SetInteger("SuperBallStep", superBallStep);
            animators[a].SetInteger("BigLaserStep", bigLaserStep);
            animators[a].SetInteger("WindLaserStep", windLaserStep);
            animators[a].SetInteger("ImpactStep", impactStep);
            animators[a].SetInteger("WaterHoleStep", waterHoleStep);
            animators[a].SetInteger("LightningStep", lightningStep);
            animators[a].SetInteger("CurseStep", curseStep);
        }
    }

    /// <summary>
    /// Turns contacts into state changes. The three ZoneSolidPlace tests are split by actionStatus
    /// (not 2 or 5, exactly 2, exactly 5), so one landing matches at most one of them.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Ordinary landing from any airborne state other than the drop and the wind laser. The
        // boss stops, resets vsp, shakes the camera, goes to grounded recovery 99 and arms the
        // next jump attack launch.
        if(ifTouch.tag == "Solid" && ifTouch.name == "ZoneSolidPlace" && jumped && actionStatus != 2 && actionStatus != 5)
        {
            Instantiate(jumpAttackSoundEffect);
            mybody.velocity = new Vector2(0f, 0f);
            vsp = 0f;
            cameraShake.ShakeCameraFunction(0.4f, 1.2f);
            jumped = false;
            actionStatus = 99;
            canJumpAttackChance = true;
        }
        // && binds tighter than ||, so this matches either a rising super jump (jumped, state 0)
        // or the end of a curse (grounded, curseStep 5).
        if(ifTouch.name == "SuperJumpStopLine" && jumped && actionStatus == 0 || ifTouch.name == "SuperJumpStopLine" && !jumped && curseStep == 5)
        {
            actionStatus = 0;
            jumped = true;
            curseStep = 0;
            // The animators receive airborne state 0 here, before the switch to state 1 later in
            // this same call.
            Animate();
            
            // Leaving a curse in crazy mode restores the normal crazy aura.
            if (crazyMode)
            {
                Boss8_Effect.GetComponent<SpriteRenderer>().enabled = true;
                Boss8_Effect.GetComponent<Animator>().enabled = true;
                Boss8_EffectEX.GetComponent<SpriteRenderer>().enabled = false;
                Boss8_EffectEX.GetComponent<Animator>().enabled = false;
            }

            countJumpedAction01Delay = 0f;
            mybody.velocity = new Vector2(0f, 0f);
            // Teleports to a random drop point. Random.Range(0, 5) covers all five.
            RandomSuperJumpFallingPoint(Random.Range(0, 5));
            superJumpDownEffect.transform.localScale = transform.localScale;
            Instantiate(superJumpDownEffect, transform.position, transform.rotation);
            // The hover comes next, and Update spawns the balls and starts the drop from there.
            actionStatus = 1;
        }
        // Drop landing: all three jump timers reset. In crazy mode the boss goes straight into the
        // impact charge instead of recovery.
        if(ifTouch.tag == "Solid" && ifTouch.name == "ZoneSolidPlace" && jumped && actionStatus == 2)
        {
            countJumpedAction01Delay = 0f;
            countJumpedAction02Delay = 0f;
            countJumpedAction03Delay = 0f;
            Instantiate(superJumpAttackSoundEffect);
            mybody.velocity = new Vector2(0f, 0f);
            vsp = 0f;
            cameraShake.ShakeCameraFunction(2.2f, 2.5f);
            jumped = false;
            if (!crazyMode)
            {
                actionStatus = 99;
            }
            else
            {
                actionStatus = 4;
            }
            canJumpAttackChance = true;
        }
        if(ifTouch.tag == "Solid" && ifTouch.name == "ZoneSolidPlace" && jumped && actionStatus == 5 )
        {
            // Only landings in the chase or dive phase count. Each one fires a random pattern out
            // of five, uses one landing and starts the wait in phase 4.
            if (windLaserStep == 1 || windLaserStep == 3)
            {
                RandomWindLaser(Random.Range(0, 5));
                countJumpedAction01Delay = 0f;
                countJumpedAction02Delay = 0f;
                countJumpedAction03Delay = 0f;
                Instantiate(superJumpAttackSoundEffect);
                mybody.velocity = new Vector2(0f, 0f);
                vsp = 0f;
                cameraShake.ShakeCameraFunction(1.2f, 1.75f);
                windLaserStep = 4;
                countWindLaser_Time -= 1;
            }
        }
        // Charge hits the left wall: the boss turns to face +x, restores the charge speed and hops
        // with the doubled jump attack in airborne state 4.
        if(ifTouch.name == "ImpactStopWallL" && !jumped && actionStatus == 4 && impactStep == 1)
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
            impactMoveSpeed = originImpactMoveSpeed;
            impactStep = 0;
            jumped = true;
            actionStatus = 4;
        }
        else if (ifTouch.name == "ImpactStopWallR" && !jumped && actionStatus == 4 && impactStep == 1)
        {
            // Right wall: the boss turns to face -x before the same hop.
            transform.localScale = new Vector3(1f, 1f, 1f);
            impactMoveSpeed = originImpactMoveSpeed;
            impactStep = 0;
            jumped = true;
            actionStatus = 4;
        }
    }
}
