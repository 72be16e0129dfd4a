/*
 * Throws a projectile away from the boss, scaled by a random multiplier tied to difficulty, then
 * pulls it down with its own growing fall speed until it lands. Start picks the multiplier and
 * applies the sideways and upward impulses once. Update adds gravity each frame. The trigger
 * handler stops the fall, and the bullet removes itself once the boss HP drops to zero.
 */
using UnityEngine;

public class Boss4Bullet : MonoBehaviour
{
    private Rigidbody2D mybody;
    private CapsuleCollider2D myCapsule2D;
    public float moveSpeed;
    public float jumpHeight;
    public float gravity;
    /// <summary>
    /// Fall speed that grows more negative each airborne frame and is added on top of the current
    /// vertical velocity.
    /// </summary>
    private float vsp;

    private bool onGround;

    void Start()
    {
        onGround = false;
        mybody = GetComponent<Rigidbody2D>();
        myCapsule2D = GetComponent<CapsuleCollider2D>();

        if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1) 
            {
            if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2) 
            {
                // The integer Random.Range excludes its upper bound, so difficulty 2 gives
                // multiplier 1 to 3, and difficulty 1 gives 1 or 2.
                RandomValue(Random.Range(0, 3)); 
            }else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1) 
            {
                RandomValue(Random.Range(0, 2));
            }else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0) 
            {
                RandomValue(0);
            }
        }

        if (FindObjectsOfType<Boss4>().Length >= 1)
        {
            // When the bullet's x equals the boss's x, neither branch runs and it only gets the
            // upward impulse.
            if (transform.position.x < FindObjectOfType<Boss4>().transform.position.x)
            {
                mybody.AddRelativeForce(Vector2.left * moveSpeed, ForceMode2D.Impulse);
            }

            if (transform.position.x > FindObjectOfType<Boss4>().transform.position.x)
            {
                mybody.AddRelativeForce(Vector2.right * moveSpeed, ForceMode2D.Impulse);
            }

            mybody.AddRelativeForce(Vector2.up * jumpHeight, ForceMode2D.Impulse);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(FindObjectOfType<Boss4>().HP <= 0)
        {
            Destroy(gameObject);
        }
        
        GetGravity();
    }

    private void GetGravity()
    {
        if (!onGround)
        {
            vsp -= gravity * Time.deltaTime;
        }
        // Because vsp keeps accumulating, the per-frame drop grows. With gravity 10 at 60 fps, vsp
        // reaches about -0.5 after 3 frames.
        mybody.velocity = new Vector2(mybody.velocity.x, mybody.velocity.y + vsp);
    }

    private void RandomValue(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                moveSpeed *= 1;
                jumpHeight *= 1;
                break;
            case 1:
                moveSpeed *= 2;
                jumpHeight *= 2;
                break;
            case 2:
                // For example, a moveSpeed of 5 becomes 15 before the impulse is applied.
                moveSpeed *= 3;
                jumpHeight *= 3;
                break;
            case 3:
                moveSpeed *= 4;
                jumpHeight *= 4;
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.tag == "Solid" || ifTouch.tag == "OneWay")
        {
            // Nothing sets onGround back to false, so once landed the bullet stops gaining fall
            // speed.
            onGround = true;
            vsp = 0;
            mybody.velocity = new Vector2(mybody.velocity.x, 0);
        }
    }
}
