/*
 * Launches a projectile with one impulse along its local up axis at spawn and removes it on
 * touching Solid or BulletKiller triggers.
 */
using UnityEngine;

public class EyesBallMagicBullet : MonoBehaviour
{
    private Rigidbody2D mybody;
    public float moveSpeed;

    // Use this for initialization
    void Start ()
    {
        mybody = GetComponent<Rigidbody2D>();
        mybody.AddRelativeForce(Vector2.up * moveSpeed, ForceMode2D.Impulse);
    }
	
	// Update is called once per frame
	void Update ()
    {
	        
	}

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.tag == "Solid" || ifTouch.tag == "BulletKiller")
        {
            Destroy(this.gameObject);
        }

        if (ifTouch.tag == "OneWay")
        {
            // Removed on OneWay platforms only while falling, so it passes upward through them.
            if (mybody.velocity.y < 0)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
