/*
 * A lobbed shell. Start gives it one impulse along its local up and a clockwise spin, and Update
 * adds its own gravity. It bursts into bulletBoom on OneWay or Solid ground and simply vanishes on
 * a BulletKiller.
 */
using UnityEngine;

public class BoomerBullet : MonoBehaviour {

	private Rigidbody2D myRigidbody;
	
	public GameObject bulletBoom;
	
	public float BulletSpeed;
	public float BulletSpinningSpeed;
	
	public float gravity;
	private float vsp;
	
	// Use this for initialization
	void Start () {
	
		myRigidbody = GetComponent<Rigidbody2D> ();
		
		myRigidbody.AddRelativeForce(Vector3.up * BulletSpeed, ForceMode2D.Impulse);
		myRigidbody.angularVelocity = -BulletSpinningSpeed;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(FindObjectsOfType <DontDestroyPlayerSelected> ().Length >=1 && FindObjectOfType <DontDestroyPlayerSelected>().isStop == false) {
			
			// vsp grows more negative each frame and is added to the velocity each frame, so the
			// downward pull speeds up over time and depends on frame rate. It pauses while isStop
			// is true or while the selection object is absent.
			vsp -= gravity * Time.deltaTime;
			myRigidbody.velocity = new Vector2(myRigidbody.velocity.x, myRigidbody.velocity.y + vsp);
			
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D ifToung) {
		
		if(ifToung.tag == "BulletKiller") {
			
			Destroy(gameObject);
			
		}
		if(ifToung.tag == "OneWay" || ifToung.tag == "Solid") {
			
			Instantiate(bulletBoom, transform.position, transform.rotation);
			Destroy(gameObject);
			
		}
		
	}
	
}
