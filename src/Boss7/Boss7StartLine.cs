/*
 * Runs the boss intro the first time a qualifying player enters this trigger. It stops camera
 * following, starts the camera auto-run, mutes the background music, enables both zone walls and
 * places the boss at (81, 4), made visible. It also sets the boss's start-action and main action
 * statuses, locks pausing and schedules StartMove 24 seconds later. StartMove turns on the super
 * weapon creator, moves three eye-ball objects down 100 units and pushes this body left. Reaching
 * the BossLineStop path point stops both this line and the boss, and switches on the boss-zone
 * spawners and the stage timer.
 */
using UnityEngine;
using XInputDotNetPure;

public class Boss7StartLine : MonoBehaviour
{
    private Rigidbody2D mybody;
    public GameObject boss7;
    
    public bool isON;
    public float srceenMoveSpeed;
    /// <summary>
    /// Snapshot taken in Start; it is written back to srceenMoveSpeed before StartMove is
    /// scheduled, so StartMove uses the starting speed.
    /// </summary>
    private float originMoveSpeed;
    /// <summary>
    /// Set false at the end of both intro branches, so the intro and its 24-second Invoke happen
    /// only once.
    /// </summary>
    private bool firstTime;

    public GameObject[] EyesBallYellow;
    public GameObject cameraLeftEnemiesKillerDelete;
    public GameObject openBossZoneWallL;
    public GameObject openBossZoneWallR;

    public GameObject superWeaponCreator;
    public GameObject superWeaponCreatorInBossZoneL;
    public GameObject superWeaponCreatorInBossZoneR;
    public GameObject EyesBallCreatorL;
    public GameObject EyesBallCreatorR;

    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        firstTime = true;
        originMoveSpeed = srceenMoveSpeed;
    }//Start

    void Update()
    {
        
    }//Update

    private void StartMove()//StartMove
    {
        if (superWeaponCreator != null)
        {
            superWeaponCreator.GetComponent<SuperWeaponCreator>().isON = true;
        }
        // Needs at least three entries in EyesBallYellow, or the indexing throws.
        EyesBallYellow[0].transform.Translate(0f, -100f, 0f);
        EyesBallYellow[1].transform.Translate(0f, -100f, 0f);
        EyesBallYellow[2].transform.Translate(0f, -100f, 0f);
        // A single impulse, so the line's later speed is left to the physics body.
        mybody.AddRelativeForce(Vector3.left * srceenMoveSpeed, ForceMode2D.Impulse);
        isON = true;
    }//StartMove

    void OnTriggerEnter2D(Collider2D ifTouch)//OnTriggerEnter2D
    {
        // Two-player case: applies only when Player2P exists and both players have life above
        // zero.
        if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0)
        {
            // The entering player starts the intro only if the other player is already to the
            // right of this line. Example: the line is at x 80 and Player enters; Player2P at x 90
            // starts it, Player2P at x 70 does not.
            if (ifTouch.name == "Player" && firstTime && FindObjectOfType<Player2P>().transform.position.x > this.transform.position.x
                || ifTouch.name == "Player2P" && firstTime && FindObjectOfType<Player>().transform.position.x > this.transform.position.x)//RightIn
            {
                srceenMoveSpeed = originMoveSpeed;
                // StartMove is named as a string, so renaming it would silently stop the scroll
                // from starting.
                Invoke("StartMove", 24);
                Destroy(cameraLeftEnemiesKillerDelete.gameObject);
                FindObjectOfType<CameraControllerState7>().isFollowing = false;
                FindObjectOfType<CameraControllerState7>().autoRunLeftFinalLine = true;
                FindObjectOfType<BG_music>().GetComponent<AudioSource>().enabled = false;
                openBossZoneWallL.GetComponent<Boss7ZoneWall>().enabled = true;
                openBossZoneWallR.GetComponent<Boss7ZoneWall>().enabled = true;
                boss7.transform.position = new Vector2(81, 4);
                boss7.GetComponent<SpriteRenderer>().enabled = true;
                boss7.GetComponent<Boss7>().isStartAction = 1;
                boss7.GetComponent<Boss7>().mainActionStatus = 99;
                if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().canPause == true)
                {
                    FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
                }//lock Pause
                firstTime = false;
            }
        }
        else if (ifTouch.name == "Player" && firstTime || ifTouch.name == "Player2P" && firstTime)//OneIn
        {
            srceenMoveSpeed = originMoveSpeed;
            Invoke("StartMove", 24);
            Destroy(cameraLeftEnemiesKillerDelete.gameObject);
            FindObjectOfType<CameraControllerState7>().isFollowing = false;
            FindObjectOfType<CameraControllerState7>().autoRunLeftFinalLine = true;
            FindObjectOfType<BG_music>().GetComponent<AudioSource>().enabled = false;
            openBossZoneWallL.GetComponent<Boss7ZoneWall>().enabled = true;
            openBossZoneWallR.GetComponent<Boss7ZoneWall>().enabled = true;
            boss7.transform.position = new Vector2(81, 4);//boss7 appear
            boss7.GetComponent<SpriteRenderer>().enabled = true;//boss7 appear
            boss7.GetComponent<Boss7>().isStartAction = 1;
            boss7.GetComponent<Boss7>().mainActionStatus = 99;
            if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().canPause == true)
            {
                FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
            }//lock Pause
            firstTime = false;
        }//OneIn
        // Checked on every contact, independent of the intro branches above.
        if (ifTouch.name == "BossLineStop" && ifTouch.tag == "PathPoint")
        {
            Destroy(ifTouch.gameObject);
            FindObjectOfType<Boss7>().bossZoneStay = true;
            FindObjectOfType<Boss7>().GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            // Sets TimeOfStoneDown's countShootTime to 20 once the boss zone locks.
            FindObjectOfType<TimeOfStoneDown>().countShootTime = 20;

            // Each spawner is switched on only if it is assigned, so an empty slot is skipped.
            if (superWeaponCreatorInBossZoneL != null)
            {
                superWeaponCreatorInBossZoneL.GetComponent<SuperWeaponCreator>().isON = true;
            }//SuperWeaponL
            if (superWeaponCreatorInBossZoneR != null)
            {
                superWeaponCreatorInBossZoneR.GetComponent<SuperWeaponCreator>().isON = true;
            }//SuperWeaponR
            if (EyesBallCreatorL != null)
            {
                EyesBallCreatorL.GetComponent<AlienRunnerCreator>().isON = true;
            }//AlienRunnerCreatorL
            if (EyesBallCreatorR != null)
            {
                EyesBallCreatorR.GetComponent<AlienRunnerCreator>().isON = true;
            }//AlienRunnerCreatorR

            if (FindObjectsOfType<Stage7_LastTimer>().Length >= 1)
            {
                FindObjectOfType<Stage7_LastTimer>().isON = true;
                FindObjectOfType<Stage7_LastTimer>().GetComponent<Canvas>().enabled = true;
            }//Timer on

            // Zeroing the velocity here cancels the leftward impulse from StartMove and holds the
            // line at the stop point.
            mybody.velocity = new Vector2(0, 0);
        }//StartLock
    }//OnTriggerEnter2D  
}//class
