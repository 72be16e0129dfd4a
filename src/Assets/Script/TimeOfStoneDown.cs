/*
 * Drops a falling stone above each living player at a set interval. Start sets that interval from
 * the persisted difficulty and selection and caches the player transforms. Each frame, Update
 * keeps both drop points at their player's x and at height 15. When the timer passes the interval,
 * Update plays the sound and spawns one stone per living player.
 */
using UnityEngine;

public class TimeOfStoneDown : MonoBehaviour {

    public GameObject timeOfStoneDown;
    public GameObject stoneDownSound;
    private Transform playerPosition;
    private Transform player2PPosition;
    public Transform stoneDown1P_point;
    public Transform stoneDown2P_point;

    private float countShootDelay;
    public float countShootTime;

    // Use this for initialization
    void Start () {
        // Without a DontDestroyPlayerSelected object, or with difficultyStatus above 3,
        // countShootTime keeps its inspector value.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    // Higher difficulty gives shorter intervals, and selection 0 adds half a
                    // second at each level.
                    countShootTime = 6.5f;
                }
                else
                {
                    countShootTime = 6.0f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    countShootTime = 7.5f;
                }
                else
                {
                    countShootTime = 7f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus < 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    countShootTime = 10.5f;
                }
                else
                {
                    countShootTime = 10f;
                }
            }
        }

        if (FindObjectsOfType<Player>().Length >= 1)
        {
            playerPosition = FindObjectOfType<Player>().transform;
        }
        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            player2PPosition = FindObjectOfType<Player2P>().transform;
        }


        // A negative start delays the first drop: at difficulty 2 with selection 0, it comes after
        // 10 + 7.5 = 17.5 s.
        countShootDelay = -10f;
	}
	
	// Update is called once per frame
	void Update () {
        countShootDelay += Time.deltaTime;

        if (FindObjectsOfType<Player>().Length >= 1)
        {
            stoneDown1P_point.position = new Vector3(playerPosition.position.x, 15, transform.position.z);
        }
        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            stoneDown2P_point.position = new Vector3(player2PPosition.position.x, 15, transform.position.z);
        }

        if (countShootDelay > countShootTime)
        {
            // The sound plays every interval, even when no stone is spawned.
            Instantiate(stoneDownSound);
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().isDeath == false)
            {
                Instantiate(timeOfStoneDown, stoneDown1P_point.position, stoneDown1P_point.rotation);
            }
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().isDeath2P == false)
            {
                Instantiate(timeOfStoneDown, stoneDown2P_point.position, stoneDown2P_point.rotation);
            }
            countShootDelay = 0f;
        }

    }
}
