/*
 * Launches a boss gun bullet with an impulse along its local up axis and a spin, then adds its own
 * growing fall each frame unless the shared selection object reports a stop. A BulletKiller
 * trigger removes it, and a OneWay trigger spawns bulletBoom first.
 */
using UnityEngine;

public class Boss1GunBullet : MonoBehaviour {
	Rigidbody2D myRigidbody;
	public GameObject bulletBoom;
	public float BulletSpeed;
	public float BulletSpinningSpeed;
	public float gravity;
	float vsp;
	bool gamePause;

	// Use this for initialization
	void Start () {
		myRigidbody = GetComponent<Rigidbody2D>();
		myRigidbody.AddRelativeForce(Vector3.up * BulletSpeed, ForceMode2D.Impulse);
		myRigidbody.angularVelocity = -BulletSpinningSpeed;
		gamePause = false;

	}
	
	// Update is called once per frame
	void Update () {
		if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1){
			if(FindObjectOfType<DontDestroyPlayerSelected>().isStop){
				gamePause = true;
			}else if(!FindObjectOfType<DontDestroyPlayerSelected>().isStop){
				gamePause = false;
			}
		}

		if(!gamePause){
			// vsp grows by gravity per second and is added straight to y each frame, so with
			// gravity 5 and 0.02 s frames the bullet drops 0.1, then 0.2 more.
			vsp -= gravity * Time.deltaTime;
			transform.position = new Vector2(transform.position.x,transform.position.y + vsp);
		}

	}

	void OnTriggerEnter2D(Collider2D ifToung){
		if(ifToung.tag == "BulletKiller"){
			Destroy(gameObject);
		}

		if(ifToung.tag == "OneWay"){
			Instantiate(bulletBoom,transform.position,transform.rotation);
			Destroy(gameObject);
		}
	}
}
