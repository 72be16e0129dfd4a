/*
 * Ground patrol enemy that sits still until it enters the camera's trigger, then drives
 * horizontally and turns around at walls and ledges. Start sets HP and speed from
 * DontDestroyPlayerSelected, Update applies movement and death, and E_MiniCarAttackZone lowers HP
 * from outside. At HP 0 or below it spawns MiniCarDeath if set, gives 30 points to each live
 * player and destroys itself.
 */
using UnityEngine;

public class E_MiniCar : MonoBehaviour
{
    Rigidbody2D mybody;

    public int HP;
    public GameObject MiniCarDeath;


    public bool isON;
    public float moveSpeed;
    float originSpeed;

    public Transform wallSensor;
    public LayerMask wall;
    bool touchingWall;

    public Transform groundSensor;
    public LayerMask ground;
    bool touchingGround;
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();

        // Without DontDestroyPlayerSelected, or with difficultyStatus outside 0 to 3, the
        // inspector values of HP and moveSpeed stay. All speeds here are negative, so the car
        // first moves toward -x.
        if (FindObjectsOfType(type: typeof(DontDestroyPlayerSelected)).Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 8;
                    moveSpeed = -4;
                }

                else
                {
                    HP = 10;
                    moveSpeed = -9;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 5;
                    moveSpeed = -2;
                }
                else
                {
                    HP = 6;
                    moveSpeed = -6;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 4;
                    moveSpeed = -1.2f;
                }
                else
                {
                    HP = 5;
                    moveSpeed = -1.8f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 13;
                moveSpeed = -11f;
            }
        }


        // Kept before zeroing so that activation can restore the configured speed.
        originSpeed = moveSpeed;

        if (!isON)
        {
            moveSpeed = 0f;
        }
    }

    void Update()
    {
        if (HP <= 0)
        {

            if (MiniCarDeath != null)
            {
                Instantiate(original: MiniCarDeath, position: transform.position, rotation: transform.rotation);
            }
            if (FindObjectsOfType(type: typeof(Player)).Length >= 1 && FindObjectOfType<Player>().life > 0)//1P在的情況下
                FindObjectOfType<Player>().score += 30;

            if (FindObjectsOfType(type: typeof(Player2P)).Length >= 1 && FindObjectOfType<Player2P>().life > 0)//2P在的情況下
                FindObjectOfType<Player2P>().score += 30;

            Destroy(obj: gameObject);
        }


        if (isON)
        {
            // Only x velocity is set; y keeps gravity and falling.
            mybody.velocity = new Vector2(x: moveSpeed, y: mybody.velocity.y);

            // Each sensor is a 0.1-radius circle tested against its own layer mask.
            touchingWall = ((Collider2D)Physics2D.OverlapCircle(point: wallSensor.position, radius: 0.1f, layerMask: wall));
            touchingGround = ((Collider2D)Physics2D.OverlapCircle(point: groundSensor.position, radius: 0.1f, layerMask: ground));

            // A wall ahead, or no ground under groundSensor, flips the sprite and reverses speed.
            // The y and z scale are reset to 1.
            if (touchingWall || (!touchingGround))
            {
                transform.localScale = new Vector3(x: -transform.localScale.x, y: 1f, z: 1f);
                moveSpeed = -moveSpeed;
            }
        }
    }

    //*********
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Touching a "MainCamera" trigger wakes a dormant car once. An "EnemiesKiller" trigger
        // removes it without death effects or points.
        if (!isON && ifTouch.tag == "MainCamera")
        {
            moveSpeed = originSpeed;
            isON = true;
        }
        if (ifTouch.tag == "EnemiesKiller")
        {
            Destroy(obj: gameObject);
        }
    }
}
