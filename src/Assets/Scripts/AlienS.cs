/*
 * Runs an enemy that walks in a fixed direction, jumps off ledges, and explodes two seconds after
 * its HP runs out or a player enters its sensor. Start sets HP by difficulty, picks which player
 * to follow, and flips speed and scale once. Update reads the ground, ledge and player sensors,
 * arms the explosion once, then sets the velocity and animator state. Damage to HP is applied by
 * AlienS_AttackZone, not here.
 */
using UnityEngine;

public class AlienS : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator[] animators;
    private AudioSource myAudio;
    public GameObject boomAttack;
    public GameObject boomEffect;
    /// <summary>
    /// Keeps its Inspector value when difficultyStatus is 3 or the selection object is absent. At
    /// 0, the explosion is armed on the first Update.
    /// </summary>
    public int HP = 0;
    public float moveSpeed;
    public float jumpHeight;
    public bool jumped;
    public bool readyBoom;
    public int actionStatus;
    public Transform groundSensor;
    private bool onGround;
    public Transform cliffSensor;
    private bool isCliff;
    public CircleCollider2D playerSensor;
    private bool playerScanDone;
    private bool player2PScanDone;
    public LayerMask ground;
    public float gravity;
    private float vsp;
    private bool follow1P;

    // Use this for initialization
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();
        myAudio = GetComponent<AudioSource>();

        if (FindObjectsOfType(typeof(DontDestroyPlayerSelected)).Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                HP = 5;
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                HP = 4;
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                HP = 2;
            }
        }

        if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
        {
            // Random.Range(0, 3) gives 0, 1 or 2, and RandomFollowPlayer maps 0 and 1 to Player.
            // Player is therefore chosen two times in three.
            RandomFollowPlayer(Random.Range(0, 3));
        }
        else
        {
            follow1P = true;
        }

        vsp = 0;
        // Direction is decided only here. Velocity x is moveSpeed itself, so negating it along
        // with the scale flip reverses travel for the rest of the enemy's life.
        if (follow1P == true)
        {
            if (transform.position.x < FindObjectOfType<Player>().transform.position.x)
            {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                moveSpeed = -moveSpeed;
            }
        }
        else if (follow1P == false && FindObjectsOfType(typeof(Player2P)).Length >= 1)
        {
            if (transform.position.x < FindObjectOfType<Player2P>().transform.position.x)
            {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                moveSpeed = -moveSpeed;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // readyBoom makes this block run once. Speed is halved a single time, the audio source is
        // enabled, and Boom fires after 2 s even if the condition later clears.
        if (HP <= 0 || playerScanDone == true || player2PScanDone == true)
        {
            if (!readyBoom)
            {
                moveSpeed /= 2;
                myAudio.enabled = true;
                readyBoom = true;
                Invoke("Boom", 2);
            }
        }

        // Sensors use a 0.001 radius, so in practice only a point overlap with the ground layer
        // counts.
        onGround = Physics2D.OverlapCircle(groundSensor.position, 0.001f, ground);
        isCliff = !Physics2D.OverlapCircle(cliffSensor.position, 0.001f, ground);
        if (FindObjectsOfType(typeof(Player)).Length >= 1)
        {
            // Detection tests whether the player's position point lies inside the circle collider,
            // not whether any colliders overlap.
            playerScanDone = playerSensor.OverlapPoint(FindObjectOfType<Player>().transform.position);
        }
        if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
        {
            player2PScanDone = playerSensor.OverlapPoint(FindObjectOfType<Player2P>().transform.position);
        }
        // The jump state resets only on ground contact. At a ledge the enemy jumps at once with
        // velocity (moveSpeed, jumpHeight) and actionStatus 1.
        if (onGround)
        {
            actionStatus = 0;
            jumped = false;
            if (isCliff)
            {
                jumped = true;
                actionStatus = 1;
                mybody.velocity = new Vector2(moveSpeed, jumpHeight);
            }
        }

        GetGravity();
        Animate();
        mybody.velocity = new Vector2(moveSpeed, mybody.velocity.y + vsp);
    }

    /// <summary>
    /// While jumped is false, the y velocity and vsp are both zeroed before Update writes the
    /// velocity, so the enemy does not fall. Once jumped is true, vsp is subtracted into the y
    /// velocity every frame.
    /// </summary>
    private void GetGravity()
    {
        if (jumped)
        {
            vsp -= gravity * Time.deltaTime;
        }
        else
        {
            mybody.velocity = new Vector2(mybody.velocity.x, 0);
            vsp = 0;
        }
    }

    private void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetBool("ReadyBoom", readyBoom);
            animators[a].SetInteger("ActionStatus", actionStatus);
        }
    }

    /// <summary>
    /// Invoked by name from Update. It pays 5 points to each living player even when the countdown
    /// began because a player came near, not only after HP reached 0.
    /// </summary>
    private void Boom()
    {
        if (boomAttack != null)
        {
            Instantiate(boomAttack, transform.position, transform.rotation);
        }
        if (boomEffect != null)
        {
            Instantiate(boomEffect, transform.position, transform.rotation);
        }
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

    private void RandomFollowPlayer(int randomNumber)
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

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Removes the enemy with no explosion and no score.
        if (ifTouch.tag == "EnemiesKiller")
        {
            Destroy(gameObject);
        }
    }
}
