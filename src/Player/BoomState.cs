/*
 * A player-one blast. Enemy scripts subtract its boomATK from their HP. It destroys itself after
 * Boom_TimeOfDeath seconds when that value is positive, and each Enemy-tagged trigger it enters
 * spawns a BoomFinish at its position.
 */
using UnityEngine;

public class BoomState : MonoBehaviour {

	public int boomATK;
	
	public float Boom_TimeOfDeath;
	
	public GameObject BoomFinish;
	
	// Use this for initialization
	void Start () {
	
		if(Boom_TimeOfDeath > 0) {
			
			Invoke ("KO_Boom_Bullet", Boom_TimeOfDeath);
			
		}
		
	}
	
	void KO_Boom_Bullet() {
		
		Destroy (gameObject);
		
	}
	
	void OnTriggerEnter2D(Collider2D ifTouch) {
		
		if(ifTouch.tag == "Enemy") {
			
			Instantiate(BoomFinish, transform.position, transform.rotation);
			
		}
		
	}
	
	
}
