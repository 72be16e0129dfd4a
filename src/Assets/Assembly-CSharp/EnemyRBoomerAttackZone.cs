/*
 * Passes hits on a separate hitbox to the linked EnemyRBoomer's HP and gives the shooter's player
 * one point per hit while that player's life is above 0. Damage comes from the first BulletState,
 * SP_BulletState, BoomState or 2P counterpart found in the scene, not from the colliding object
 * itself.
 */
using UnityEngine;
using XInputDotNetPure;

public class EnemyRBoomerAttackZone : MonoBehaviour {
	public GameObject enemyRBoomer;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Once the boomer's HP is 0 or less, the zone drops its Enemy tag, which disables the
		// three player-one branches below.
		if(enemyRBoomer.GetComponent<EnemyRBoomer>().HP <= 0) {
			tag = "Untagged";
		}
	}
	
	void OnTriggerEnter2D(Collider2D ifTouch) {		
		// Player-one bullet hits count only when a BulletState exists in the scene.
		if(tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1) {			
			enemyRBoomer.GetComponent<EnemyRBoomer>().HP -= FindObjectOfType<BulletState>().BulletAtk;
			
			if(FindObjectsOfType<Player>().Length >= 1) {
				if(FindObjectOfType<Player>().life > 0) {
					FindObjectOfType<Player>().score += 1;
				}
			}
		}
		
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet") {
			enemyRBoomer.GetComponent<EnemyRBoomer>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
			
			if(FindObjectsOfType<Player>().Length >= 1) {
				if(FindObjectOfType<Player>().life > 0) {
					FindObjectOfType<Player>().score += 1;
				}
			}
		}
		
		if(tag == "Enemy" && ifTouch.tag == "BOOM") {
			enemyRBoomer.GetComponent<EnemyRBoomer>().HP -= FindObjectOfType<BoomState>().boomATK;
			
			if(FindObjectsOfType<Player>().Length >= 1) {
				if(FindObjectOfType<Player>().life > 0) {
					FindObjectOfType<Player>().score += 1;
				}
			}
		}
		
		//---2p---
		if(ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1) {
			enemyRBoomer.GetComponent<EnemyRBoomer>().HP -= FindObjectOfType<BulletState2P>().BulletAtk;
			
			if(FindObjectsOfType<Player2P>().Length >= 1) {
				if(FindObjectOfType<Player2P>().life > 0) {
					FindObjectOfType<Player2P>().score += 1;
				}
			}
		}
		
		if(ifTouch.tag == "SP_Bullet2P") {
			enemyRBoomer.GetComponent<EnemyRBoomer>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
			
			if(FindObjectsOfType<Player2P>().Length >= 1) {
				if(FindObjectOfType<Player2P>().life > 0) {
					FindObjectOfType<Player2P>().score += 1;
				}
			}
		}
		
		if(ifTouch.tag == "BOOM2P") {
			enemyRBoomer.GetComponent<EnemyRBoomer>().HP -= FindObjectOfType<BoomState2P>().boomATK;
			
			if(FindObjectsOfType<Player2P>().Length >= 1) {
				if(FindObjectOfType<Player2P>().life > 0) {
					FindObjectOfType<Player2P>().score += 1;
				}
			}
		}
	}
}
