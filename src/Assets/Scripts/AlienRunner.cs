/*
 * Drives a ground enemy that runs sideways, turns at walls, and at a ledge either jumps high, hops
 * low or turns back, chosen at random. Start sets HP, speed and jump height from the persistent
 * difficulty and player-selection object. Each frame, Update reads three overlap sensors, keeps
 * the jump state, adds its own gravity term and writes the velocity. Hits arrive through
 * OnTriggerEnter2D, which lowers HP and awards points. The next Update handles death: it spawns an
 * effect, pays a kill bonus and destroys the object.
 */
using UnityEngine;

public class AlienRunner : MonoBehaviour
{
    private Rigidbody2D myBody;
    public GameObject alienRunnerDeath;
    public int HP;
    public float moveSpeed;
    public float jumpHeight;
    public bool jumped;
    public float gravity;
    /// <summary>
    /// Extra vertical speed that is added on top of the body's y velocity every frame. It grows
    /// more negative while airborne and is reset to 0 on the ground by GetGravity.
    /// </summary>
    private float vsp;
    public Transform groundSensor;
    private bool onGround;
    public Transform cliffSensor;
    private bool isCliff;
    public Transform wallSensor;
    private bool isTouchingWall;
    public LayerMask solid;

    // Use this for initialization
    void Start()
    {
        myBody = GetComponent<Rigidbody2D>();

        // Difficulties 0 to 2 split their values on selected being 0 or anything else; difficulty
        // 3 ignores selected. With no selection object, or any other status, the Inspector values
        // stay. Example: difficultyStatus 1 with selected 0 gives 2 HP, speed 14 and jump 3.
        if (FindObjectsOfType(typeof(DontDestroyPlayerSelected)).Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 3;
                    moveSpeed = 18;
                    jumpHeight = 4;
                }
                else
                {
                    HP = 4;
                    moveSpeed = 20.5f;
                    jumpHeight = 4.5f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 2;
                    moveSpeed = 14.0f;
                    jumpHeight = 3;
                }
                else
                {
                    HP = 3;
                    moveSpeed = 15;
                    jumpHeight = 3.5f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 2;
                    moveSpeed = 10;
                    jumpHeight = 2;
                }
                else
                {
                    HP = 2;
                    moveSpeed = 12.5f;
                    jumpHeight = 3;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 5;
                moveSpeed = 22;
                jumpHeight = 5.5f;
            }
        }

        // Horizontal velocity is moveSpeed times localScale.x. Negating the x scale here reverses
        // the run direction for runners that start right of the camera.
        if (transform.position.x > FindObjectOfType<CameraControllerState7>().transform.position.x)
        {
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Destroy takes effect at the end of the frame, so the rest of this Update still runs once
        // after the bonus is paid.
        if (HP <= 0)
        {
            if (alienRunnerDeath != null)
            {
                Instantiate(alienRunnerDeath, transform.position, transform.rotation);
            }
            // Each living player gets the 5-point bonus, so in two-player games both scores rise.
            if (FindObjectsOfType(typeof(Player)).Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 5;
                }
            }
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 5;
                }
            }
            Destroy(gameObject);
        }

        // The flip runs on every frame the sensor overlaps the solid layer, not only on first
        // contact.
        isTouchingWall = Physics2D.OverlapCircle(wallSensor.transform.position, 0.02f, solid);
        if (isTouchingWall)
        {
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }

        // While a jump is in progress the sensors are not read. onGround keeps the true value it
        // had at takeoff, so GetGravity relies on jumped to keep pulling the body down.
        if (jumped == false)
        {
            onGround = Physics2D.OverlapCircle(groundSensor.position, 0.02f, solid);
            isCliff = !Physics2D.OverlapCircle(cliffSensor.position, 0.02f, solid);
        }

        // Random.Range(0, 3) with ints yields 0, 1 or 2. Each ledge reaction (high jump, low hop,
        // turn back) therefore has a one-in-three chance.
        if (onGround && isCliff && jumped == false)
        {
            ReactToCliff(Random.Range(0, 3));
        }
        else if (onGround && jumped == false)
        {
            // Standing on ground with no ledge ahead zeroes the y velocity, so the vsp sum cannot
            // build up.
            myBody.velocity = new Vector2(myBody.velocity.x, 0);
        }

        GetGravity();
        // Example: moveSpeed 14 and localScale.x -0.3 give an x velocity of -4.2. The scale's size
        // changes speed as well as direction.
        myBody.velocity = new Vector2(moveSpeed * transform.localScale.x, myBody.velocity.y + vsp);
    }

    /// <summary>
    /// r arrives as a float made from an int in 0..2. On 0 it launches at jumpHeight and locks
    /// jumping for 1.4 s; on 1 it launches at a third of that for 0.7 s. On 2 it zeroes x and
    /// flips, and Update then sets x from the flipped scale, so the enemy runs the other way.
    /// </summary>
    private void ReactToCliff(float r)
    {
        if (r == 0)
        {
            myBody.velocity = new Vector2(myBody.velocity.x, jumpHeight);
            jumped = true;
            Invoke("CircleReturn", 1.4f);
        }
        if (r == 1)
        {
            myBody.velocity = new Vector2(myBody.velocity.x, jumpHeight / 3);
            jumped = true;
            Invoke("CircleReturn", 0.7f);
        }
        if (r > 1)
        {
            myBody.velocity = new Vector2(0, myBody.velocity.y);
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
    }

    /// <summary>
    /// Invoked by name from ReactToCliff. Clearing jumped lets Update read the sensors again and
    /// re-enables ledge checks.
    /// </summary>
    private void CircleReturn()
    {
        jumped = false;
    }

    /// <summary>
    /// vsp is summed into the existing y velocity every frame, so the fall speeds up. With gravity
    /// 10 at 60 fps, vsp drops by about 0.167 per frame.
    /// </summary>
    private void GetGravity()
    {
        if (!onGround || jumped == true)
        {
            vsp -= gravity * Time.deltaTime;
        }
        else
        {
            vsp = 0;
        }
    }

    /// <summary>
    /// Hits count only while this object is tagged Enemy. Damage comes from whichever instance
    /// FindObjectOfType returns for the projectile's type, not from ifTouch. 1P projectiles give
    /// Player 1 point per hit and 2P projectiles give Player2P 1 point per hit.
    /// </summary>
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType(typeof(BulletState)).Length >= 1)
        {
            HP = HP - FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType(typeof(Player)).Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 1;
                }
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            HP = HP - FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType(typeof(Player)).Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 1;
                }
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            HP = HP - FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType(typeof(Player)).Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 1;
                }
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType(typeof(BulletState2P)).Length >= 1)
        {
            HP = HP - FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 1;
                }
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            HP = HP - FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 1;
                }
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            HP = HP - FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 1;
                }
            }
        }
    }
}
