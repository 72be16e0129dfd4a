/*
 * Drives a pickup that pops out in an arc toward a player and falls under its own gravity term.
 * Once tagged PowerUP, it lands on Solid or OneWay colliders. It adds 50000 to the score of
 * whichever player's collider touches it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeUp : MonoBehaviour
{

    public float gravity;
    private float vsp;

    public float moveSpeed;

    private bool onGround;
    public LayerMask ground;
    public Transform gravityBall;

    private Rigidbody2D myBody;

    private SpriteRenderer mySpriteRender;

    public float itemJumpHeight;
    private int itemScale;
    // Start is called before the first frame update
    void Start()
    {
        myBody = GetComponent<Rigidbody2D>();
        mySpriteRender = GetComponent<SpriteRenderer>();
        onGround = Physics2D.OverlapCircle(gravityBall.position, 0.1F, ground);
        onGround = false;

        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            // Range(0, 3) on ints returns 0, 1 or 2, so Random2PEffect aims at Player two times in
            // three and at Player2P otherwise.
            Random2PEffect(UnityEngine.Random.Range(0, 3));
        }
        else
        {
            // Sign of the x gap to the player as -1, 0 or 1. With the player at x 3 and the item
            // at x 2 the gap gives 10000, which clamps to 1. Gaps under 0.0001 truncate to 0.
            itemScale = Mathf.Clamp((int)((FindObjectOfType<Player>().transform.position.x * 10000F) - (transform.position.x * 10000F)), -1, 1);
        }

        // With itemScale 1, localScale.x is -1, so Update's x velocity of -moveSpeed * -1 becomes
        // +moveSpeed and the item travels toward a player on its right.
        transform.localScale = new Vector3(-itemScale, 1, 1);
        if (itemScale > 0)
        {
            mySpriteRender.flipX = true;
        }
        else
        {
            mySpriteRender.flipX = false;
        }

        if (GetComponent<Rigidbody2D>() != null)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-moveSpeed, itemJumpHeight);

        }

        // Until this runs, 1.2 s after spawn, the ground check in OnTriggerEnter2D is off, so the
        // item can rise through platforms.
        Invoke("ChangeTag", 1.2F);
    }

    // Update is called once per frame
    void Update()
    {

        if (onGround)
        {
            moveSpeed = 0F;
            myBody.velocity = new Vector2(-moveSpeed * transform.localScale.x, myBody.velocity.y + vsp);
        }
        else
        {
            GetGravity();
            myBody.velocity = new Vector2(-moveSpeed * transform.localScale.x, myBody.velocity.y + vsp);
        }
    }

    private void Random2PEffect(int randomNumber)
    {
        if (randomNumber < 2)
        {
            itemScale = Mathf.Clamp((int)((FindObjectOfType<Player>().transform.position.x * 10000F) - (transform.position.x * 10000F)), -1, 1);
        }
        else
        {
            itemScale = Mathf.Clamp((int)((FindObjectOfType<Player2P>().transform.position.x * 10000F) - (transform.position.x * 10000F)), -1, 1);
        }
    }


    void GetGravity()
    {

        if (!onGround)
        {
            vsp -= gravity * Time.deltaTime;
        }
        else
        {
            onGround = true;
            vsp = 0;
            gravity = 0;
        }

    }

    void ChangeTag()
    {
        tag = "PowerUP";
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.name == "Player")
        {
            FindObjectOfType<Player>().score += 50000;
            Destroy(gameObject);
        }

        if (ifTouch.name == "Player2P")
        {
            FindObjectOfType<Player2P>().score += 50000;
            Destroy(gameObject);
        }


        // && binds tighter than ||, so this reads: tagged PowerUP and touching either Solid or
        // OneWay.
        if (tag == "PowerUP" && ifTouch.tag == "Solid" || tag == "PowerUP" && ifTouch.tag == "OneWay")
        {
            onGround = true;
            myBody.velocity = new Vector2(myBody.velocity.x, 0);
            vsp = 0;
        }

    }
}
