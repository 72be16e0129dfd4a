/*
 * Passes hits on the worm's attack collider to the BigWorm on bigWorm. Each bullet, special bullet
 * or blast lowers its HP and earns 5 points for the player who owns the projectile. Once HP
 * reaches zero, the zone turns off its capsule and bulletKillerBox, so later hits stop counting.
 * Entering or staying in an EnemiesKiller destroys the worm object.
 */
using UnityEngine;

public class BigWormAttackZone : MonoBehaviour {

	private CapsuleCollider2D myCapsule;
	public BoxCollider2D bulletKillerBox;
	public GameObject bigWorm;
	
	// Use this for initialization
	void Start () {
	
		myCapsule = GetComponent <CapsuleCollider2D> ();
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Polled every frame from the worm this zone is wired to.
		if(bigWorm.GetComponent<BigWorm>().HP <= 0) {
			
			myCapsule.enabled = false;
			myCapsule.isTrigger = false;
			bulletKillerBox.enabled = false;
			bulletKillerBox.isTrigger = false;
			
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D ifTouch) {
		
		// Damage comes from the first BulletState found in the scene, not from the collider that
		// hit. The Length check covers the case where none exists. Only a zone tagged Enemy takes
		// damage.
		if(tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType <BulletState> ().Length >= 1) {
			
			bigWorm.GetComponent <BigWorm>().HP -= FindObjectOfType <BulletState> ().BulletAtk;
			bigWorm.GetComponent <BigWorm>().BeAttacked();
			
			if(FindObjectsOfType <Player> ().Length >= 1 && FindObjectOfType <Player> ().life > 0) {
				
				FindObjectOfType <Player> ().score += 5;
				
			}
			
		}
		
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet") {
			
			bigWorm.GetComponent <BigWorm>().HP -= FindObjectOfType <SP_BulletState> ().BulletAtk;
			bigWorm.GetComponent <BigWorm>().BeAttacked();
			
			if(FindObjectsOfType <Player> ().Length >= 1 && FindObjectOfType <Player> ().life > 0) {
				
				FindObjectOfType <Player> ().score += 5;
				
			}
			
		}
		
		// Blast hits lower HP but skip BeAttacked, so they cause no knockback.
		if(tag == "Enemy" && ifTouch.tag == "BOOM") {
			
			bigWorm.GetComponent <BigWorm>().HP -= FindObjectOfType <BoomState> ().boomATK;
			
			if(FindObjectsOfType <Player> ().Length >= 1 && FindObjectOfType <Player> ().life > 0) {
				
				FindObjectOfType <Player> ().score += 5;
				
			}
			
		}
		
		if(tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType <BulletState2P> ().Length >= 1) {
			
			bigWorm.GetComponent <BigWorm>().HP -= FindObjectOfType <BulletState2P> ().BulletAtk;
			bigWorm.GetComponent <BigWorm>().BeAttacked();
			
			if(FindObjectsOfType <Player2P> ().Length >= 1 && FindObjectOfType <Player2P> ().life > 0) {
				
				FindObjectOfType <Player2P> ().score += 5;
				
			}
			
		}
		
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet2P") {
			
			bigWorm.GetComponent <BigWorm>().HP -= FindObjectOfType <SP_BulletState2P> ().BulletAtk;
			bigWorm.GetComponent <BigWorm>().BeAttacked();
			
			if(FindObjectsOfType <Player2P> ().Length >= 1 && FindObjectOfType <Player2P> ().life > 0) {
				
				FindObjectOfType <Player2P> ().score += 5;
				
			}
			
		}
		
		if(tag == "Enemy" && ifTouch.tag == "BOOM2P") {
			
			bigWorm.GetComponent <BigWorm>().HP -= FindObjectOfType <BoomState2P> ().boomATK;
			
			if(FindObjectsOfType <Player2P> ().Length >= 1 && FindObjectOfType <Player2P> ().life > 0) {
				
				FindObjectOfType <Player2P> ().score += 5;
				
			}
			
		}
		
		
		
		// Runs whatever the zone's tag is.
		if(ifTouch.tag == "EnemiesKiller") {
			
			Destroy(bigWorm.gameObject);
			
		}
		
	}
	
	/// <summary>
	/// Repeats the kill check on every physics step of an overlap, not only on first contact.
	/// </summary>
	void OnTriggerStay2D(Collider2D ifStay) {
		
		if(ifStay.tag == "EnemiesKiller") {
			
			Destroy(bigWorm.gameObject);
			
		}
		
	}
	
}
