/*
 * Holds a stone still until isON is set, then launches it straight up at the inspector speed,
 * slowing by 2 units per second until it stops or hits a FlyStoneStopPoint. Either way it ends
 * with its box collider enabled as a trigger and isON cleared.
 */
using UnityEngine;

public class FlyStone : MonoBehaviour
{
    Rigidbody2D mybody;
    SpriteRenderer mySprite;
    BoxCollider2D myBox;
    public bool isON;
    bool canMove;
    public float moveSpeed;
    float OriginSpeed;
    // Start is called before the first frame update
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        mySprite = GetComponent<SpriteRenderer>();
        myBox = GetComponent<BoxCollider2D>();


        canMove = true;
        OriginSpeed = moveSpeed;
        // The inspector speed is parked in OriginSpeed and zeroed, so the stone does not move
        // before activation.
        moveSpeed = 0;

    }

    // Update is called once per frame
    void Update()
    {
        if (isON)
        {
            if (canMove)
            {
                moveSpeed = OriginSpeed;
                mySprite.enabled = true;
                canMove = false;
            }

            if (moveSpeed > 0)
            {
                mybody.velocity = new Vector2(0,moveSpeed);
                // Example: a speed of 6 falls to 0 after about 3 seconds. Because canMove stays
                // false, a later isON only runs the stopping branch.
                moveSpeed = moveSpeed - 2 * Time.deltaTime;
            }
            else
            {
                mybody.velocity = new Vector2(0, 0);
                moveSpeed = 0;
                myBox.enabled = true;
                myBox.isTrigger = true;
                isON = false;
            }

        }
            
    }

    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if(ifTouch.tag == "PathPoint" && ifTouch.name == "FlyStoneStopPoint")
        {
            mybody.velocity = new Vector2(0, 0);
            isON = false;
            moveSpeed = 0;
            myBox.enabled = true;
            myBox.isTrigger = true;
        }

        
    }
}
