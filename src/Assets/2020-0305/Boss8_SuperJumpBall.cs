/*
 * A ball that falls at moveSpeed and is knocked upward by player hits.
 */
using UnityEngine;

public class Boss8_SuperJumpBall : MonoBehaviour
{
    private Rigidbody2D mybody;


    public float moveSpeed;

    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        // Velocity is reset to straight down every frame, so hits only push the ball up in small
        // steps.
        mybody.velocity = new Vector2(0, -moveSpeed);
    }

    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Regular bullets push 0.24 units, SP bullets 0.1 and BOOM 0.03, and the 2P tags match
        // these. Regular hits count only while a BulletState or BulletState2P exists.
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            transform.Translate(0, 0.24f, 0);
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            transform.Translate(0, 0.1f, 0);
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            transform.Translate(0, 0.03f, 0);
        }

        //2P線
        if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            transform.Translate(0, 0.24f, 0);
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            transform.Translate(0, 0.1f, 0);
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            transform.Translate(0, 0.03f, 0);
        }


    }




}
