/*
 * Turret enemy that wakes when a player enters a sensor, aims from one of three shoot points, and
 * fires EnemyBullet on a timer. The shoot point depends on which sensor zones hold the player.
 * Start sets HP and fire timing from DontDestroyPlayerSelected and picks which player the facing
 * follows; Update handles death, retargeting, facing, the two sensor phases, animation and
 * shooting. Update fills the sensor flags before ChangeToOpen or ChangeShootPoint reads them,
 * ChangeShootPoint writes finalShootPoint and rotChange for Shoot, and the P0–P2 flags feed
 * Animate. Damage is taken in OnTriggerEnter2D only once the object is tagged "Enemy".
 */
using UnityEngine;
using UnityEngine.UI;
using XInputDotNetPure; // Required in C#

public class E_GunMachine : MonoBehaviour
{
    /// <summary>
    /// Defaults to 0. Start sets it only for difficultyStatus 0 to 3; otherwise the first Update
    /// already takes the death branch.
    /// </summary>
    private int HP;
    public GameObject EnemyDie;
    public GameObject EnemyBullet;
    public GameObject groupDeath;

    public Transform ShootPoint0;
    public Transform ShootPoint1;
    public Transform ShootPoint2;
    /// <summary>
    /// Set only by ChangeShootPoint. Shoot spawns bullets here, so it stays null until the turret
    /// has woken and a shoot point has been chosen.
    /// </summary>
    private Transform finalShootPoint;


    public CircleCollider2D PlayerSensorRage;
    public BoxCollider2D P0_SensorRage;
    public BoxCollider2D P1_SensorRage;
    public BoxCollider2D P2_SensorRage;

    public CircleCollider2D P1_CircleSensor;

    /// <summary>
    /// Sensor flags for 1P, filled by Update from OverlapPoint tests against the player's position.
    /// They are assigned only while that player exists, so a missing player leaves the last value
    /// in place.
    /// </summary>
    private bool sensorDone;
    private bool P0Done;
    private bool P1Done;
    private bool P2Done;

    private bool sensorDone2P;
    private bool P0Done2P;
    private bool P1Done2P;
    private bool P2Done2P;

    private bool P1_CircleDone;
    private bool P1_CircleDone2P;



    private int scale;
    public bool seeYouNow;//是否是從指定回的true
    private bool P0;
    private bool P1;
    private bool P2;

    Rigidbody2D myBody;

    Animator[] animators;

    /// <summary>
    /// countshootDelay is the running fire timer, and its start value acts as a head start;
    /// countshootTime is the threshold it must exceed.
    /// </summary>
    float countshootDelay;
    float countshootTime;

    /// <summary>
    /// Holds z angles for shoot points 0, 1 and 2. ChangeShootPoint indexes all three and negates
    /// them when the target is to the right.
    /// </summary>
    public float[] anglesRotChange;


    Quaternion rotChange;

