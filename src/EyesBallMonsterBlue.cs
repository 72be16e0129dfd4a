/*
 * Runs a tougher variant of the floating eye enemy: it wakes when a player enters its sensor,
 * drifts toward one chosen player and shoots on a timer, with higher HP and shorter intervals for
 * each setting. Start loads stats and picks a target; Update handles death, sensing, retargeting,
 * shooting and motion in that order. Unlike the other variant it halves its sensor radius on
 * waking, and on death it credits s7_MiniBoss2_StartTrigger.
 */
using UnityEngine;

public class EyesBallMonsterBlue : MonoBehaviour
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

        // These overwrite the inspector values; status 3 ignores selected, and without the
        // settings object the inspector values remain.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 20;
                    countShootTime = 5f;
                    moveSpeed = 0.004f;
                }
                else
                {
                    HP = 25;
                    countShootTime = 4.8f;
                    moveSpeed = 0.005f;
                }
            }

            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 11;
                    countShootTime = 6.5f;
                    moveSpeed = 0.0025f;
                }
                else
                {
                    HP = 16;
                    countShootTime = 6f;
                    moveSpeed = 0.003f;
                }
            }

            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 5;
                    countShootTime = 8f;
                    moveSpeed = 0.002f;
                }
                else
                {
                    HP = 9;
                    countShootTime = 7f;
                    moveSpeed = 0.0025f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 30;
                countShootTime = 4.4f;
                moveSpeed = 0.0055f;
            }
        }

        // Half-filled timer: with an interval of 5 the first shot comes after 2.5 s in range, then
        // every 5 s.
        countShootDelay = countShootTime / 2f;
        canMove = true;

        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            // 0 or 1 follows player one, 2 or 3 player two, so each is chosen half the time.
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
        // Destroyed attack zones compare equal to null in Unity, so losing the zone kills the
        // monster; each death path grants 800 points per living player and adds 30 to an active
        // s7_MiniBoss2_StartTrigger's delay. Destroy takes effect at frame end, so the rest of
        // Update still runs once.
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

            if (FindObjectsOfType<s7_MiniBoss2_StartTrigger>().Length >= 1 && FindObjectOfType<s7_MiniBoss2_StartTrigger>().isON)
            {
                FindObjectOfType<s7_MiniBoss2_StartTrigger>().countNextCreateDelay += 30;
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

        // Retargets only when the followed player is dead; the second branch reads Player, so
        // player one must still exist.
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

        if ((!isON && scanDone) || (!isON && scanDone2P))
        {
            isON = true;
            // Halving happens once, on waking; afterwards a player must come within half the
            // original radius, for example 2 instead of 4, for the faster chase and for the shot
            // timer to advance.
            playerSensor.radius = playerSensor.radius / 2f;
        }
        else if ((isON && scanDone) || (isON && scanDone2P))
        {
            countShootDelay += Time.deltaTime;
            // Each shot pauses drifting for 2.5 s until ChangeCanMoveDelay runs.
            if (countShootDelay > countShootTime)
            {
                countShootDelay = 0;
                canMove = false;
                Invoke("ChangeCanMoveDelay", 2.5f);
                Instantiate(eyesBallMagicShoot, transform.position, transform.rotation);
            }
        }

        if (canMove && isON)
        {
            if (follow1P)
            {
                if (scanDone)
                {
                    // Moves a fixed share of the remaining distance per frame, not scaled by frame
                    // time: moveSpeed 0.004 gives 0.4 % per frame, or 1.2 % once the target is
                    // inside the shrunken sensor.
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
            // Velocity is cleared only while paused or asleep, because drifting writes the
            // position directly.
            mybody.velocity = new Vector3(0, 0, 0);
        }
    }

    void RandomFollowPlayer(int randomNumber)
    {
        if (randomNumber < 2)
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
