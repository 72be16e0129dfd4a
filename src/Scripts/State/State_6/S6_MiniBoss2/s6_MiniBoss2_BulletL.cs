/*
 * Moves one hopping bullet from a boss door. Start picks one of several speed and jump profiles
 * and applies an upward impulse. FixedUpdate applies custom gravity and a steady horizontal speed,
 * and ground contact ends the first jump's vertical motion. While the object is tagged Enemy, the
 * first player's bullets and bombs lower HP, and at zero FixedUpdate destroys it with an effect.
 */
using UnityEngine;

public class s6_MiniBoss2_BulletL : MonoBehaviour
{
    private Rigidbody2D mybody;

    public GameObject bulletDeath;

    public int HP;

    public float moveSpeed;
    private bool jumped;
    public float jumpHeight;
    public Transform groundSensor;
    public LayerMask ground;
    private bool onGround;
    public float gravity;
    private float vsp;

    // Use this for initialization
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();

        // Random.Range(0, 5) yields 0 to 4. With moveSpeed 4 and jumpHeight 10, case 0 gives 2 and
        // 20, and case 4 gives 6 and 5.
        RandomJumpAndMoveValue(Random.Range(0, 5));
        mybody.AddRelativeForce(Vector2.up * jumpHeight, ForceMode2D.Impulse);
        jumped = true;
    }

    void FixedUpdate()
    {
        if (HP <= 0)
        {
            if (bulletDeath != null)
            {
                Instantiate(bulletDeath, transform.position, transform.rotation);
            }

            Destroy(gameObject);
        }

        // The bullet counts as grounded when anything on the ground mask lies within 0.01 of
        // groundSensor. In the air, vsp drops each step and is added to the current y velocity; on
        // the ground vsp resets to 0.
        onGround = Physics2D.OverlapCircle(groundSensor.position, 0.01f, ground);

        if (!onGround)
        {
            vsp -= gravity * Time.deltaTime;
        }
        else
        {
            vsp = 0;
        }

        // Horizontal speed is rewritten every physics step, so only moveSpeed sets the sideways
        // motion.
        mybody.velocity = new Vector2(moveSpeed, mybody.velocity.y + vsp);
    }


    void RandomJumpAndMoveValue(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                moveSpeed = moveSpeed / 2;
                jumpHeight = jumpHeight * 2;
                break;

            case 1:
                moveSpeed = moveSpeed / 2;
                jumpHeight = jumpHeight * 1;
                break;

            case 2:
                moveSpeed = moveSpeed / 1;
                jumpHeight = jumpHeight * 2;
                break;

            case 3:
                moveSpeed = moveSpeed / 1;
                jumpHeight = jumpHeight * 1;
                break;

            case 4:
                moveSpeed = moveSpeed + moveSpeed / 2;
                jumpHeight = jumpHeight / 2;
                break;

            case 5:
                moveSpeed = moveSpeed * (moveSpeed + moveSpeed / 2);
                jumpHeight = jumpHeight * 3;
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.tag == "Solid" || ifTouch.tag == "OneWay")
        {
            // On a landing while left of the player, moveSpeed is negated and the sprite mirrored
            // by flipping the x scale.
            if (transform.position.x < FindObjectOfType<Player>().transform.position.x)
            {
                moveSpeed = -moveSpeed;
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }

            // Only the first landing after the Start jump clears vertical speed.
            if (jumped)
            {
                vsp = 0;
                mybody.velocity = new Vector2(mybody.velocity.x, 0);
                jumped = false;
            }
        }

        // Uses the same shared damage lookup as the attack zone; only the first player's weapons
        // are checked here.
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            HP = HP - FindObjectOfType<BulletState>().BulletAtk;
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            HP = HP - FindObjectOfType<SP_BulletState>().BulletAtk;
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            HP = HP - FindObjectOfType<BoomState>().boomATK;
        }
    }
}
