/*
 * Turns a blue eyeball monster's hit zone into a damageable target once the monster on GroupDeath
 * reports isON, by retagging the zone "Enemy" in Update. While it has that tag, OnTriggerEnter2D
 * subtracts damage from that monster's HP for each player-1 or player-2 projectile tag and adds 5
 * to the matching player's score. An "EnemiesKiller" contact destroys the whole GroupDeath object.
 */
using UnityEngine;

public class EyesBallMonsterBlueAttackZone : MonoBehaviour {

	public GameObject GroupDeath;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// The tag is only ever set here and never cleared, so once the monster is on, the zone
		// stays hittable.
		if (GroupDeath.GetComponent<EyesBallMonsterBlue> ().isON) {
			
			tag = "Enemy";
			
		}
	}
	
	void OnTriggerEnter2D (Collider2D ifTouch) {
		
		// Every branch below requires the "Enemy" tag, so hits that arrive before activation do
		// nothing.
		if (tag == "Enemy" && ifTouch.tag == "EnemiesKiller") {
			Destroy (GroupDeath.gameObject);
		}
		
		if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState> ().Length >= 1) {
			
			// The attack value is read from a BulletState located with FindObjectOfType, not from
			// the collider that entered.
			GroupDeath.GetComponent<EyesBallMonsterBlue> ().HP -= FindObjectOfType<BulletState> ().BulletAtk;
			
			// Score is only awarded while a Player exists and its life is above zero.
			if (FindObjectsOfType<Player> ().Length >= 1 && FindObjectOfType<Player> ().life > 0) {
				FindObjectOfType<Player> ().score += 5;
			}
			
		} 
		if (tag == "Enemy" && ifTouch.tag == "SP_Bullet") {
			
			GroupDeath.GetComponent<EyesBallMonsterBlue> ().HP -= FindObjectOfType<SP_BulletState> ().BulletAtk;
			
			if (FindObjectsOfType<Player> ().Length >= 1 && FindObjectOfType<Player> ().life > 0) {
				FindObjectOfType<Player> ().score += 5;
			}
		}
		
		if (tag == "Enemy" && ifTouch.tag == "BOOM") {
			
			GroupDeath.GetComponent<EyesBallMonsterBlue> ().HP -= FindObjectOfType<BoomState> ().boomATK;
			
			if (FindObjectsOfType<Player> ().Length >= 1 && FindObjectOfType<Player> ().life > 0) {
				FindObjectOfType<Player> ().score += 5;
			}
		}
		
		// The 2P tags apply the same damage rule but credit Player2P instead of Player.
		if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P> ().Length >= 1) {
			
			GroupDeath.GetComponent<EyesBallMonsterBlue> ().HP -= FindObjectOfType<BulletState2P> ().BulletAtk;
			
			if (FindObjectsOfType<Player2P> ().Length >= 1 && FindObjectOfType<Player2P> ().life > 0) {
				FindObjectOfType<Player2P> ().score += 5;
			}
			
		} 
		if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P") {
			
			GroupDeath.GetComponent<EyesBallMonsterBlue> ().HP -= FindObjectOfType<SP_BulletState2P> ().BulletAtk;
			
			if (FindObjectsOfType<Player2P> ().Length >= 1 && FindObjectOfType<Player2P> ().life > 0) {
				FindObjectOfType<Player2P> ().score += 5;
			}
		}
		
		if (tag == "Enemy" && ifTouch.tag == "BOOM2P") {
			
			GroupDeath.GetComponent<EyesBallMonsterBlue> ().HP -= FindObjectOfType<BoomState2P> ().boomATK;
			
			if (FindObjectsOfType<Player2P> ().Length >= 1 && FindObjectOfType<Player2P> ().life > 0) {
				FindObjectOfType<Player2P> ().score += 5;
			}
		}
	}
}