    public bool follow1P;//false是2P
    /// <summary>
    /// Records which player woke the turret and selects the shoot-point logic, while follow1P
    /// separately drives facing. If both players enter the sensor in one frame, 2P wins because
    /// ChangeToOpen checks it last.
    /// </summary>
    bool is1P;
    void Start()
    {

        if (FindObjectsOfType(type: typeof(DontDestroyPlayerSelected)).Length >= 1)
        {
            // Each branch sets HP and fire timing by difficulty and by whether selected is 0. For
            // example, status 1 with selected 0 gives HP 20 and a timer starting at 1.0 that must
            // pass 2.8, so the first shot comes after about 1.8 s of firing time.
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 30;
                    countshootDelay = 2;
                    countshootTime = 2;
                }
                else
                {
                    HP = 40;
                    countshootDelay = 1.5f;
                    countshootTime = 1.5f;
                }

            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 20;
                    countshootDelay = 1.0f;
                    countshootTime = 2.8f;
                }
                else
                {
                    HP = 27;
                    countshootDelay = 1.3f;
                    countshootTime = 2.2f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 10;
                    countshootDelay = 0;
                    countshootTime = 3.3f;
                }
                else
                {
                    HP = 15;
                    countshootDelay = 1.0f;
                    countshootTime = 2.8f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                // Status 3 ignores selected.
                HP = 42;
                countshootDelay = 1.2f;
                countshootTime = 1.2f;
            }
        }
        // The group starts tagged "EnemyWaiting"; this object's own tag becomes "Enemy" in
        // ChangeToOpen.
        groupDeath.tag = "EnemyWaiting";
        seeYouNow = false;//是否是從指定回的true
        myBody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();
        if (FindObjectsOfType(type: typeof(Player2P)).Length >= 1)
        {
            // Random.Range(0, 4) yields 0 to 3. Values 0 and 1 follow 1P and values 2 and 3 follow
            // 2P, an even split.
            RandomFollowPlayer(randomNumber: Random.Range(0, 4));
        }
        else
        {
            follow1P = false;
        }

    }

    void Update()
    {
        // On death it spawns EnemyDie, gives 1000 to each player still alive, and destroys
        // groupDeath; this object is not destroyed here directly.
        if (HP <= 0)
        {

            Instantiate(original: EnemyDie, position: transform.position, rotation: transform.rotation);

            if (FindObjectsOfType(type: typeof(Player)).Length >= 1 && FindObjectOfType<Player>().life > 0)//1P在的情況下
                FindObjectOfType<Player>().score += 1000;

            if (FindObjectsOfType(type: typeof(Player2P)).Length >= 1 && FindObjectOfType<Player2P>().life > 0)//2P在的情況下
                FindObjectOfType<Player2P>().score += 1000;

            Destroy(obj: groupDeath.gameObject);


        }

        // Retargets to the other player when the followed one dies. With no Player2P the turret
        // follows 1P, overriding the false set in Start.
        if (FindObjectsOfType(type: typeof(Player2P)).Length >= 1)
        {
            if (!follow1P && FindObjectOfType<Player2P>().isDeath2P)
            {
                follow1P = true;
            }
            else if (follow1P && FindObjectOfType<Player>().isDeath)
            {
                follow1P = false;
            }
        }
        else
        {
            follow1P = true;
        }


        if (FindObjectsOfType(type: typeof(Player2P)).Length >= 1 && !follow1P)
        {
            // The x gap is scaled by 10000, truncated and clamped to -1, 0 or 1. For example, a
            // target at 3.0 and a turret at 2.5 give 5000, clamped to 1, so groupDeath's x scale
            // becomes -1. A gap under 0.0001 truncates to 0 and yields an x scale of 0.
            scale = Mathf.Clamp(value: (int)(FindObjectOfType<Player2P>().transform.position.x * 10000f - transform.position.x * 10000f), min: -1, max: 1);
        }
        else
        {
            scale = Mathf.Clamp(value: (int)(FindObjectOfType<Player>().transform.position.x * 10000f - transform.position.x * 10000f), min: -1, max: 1);
        }
        groupDeath.transform.localScale = new Vector3(x: -((float)scale * 1f), y: 1f, z: 1f);


        // Before waking, only the wide PlayerSensorRage is tested. After waking, the three zone
        // colliders and the circle sensor are tested for both players.
        if (!seeYouNow)
        {
            if (FindObjectsOfType(type: typeof(Player)).Length >= 1)
            {
                sensorDone = PlayerSensorRage.OverlapPoint(point: FindObjectOfType<Player>().transform.position);
            }

            if (FindObjectsOfType(type: typeof(Player2P)).Length >= 1)
            {
                sensorDone2P = PlayerSensorRage.OverlapPoint(point: FindObjectOfType<Player2P>().transform.position);
            }

            // Sets seeYouNow, so the Invoke below can start in the same frame, before
            // ChangeShootPoint has run.
            ChangeToOpen();
        }

        else
        {
            if (FindObjectsOfType(type: typeof(Player)).Length >= 1)
            {
                P0Done = P0_SensorRage.OverlapPoint(point: FindObjectOfType<Player>().transform.position);
                P1Done = P1_SensorRage.OverlapPoint(point: FindObjectOfType<Player>().transform.position);
                P2Done = P2_SensorRage.OverlapPoint(point: FindObjectOfType<Player>().transform.position);

                P1_CircleDone = P1_CircleSensor.OverlapPoint(point: FindObjectOfType<Player>().transform.position);
            }
            if (FindObjectsOfType(type: typeof(Player2P)).Length >= 1)
            {
                P0Done2P = P0_SensorRage.OverlapPoint(point: FindObjectOfType<Player2P>().transform.position);
                P1Done2P = P1_SensorRage.OverlapPoint(point: FindObjectOfType<Player2P>().transform.position);
                P2Done2P = P2_SensorRage.OverlapPoint(point: FindObjectOfType<Player2P>().transform.position);

                P1_CircleDone2P = P1_CircleSensor.OverlapPoint(point: FindObjectOfType<Player2P>().transform.position);
            }

            ChangeShootPoint();
        }

        Animate();

        if (seeYouNow)
        {
            // Called every frame while awake, so each frame queues another Shoot 0.1 s later.
            // Shoot therefore runs about once per frame, and its timer advances by the deltaTime
            // of the frame it runs in.
            Invoke(methodName: "Shoot", time: 0.1f);
        }
    }

    /// <summary>
    /// Wakes the turret when a sensor flag is set. It marks seeYouNow, records the triggering
    /// player in is1P, and retags the object to "Enemy", which enables damage.
    /// </summary>
    private void ChangeToOpen()
    {
        if (sensorDone)
        {
            is1P = true;
            seeYouNow = true;
            tag = "Enemy";
        }
        if (sensorDone2P)
        {
            is1P = false;
            seeYouNow = true;
            tag = "Enemy";
        }

    }
    /// <summary>
    /// Chooses the shoot point and bullet rotation for the player in is1P. Zones are checked in
    /// priority order: P0, then P1 or the circle sensor, then P2; if none holds the player, point 2
    /// is the fallback. When the turret's x equals the player's, neither side branch runs and the
    /// previous choice stays.
    /// </summary>
    private void ChangeShootPoint()
    {
        if (is1P)
        {
            if (transform.position.x > FindObjectOfType<Player>().transform.position.x)
            {
                if (P0Done)
                {
                    P0 = true;
                    P1 = false;
                    P2 = false;
                    finalShootPoint = ShootPoint0;

                    // A target on the left uses the positive angle; the mirrored branch below
                    // negates it.
                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: anglesRotChange[0]);
                }
                else if (P1Done || P1_CircleDone)
                {
                    P0 = false;
                    P1 = true;
                    P2 = false;
                    finalShootPoint = ShootPoint1;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: anglesRotChange[1]);
                }
                else if (P2Done)
                {
                    P0 = false;
                    P1 = false;
                    P2 = true;
                    finalShootPoint = ShootPoint2;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: anglesRotChange[2]);
                }
                else
                {
                    P0 = false;
                    P1 = false;
                    P2 = true;
                    finalShootPoint = ShootPoint2;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: anglesRotChange[2]);
                }

            }

            if (transform.position.x < FindObjectOfType<Player>().transform.position.x)
            {
                if (P0Done)
                {
                    P0 = true;
                    P1 = false;
                    P2 = false;
                    finalShootPoint = ShootPoint0;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: -anglesRotChange[0]);
                }
                else if (P1Done || P1_CircleDone)
                {
                    P0 = false;
                    P1 = true;
                    P2 = false;
                    finalShootPoint = ShootPoint1;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: -anglesRotChange[1]);
                }
                else if (P2Done)
                {
                    P0 = false;
                    P1 = false;
                    P2 = true;
                    finalShootPoint = ShootPoint2;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: -anglesRotChange[2]);
                }
                else
                {
                    P0 = false;
                    P1 = false;
                    P2 = true;
                    finalShootPoint = ShootPoint2;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: -anglesRotChange[2]);
                }
            }
        }


        else if (!is1P && FindObjectsOfType(type: typeof(Player2P)).Length >= 1)
        {
            // Same selection for 2P using the 2P flags. It runs only while a Player2P exists;
            // otherwise nothing is updated.
            if (transform.position.x > FindObjectOfType<Player2P>().transform.position.x)
            {
                if (P0Done2P)
                {
                    P0 = true;
                    P1 = false;
                    P2 = false;
                    finalShootPoint = ShootPoint0;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: anglesRotChange[0]);
                }
                else if (P1Done2P || P1_CircleDone2P)
                {
                    P0 = false;
                    P1 = true;
                    P2 = false;
                    finalShootPoint = ShootPoint1;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: anglesRotChange[1]);
                }
                else if (P2Done2P)
                {
                    P0 = false;
                    P1 = false;
                    P2 = true;
                    finalShootPoint = ShootPoint2;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: anglesRotChange[2]);
                }
                else
                {
                    P0 = false;
                    P1 = false;
                    P2 = true;
                    finalShootPoint = ShootPoint2;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: anglesRotChange[2]);
                }

            }

            if (transform.position.x < FindObjectOfType<Player2P>().transform.position.x)
            {
                if (P0Done2P)
                {
                    P0 = true;
                    P1 = false;
                    P2 = false;
                    finalShootPoint = ShootPoint0;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: -anglesRotChange[0]);
                }
                else if (P1Done2P || P1_CircleDone2P)
                {
                    P0 = false;
                    P1 = true;
                    P2 = false;
                    finalShootPoint = ShootPoint1;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: -anglesRotChange[1]);
                }
                else if (P2Done2P)
                {
                    P0 = false;
                    P1 = false;
                    P2 = true;
                    finalShootPoint = ShootPoint2;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: -anglesRotChange[2]);
                }
                else
                {
                    P0 = false;
                    P1 = false;
                    P2 = true;
                    finalShootPoint = ShootPoint2;

                    rotChange = Quaternion.Euler(x: transform.rotation.x, y: transform.rotation.y, z: -anglesRotChange[2]);

                }
            }
        }

    }
    /// <summary>
    /// Advances the fire timer. Once it exceeds countshootTime, it spawns EnemyBullet at
    /// finalShootPoint with rotChange and restarts from 0, so later shots come every countshootTime
    /// seconds of accumulated time. With difficulty 2 and selected 0 the timer starts at 2, equal
    /// to the threshold, so the first call fires.
    /// </summary>
    void Shoot()
    {
        countshootDelay += Time.deltaTime;

        if (countshootDelay > countshootTime)
        {
            Instantiate(original: EnemyBullet, position: finalShootPoint.position, rotation: rotChange);

            countshootDelay = 0;
        }
    }

    void RandomFollowPlayer(int randomNumber)
    {
        //跟1P
        if (randomNumber < 2)
        {
            follow1P = true;
        }
        //跟2P
        else
        {
            follow1P = false;
        }
    }
    /// <summary>
    /// Copies seeYouNow and the P0–P2 choice into every child Animator each frame. ChangeShootPoint
    /// sets exactly one P flag true in each branch.
    /// </summary>
    void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetBool("seeYouNow", seeYouNow);
            animators[a].SetBool("isUP65", P0);
            animators[a].SetBool("isUP25", P1);
            animators[a].SetBool("isFront", P2);
        }
    }

    //*********
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // An "EnemyCreatorON" trigger puts the turret back into the sensor phase. Its tag stays
        // "Enemy", so it can still be damaged.
        if (ifTouch.tag == "EnemyCreatorON")
        {
            seeYouNow = false;
        }

        if (tag == "Enemy")
        {
            if (ifTouch.tag == "Bullet")
            {
                // Damage is read from whichever BulletState instance FindObjectOfType returns, not
                // from the collider that hit. Each hit also gives the owning player 3 points if
                // that player is alive.
                HP -= FindObjectOfType<BulletState>().BulletAtk;

                if (FindObjectsOfType(type: typeof(Player)).Length >= 1 && FindObjectOfType<Player>().life > 0)//1P在的情況下
                    FindObjectOfType<Player>().score += 3;

            }
            if (ifTouch.tag == "SP_Bullet")
            {
                HP -= FindObjectOfType<SP_BulletState>().BulletAtk;

                if (FindObjectsOfType(type: typeof(Player)).Length >= 1 && FindObjectOfType<Player>().life > 0)//1P在的情況下
                    FindObjectOfType<Player>().score += 3;

            }
            if (ifTouch.tag == "BOOM")
            {
                HP -= FindObjectOfType<BoomState>().boomATK;

                if (FindObjectsOfType(type: typeof(Player)).Length >= 1 && FindObjectOfType<Player>().life > 0)//1P在的情況下
                    FindObjectOfType<Player>().score += 3;
            }

            //for 2P*********************************
            if (ifTouch.tag == "Bullet2P")
            {
                // The 2P tags mirror the 1P ones and credit Player2P.
                HP -= FindObjectOfType<BulletState2P>().BulletAtk;

                if (FindObjectsOfType(type: typeof(Player2P)).Length >= 1 && FindObjectOfType<Player2P>().life > 0)//2P在的情況下
                    FindObjectOfType<Player2P>().score += 3;

            }
            if (ifTouch.tag == "SP_Bullet2P")
            {
                HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;

                if (FindObjectsOfType(type: typeof(Player2P)).Length >= 1 && FindObjectOfType<Player2P>().life > 0)//2P在的情況下
                    FindObjectOfType<Player2P>().score += 3;
            }
            if (ifTouch.tag == "BOOM2P")
            {
                HP -= FindObjectOfType<BoomState2P>().boomATK;

                if (FindObjectsOfType(type: typeof(Player2P)).Length >= 1 && FindObjectOfType<Player2P>().life > 0)//2P在的情況下
                    FindObjectOfType<Player2P>().score += 3;
            }
        }
    }

}
