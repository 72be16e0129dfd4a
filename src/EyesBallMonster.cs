/*
 * Runs a floating enemy that wakes when a player enters its sensor circle, then drifts toward one
 * chosen player and fires a shot on a timer. Start sets HP, fire interval and drift rate from the
 * shared settings and, in two-player games, picks a target at random. Update handles death first,
 * then refreshes sensor flags, retargets when the followed player dies, advances the shot timer
 * and moves. Its HP is lowered from outside by EyesBallMonsterAttackZone, and losing that zone
 * also counts as death.
 */
using UnityEngine;

public class EyesBallMonster : MonoBehaviour
{
    private Rigidbody2D mybody;
    public GameObject EyesMonsterDeath;
    public GameObject eyesBallMagicShoot;
    public GameObject EyesMonsterAttackZone;
    public bool isON;

    public int HP;
    public float moveSpeed;

    private bool canMove;
    float countShootDelay;
    public float countShootTime;

    public CircleCollider2D playerSensor;
    bool scanDone;
    bool scanDone2P;

    bool follow1P;
    // Use this for initialization
    void Start ()
    {
        mybody = GetComponent<Rigidbody2D>();
        transform.localScale = new Vector3(1f, 1f, 1f);

        // These overwrite the inspector values; without the settings object the inspector values
        // stay.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 12;
                    countShootTime = 8f;
                    moveSpeed = 0.003f;
                }
                else
                {
                    HP = 15;
                    countShootTime = 7.5f;
                    moveSpeed = 0.004f;
                }
            }

            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 9;
                    countShootTime = 9.5f;
                    moveSpeed = 0.002f;
                }
                else
                {
                    HP = 10;
                    countShootTime = 8.5f;
                    moveSpeed = 0.0025f;
                }
            }

            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 6;
                    countShootTime = 10.5f;
                    moveSpeed = 0.0015f;
                }
                else
                {
                    HP = 8;
                    countShootTime = 9f;
                    moveSpeed = 0.002f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 18;
                countShootTime = 6.5f;
                moveSpeed = 0.0045f;
            }
        }

        // Starting halfway means the first shot comes after half an interval in range, for example
        // 4 s for an interval of 8, then every 8 s.
        countShootDelay = countShootTime / 2f;
        canMove = true;

        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            // Range(0, 4) gives 0 to 3, and RandomFollowPlayer follows player one for 0 or 1, so
            // each player is picked half the time.
            RandomFollowPlayer(Random.Range(0, 4));
        }
        else
        {
            follow1P = true;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Death also fires when a Boss8 is active or the attack zone object is gone, since Unity
        // compares destroyed objects equal to null; each path awards 800 points to each living
        // player and adds 30 to the delay of an active s7_MiniBoss1_StartTrigger.
        if (HP <= 0 || (FindObjectsOfType<Boss8>().Length >= 1 && FindObjectOfType<Boss8>().isON) || EyesMonsterAttackZone == null)
        {
            if (EyesMonsterDeath != null)
            {
                GameObject EyesMonsterDeathOb = (GameObject)Instantiate(EyesMonsterDeath, transform.position, transform.rotation);
            }

            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 800;
            }

            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 800;
            }

            if (FindObjectsOfType<s7_MiniBoss1_StartTrigger>().Length >= 1 && FindObjectOfType<s7_MiniBoss1_StartTrigger>().isON)
            {
                FindObjectOfType<s7_MiniBoss1_StartTrigger>().countNextCreateDelay += 30;
            }

            Destroy(this.gameObject);
        }

        if (FindObjectsOfType<Player>().Length >= 1)
        {
            scanDone = playerSensor.OverlapPoint(FindObjectOfType<Player>().transform.position);
        }

        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            scanDone2P = playerSensor.OverlapPoint(FindObjectOfType<Player2P>().transform.position);
        }

        // Switches target when the followed player has died; with no Player2P present, player one
        // is always followed.
        if (FindObjectsOfType<Player2P>().Length >= 1 && !follow1P && FindObjectOfType<Player2P>().isDeath2P)
        {
            follow1P = true;
        }
        else if(FindObjectsOfType<Player2P>().Length >= 1 && follow1P && FindObjectOfType<Player>().isDeath)
        {
            follow1P = false;
        }
        else if(FindObjectsOfType<Player2P>().Length <= 0)
        {
            follow1P = true;
        }

        if ((!isON && scanDone) || (!isON && scanDone2P))
        {
            isON = true;
        }
        else if((isON && scanDone) || (isON && scanDone2P))
        {
            // The timer advances only while a player is in the sensor, and not on the activation
            // frame; each shot freezes drifting for 2.5 s until ChangeCanMoveDelay runs.
            countShootDelay += Time.deltaTime;
            if (countShootDelay > countShootTime)
            {
                countShootDelay = 0;
                canMove = false;
                Invoke("ChangeCanMoveDelay",2.5f);
                Instantiate(eyesBallMagicShoot, transform.position, transform.rotation);
            }
        }

        if (canMove && isON)
        {
            if (follow1P)
            {
                if (scanDone)
                {
                    // LerpUnclamped moves a fixed fraction of the remaining gap each frame, not
                    // scaled by frame time; at 0.003 it covers 0.3 % per frame, tripled to 0.9 %
                    // when the target is inside the sensor.
                    transform.position = Vector3.LerpUnclamped(transform.position, FindObjectOfType<Player>().transform.position, moveSpeed * 3.0f);
                }
                else
                {
                    transform.position = Vector3.LerpUnclamped(transform.position, FindObjectOfType<Player>().transform.position, moveSpeed);
                }
            }
            else if (scanDone2P)
            {
                transform.position = Vector3.LerpUnclamped(transform.position, FindObjectOfType<Player2P>().transform.position, moveSpeed * 3.0f);
            }
            else
            {
                transform.position = Vector3.LerpUnclamped(transform.position, FindObjectOfType<Player2P>().transform.position, moveSpeed);
            }
        }
        else
        {
            // Drifting writes the position directly, so velocity is zeroed only while paused or
            // not yet awake.
            mybody.velocity = new Vector3(0, 0, 0);
        }
    }

    void RandomFollowPlayer(int randomNumber)
    {
        if(randomNumber <2)
        {
            follow1P = true;
        }
        else
        {
            follow1P = false;
        }
    }

    void ChangeCanMoveDelay()
    {
        canMove = true;
    }
}
