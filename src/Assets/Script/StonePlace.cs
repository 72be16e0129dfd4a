/*
 * Moves a platform back and forth on its own Rigidbody2D and carries a player standing on it.
 * Update builds up x velocity in one direction for two seconds, stops, then reverses.
 * OnTriggerStay2D copies that motion onto a player who is above the platform and not rising, and
 * OnTriggerExit2D clears the player's horizontal speed. Player references are cached in Start, so
 * Player must exist then; Player2P is cached only if present.
 */
using UnityEngine;

public class StonePlace : MonoBehaviour {

    private Rigidbody2D myBody;

    private Rigidbody2D playerBody;
    private Transform playerPosition;
    private Rigidbody2D player2PBody;
    private Transform player2PPosition;

    public bool isLeftNOW;

    private float countLeftTime;
    private float countRightTime;
    public float stoneMoveSpeed;
    /// <summary>
    /// Per-frame velocity step. With stoneMoveSpeed 3 at 60 fps it is 0.05, so after two seconds of
    /// build-up the platform moves at about 6 units per second.
    /// </summary>
    private float stoneFullSpeed;

    // Use this for initialization
    void Start () {
        myBody = GetComponent<Rigidbody2D>();
        playerBody = FindObjectOfType<Player>().GetComponent<Rigidbody2D>();
        playerPosition = FindObjectOfType<Player>().transform;

        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            player2PBody = FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>();
            player2PPosition = FindObjectOfType<Player2P>().transform;
        }

        countLeftTime = 0f;
        countRightTime = 0f;
        stoneFullSpeed = 0f;
    }
	
	// Update is called once per frame
	void Update () {
        // Both timers run and reset together, so each direction lasts just over two seconds.
        countLeftTime += Time.deltaTime;
        countRightTime += Time.deltaTime;

        if (stoneFullSpeed < 7f)
        {
            stoneFullSpeed = stoneMoveSpeed * Time.deltaTime;
        }

        if (isLeftNOW)
        {
            // Velocity accumulates, so the platform speeds up steadily until the two-second stop.
            myBody.velocity = new Vector2(myBody.velocity.x + stoneFullSpeed, myBody.velocity.y);
            if (countLeftTime > 2.0f)
            {
                myBody.velocity = new Vector2(0f, 0f);
                countLeftTime = 0f;
                countRightTime = 0f;
                stoneFullSpeed = 0f;
                // The block below tests the flag again in this same frame, so after a flip the
                // opposite push starts at once.
                isLeftNOW = false;
            }
        }
        if (!isLeftNOW )
        {
            myBody.velocity = new Vector2(myBody.velocity.x - stoneFullSpeed, myBody.velocity.y);
            if (countRightTime > 2.0f)
            {
                myBody.velocity = new Vector2(0f, 0f);
                countLeftTime = 0f;
                countRightTime = 0f;
                stoneFullSpeed = 0f;
                isLeftNOW = true;
            }
        }
    }

    void OnTriggerStay2D(Collider2D ifTouching)
    {
        

        // Requiring vsp at or below zero keeps a rising player from being dragged sideways; the y
        // check carries only a player above the platform's pivot.
        if (ifTouching.tag == "Player" && ifTouching.name == "Player" && FindObjectOfType<Player>().vsp <= 0)
        {
            if (transform.position.y < playerPosition.position.y)
            {
                if (isLeftNOW)
                {
                    playerBody.velocity = new Vector2(myBody.velocity.x + stoneFullSpeed, playerBody.velocity.y);
                }
                if (!isLeftNOW)
                {
                    playerBody.velocity = new Vector2(myBody.velocity.x - stoneFullSpeed, playerBody.velocity.y);
                }
            }
            
        }

        if (ifTouching.tag == "Player" && ifTouching.name == "Player2P" && FindObjectOfType<Player2P>().vsp <= 0)
        {
            if (transform.position.y < player2PPosition.position.y)
            {
                if (isLeftNOW)
                {
                    player2PBody.velocity = new Vector2(myBody.velocity.x + stoneFullSpeed, player2PBody.velocity.y);
                }
                if (!isLeftNOW)
                {
                    player2PBody.velocity = new Vector2(myBody.velocity.x - stoneFullSpeed, player2PBody.velocity.y);
                }

            }
        }
    }

    void OnTriggerExit2D(Collider2D ifTouching)
    {
        if (ifTouching.tag == "Player" && ifTouching.name == "Player")
        {
            // Only horizontal speed is cleared, so a jump or fall in progress keeps its vertical
            // motion.
            playerBody.velocity = new Vector2(0f, playerBody.velocity.y);
        }

        if (ifTouching.tag == "Player" && ifTouching.name == "Player2P")
        {
            player2PBody.velocity = new Vector2(0f, player2PBody.velocity.y);
        }
    }
}
