/*
 * Passes hits on a separate collider to the SpiderMonster on spiderMonster. Ground contact drops
 * it back to state 0, an EnemiesKiller removes it, and each player projectile lowers its HP and
 * gives the matching living player one point. Damage is read from an instance of the projectile's
 * state type found in the scene, not from the collider that hit.
 */
using UnityEngine;

public class SpiderMonsterAttackZone : MonoBehaviour
{
	public GameObject spiderMonster;
	// Use this for initialization
	private void Start ()
	{
	
	}
	
	// Update is called once per frame
	private void Update ()
	{
	
	}
	
	private void  OnTriggerEnter2D (Collider2D ifTouch)
	{
		// Only actionStatus is reset here; timers and velocity are left to SpiderMonster.
		if (ifTouch.tag == "Solid" || ifTouch.tag == "OneWay") {
			spiderMonster.GetComponent<SpiderMonster> ().actionStatus = 0;
		}
		// The kill and damage checks all require this zone to be tagged Enemy.
		if (tag == "Enemy" && ifTouch.tag == "EnemiesKiller") {
			Destroy (spiderMonster.gameObject);
		}
		
		// 1P projectiles score for Player, each only while that player's life is above 0.
		if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState> ().Length >= 1) {
			spiderMonster.GetComponent<SpiderMonster> ().HP -= FindObjectOfType<BulletState> ().BulletAtk;
			
			if (FindObjectsOfType<Player> ().Length >= 1) {
				if (FindObjectOfType<Player> ().life > 0)
					FindObjectOfType<Player> ().score += 1;
			}
		}
		if (tag == "Enemy" && ifTouch.tag == "SP_Bullet") {
			spiderMonster.GetComponent<SpiderMonster> ().HP -= FindObjectOfType<SP_BulletState> ().BulletAtk;
			
			if (FindObjectsOfType<Player> ().Length >= 1) {
				if (FindObjectOfType<Player> ().life > 0)
					FindObjectOfType<Player> ().score += 1;
			}
		}
		if (tag == "Enemy" && ifTouch.tag == "BOOM") {
			spiderMonster.GetComponent<SpiderMonster> ().HP -= FindObjectOfType<BoomState> ().boomATK;
			
			if (FindObjectsOfType<Player> ().Length >= 1) {
				if (FindObjectOfType<Player> ().life > 0)
					FindObjectOfType<Player> ().score += 1;
			}
		}
		
		// Mirrors the 1P branches for the projectiles of Player2P.
		if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P> ().Length >= 1) {
			spiderMonster.GetComponent<SpiderMonster> ().HP -= FindObjectOfType<BulletState2P> ().BulletAtk;
			
			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				if (FindObjectOfType<Player2P> ().life > 0)
					FindObjectOfType<Player2P> ().score += 1;
			}
		}
		if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P") {
			spiderMonster.GetComponent<SpiderMonster> ().HP -= FindObjectOfType<SP_BulletState2P> ().BulletAtk;
			
			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				if (FindObjectOfType<Player2P> ().life > 0)
					FindObjectOfType<Player2P> ().score += 1;
			}
		}
		if (tag == "Enemy" && ifTouch.tag == "BOOM2P") {
			spiderMonster.GetComponent<SpiderMonster> ().HP -= FindObjectOfType<BoomState2P> ().boomATK;
			
			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				if (FindObjectOfType<Player2P> ().life > 0)
					FindObjectOfType<Player2P> ().score += 1;
			}
		}
	}
} // End of class
