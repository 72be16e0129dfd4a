/*
 * Drives a dropped weapon item. At Start it picks a player to face and hops upward, and after 1.2
 * seconds its tag changes so it can land. Each Update pushes it horizontally by moveSpeed toward
 * the facing direction and, while airborne, adds the accumulated vertical speed vsp. Touching a
 * living player plays a pickup sound, passes the first positive weapon field to that player's
 * matching change method and destroys the item. Touching Solid or OneWay ground clears its
 * vertical speed and, from the next Update, its horizontal speed.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    public GameObject getWeaponSound;
    public int weaponType;
    public int yellowWeaponType, purpleWeaponType, blueWeaponType, greenWeaponType;

    public float gravity;
    /// <summary>
    /// Extra vertical speed, lowered by gravity times deltaTime on each airborne frame and added
    /// onto the body's y velocity in every Update.
    /// </summary>
    float vsp;
    public float moveSpeed;
    bool onGround;

    public LayerMask ground;
    
    public Transform gravityBall;

    Rigidbody2D myBody;
    SpriteRenderer mySpriteRender;

    public float itemJumpHeight;
    int itemScale;


    // Start is called before the first frame update
    void Start()
    {
        myBody = GetComponent<Rigidbody2D>();
        mySpriteRender = GetComponent<SpriteRenderer>();

        onGround = Physics2D.OverlapCircle(gravityBall.position, .1f, ground);

        onGround = false;

        // When any Player2P exists the target is drawn at random; otherwise it is the single
        // Player.
        if(FindObjectsOfType<Player2P>().Length >= 1 )
            Random2PEffect(Random.Range(0, 3));
        else
            itemScale = Mathf.Clamp((int)(FindObjectOfType<Player>().transform.position.x * 10000 - this.transform.position.x * 10000), -1, 1);
  
        // itemScale is +1 when the target is to the right, so x scale becomes -1 and flipX turns
        // on; Update's -moveSpeed * localScale.x then heads toward the target. Example: target at
        // x 5 and item at x 2 give itemScale 1, scale -1 and an x speed of +moveSpeed.
        this.transform.localScale = new Vector3(-itemScale, 1, 1);

        if (itemScale > 0)
            mySpriteRender.flipX = true;
        else
            mySpriteRender.flipX = false;

        if (this.GetComponent<Rigidbody2D>() != null)
            this.GetComponent<Rigidbody2D>().velocity = new Vector2(-moveSpeed, itemJumpHeight);

        // Ground contacts need the new tag, so the item cannot land during its first 1.2 seconds.
        Invoke("ChangeTag", 1.2f);
    }

    // Update is called once per frame
    void Update()
    {
        if (onGround)
        {
            moveSpeed = 0;
            // moveSpeed is zeroed first, so a grounded item keeps no horizontal speed.
            myBody.velocity = new Vector2(-moveSpeed * transform.localScale.x, myBody.velocity.y + vsp);
        }
        else
        {

            GetGravity();
            myBody.velocity = new Vector2(-moveSpeed * transform.localScale.x, myBody.velocity.y + vsp);
        }
    }

    /// <summary>
    /// Random.Range(0, 3) yields 0, 1 or 2, so Player is chosen two times in three and Player2P one
    /// time in three.
    /// </summary>
    void Random2PEffect(int randomNumber)
    {
        if (randomNumber < 2)
            itemScale = Mathf.Clamp((int)(FindObjectOfType<Player>().transform.position.x * 10000 - this.transform.position.x * 10000), -1, 1);
        else
            itemScale = Mathf.Clamp((int)(FindObjectOfType<Player2P>().transform.position.x * 10000 - this.transform.position.x * 10000), -1, 1); 
    }

    void OnTriggerEnter2D(Collider2D powerUpToPlayer)
    {
        // Collider names, not tags, pick the player; collection is refused while that player's
        // isDeath or isDeath2P flag is true.
        if ((powerUpToPlayer.name == "Player" && !FindObjectOfType<Player>().isDeath) || (powerUpToPlayer.name == "Player2P" && !FindObjectOfType<Player2P>().isDeath2P && FindObjectsOfType<Player2P>().Length >= 1))
        {
            Instantiate(getWeaponSound, this.transform.position, this.transform.rotation);

            // Only the first positive field applies, in the order weaponType, yellow, blue, green,
            // purple.
            if (weaponType > 0)
            {
                if(powerUpToPlayer.name == "Player")
                    powerUpToPlayer.GetComponent<Player>().ChangeWeapon(weaponType);
                else
                    powerUpToPlayer.GetComponent<Player2P>().ChangeWeapon(weaponType);
            }
            else if (yellowWeaponType > 0)
            {
                if (powerUpToPlayer.name == "Player")
                    powerUpToPlayer.GetComponent<Player>().YellowChangeWeapon(yellowWeaponType);
                else
                    powerUpToPlayer.GetComponent<Player2P>().YellowChangeWeapon(yellowWeaponType);
            }
            else if (blueWeaponType > 0)
            {
                if (powerUpToPlayer.name == "Player")
                    powerUpToPlayer.GetComponent<Player>().BlueChangeWeapon(blueWeaponType);
                else
                    powerUpToPlayer.GetComponent<Player2P>().BlueChangeWeapon(blueWeaponType);
            }
            else if (greenWeaponType > 0)
            {
                if (powerUpToPlayer.name == "Player")
                    powerUpToPlayer.GetComponent<Player>().GreenChangeWeapon(greenWeaponType);
                else
                    powerUpToPlayer.GetComponent<Player2P>().GreenChangeWeapon(greenWeaponType);
            }
            else if (purpleWeaponType > 0)
            {
                if (powerUpToPlayer.name == "Player")
                    powerUpToPlayer.GetComponent<Player>().PurpleChangeWeapon(purpleWeaponType);
                else
                    powerUpToPlayer.GetComponent<Player2P>().PurpleChangeWeapon(purpleWeaponType);
            }

            Destroy(this.gameObject);
        }

        // Landing wipes the y velocity and vsp so the accumulated fall does not carry on.
        if ((this.tag == "PowerUP" && powerUpToPlayer.tag == "Solid") || (this.tag == "PowerUP" && powerUpToPlayer.tag == "OneWay"))
        {
            onGround = true;
            myBody.velocity = new Vector2(myBody.velocity.x, 0);
            vsp = 0f;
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
            vsp = 0f;
            gravity = 0;
        }
    }
    /// <summary>
    /// Run once through Invoke from Start.
    /// </summary>
    void ChangeTag() => this.tag = "PowerUP";
}
