/*
 * Flies a spinning enemy shell that bursts when it touches level geometry or a player-tagged
 * collider. Start launches it once with an impulse along its own up axis scaled by bulletMoveSpeed
 * and sets a clockwise spin. OnTriggerEnter2D spawns carBulletBoom at the shell and at the four
 * BoomPosition points, then destroys it.
 */
using UnityEngine;
using XInputDotNetPure;

public class EnemyCarBullet : MonoBehaviour {
	private Rigidbody2D myRigidbody;
	private CircleCollider2D myCircle2D;
	
	public GameObject carBulletBoom;
	
	public float bulletMoveSpeed, BulletSpinningSpeed;
	
	public Transform BoomPosition1, BoomPosition2, BoomPosition3, BoomPosition4;

	void Start () {
		myRigidbody = GetComponent<Rigidbody2D>();
		myCircle2D = GetComponent<CircleCollider2D>();
	
		myRigidbody.AddRelativeForce(Vector3.up * bulletMoveSpeed, ForceMode2D.Impulse);
		myRigidbody.angularVelocity = -BulletSpinningSpeed;
	}
	
	void OnTriggerEnter2D(Collider2D ifTouch) {
		if((ifTouch.tag == "Solid") || (ifTouch.tag == "OneWay") || (ifTouch.tag == "Player")) {
			Instantiate(carBulletBoom, transform.position, transform.rotation);
			Instantiate(carBulletBoom, BoomPosition1.position, transform.rotation);
			Instantiate(carBulletBoom, BoomPosition2.position, transform.rotation);
			Instantiate(carBulletBoom, BoomPosition3.position, transform.rotation);
			Instantiate(carBulletBoom, BoomPosition4.position, transform.rotation);
			Destroy(gameObject);
			}
		}
}
