/*
 * Launches the bullet once at spawn with an impulse along its local right axis and a clockwise
 * spin. On touching an Enemy-tagged collider it spawns bulletFinish at its position and destroys
 * itself.
 */
using UnityEngine;

public class BulletState : MonoBehaviour {
	private Rigidbody2D myRigidbody;

	public GameObject bulletFinish;

	public int BulletAtk;
	public float BulletSpeed;

	public float BulletSpinningSpeed;





	void Start () 
	{
		myRigidbody = GetComponent <Rigidbody2D> ();
		myRigidbody.AddRelativeForce (Vector3.right * BulletSpeed, ForceMode2D.Impulse);
		myRigidbody.angularVelocity = -BulletSpinningSpeed;
	}




	void OnTriggerEnter2D(Collider2D ifToung)
	{
		if (ifToung.tag == "Enemy") {
			Instantiate (bulletFinish, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}



}
