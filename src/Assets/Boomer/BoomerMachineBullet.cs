/*
 * A lobbed bullet. Start gives it an impulse along its local up axis and a clockwise spin, and
 * Update applies its own gravity by accumulating vsp and moving the transform by that amount each
 * frame. Touching BulletKiller removes it quietly, while touching OneWay or Solid spawns
 * bulletBoom first.
 */
using UnityEngine;

public class BoomerMachineBullet : MonoBehaviour {

    Rigidbody2D myRigidbody;
    public GameObject bulletBoom;
    public float BulletSpeed;
    public float BulletSpinningSpeed;
    public float gravity;
    float vsp;

	// Use this for initialization
	void Start () {
        myRigidbody = GetComponent<Rigidbody2D>();
        myRigidbody.AddRelativeForce(Vector2.up * BulletSpeed, ForceMode2D.Impulse);
        myRigidbody.angularVelocity = -BulletSpinningSpeed;
    }
	
	// Update is called once per frame
	void Update () {
        vsp -= gravity * Time.deltaTime;
        transform.position = new Vector2(transform.position.x, transform.position.y + vsp);
    }

    void OnTriggerEnter2D(Collider2D ifToung)
    {
        if(ifToung.tag == "BulletKiller")
        {
            Destroy(gameObject);
        }

        if(ifToung.tag == "OneWay" || ifToung.tag == "Solid")
        {
            Instantiate(bulletBoom, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
