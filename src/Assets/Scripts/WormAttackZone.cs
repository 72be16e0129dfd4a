/*
 * Acts as the worm's damage hitbox. When this object is tagged Enemy, each entering bullet, SP
 * bullet or bomb from player one or two lowers the linked Worm's HP and gives that player 3 points
 * while alive. Damage comes from a component of the matching type found in the scene with
 * FindObjectOfType. Contact with EnemiesKiller, on entry or while overlapping, destroys the worm.
 */
using UnityEngine;

public class WormAttackZone : MonoBehaviour {
	
	public GameObject worm;
	
	
	void Start () {
	
	}
	
	
	void Update () {
	
	}
	
	void OnTriggerEnter2D(Collider2D ifTouch){
		//1P
		if(tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1){
			worm.GetComponent<Worm>().HP -= FindObjectOfType<BulletState>().BulletAtk;
			if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0){
				FindObjectOfType<Player>().score += 3;
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet"){
			worm.GetComponent<Worm>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
			if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0){
				FindObjectOfType<Player>().score += 3;
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "BOOM"){
			worm.GetComponent<Worm>().HP -= FindObjectOfType<BoomState>().boomATK;
			if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0){
				FindObjectOfType<Player>().score += 3;
			}
		}
		
		
		//2P
		if(tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1){
			worm.GetComponent<Worm>().HP -= FindObjectOfType<BulletState2P>().BulletAtk;
			if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0){
				FindObjectOfType<Player2P>().score += 3;
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet2P"){
			worm.GetComponent<Worm>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
			if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0){
				FindObjectOfType<Player2P>().score += 3;
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "BOOM2P"){
			worm.GetComponent<Worm>().HP -= FindObjectOfType<BoomState2P>().boomATK;
			if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0){
				FindObjectOfType<Player2P>().score += 3;
			}
		}
		//====
		
		if(ifTouch.tag == "EnemiesKiller"){
			Destroy(worm.gameObject);
		}
	}
	
	/// <summary>
	/// Catches an EnemiesKiller that stays inside the zone after entering.
	/// </summary>
	void OnTriggerStay2D(Collider2D ifStay){
		if(ifStay.tag == "EnemiesKiller"){
			Destroy(worm.gameObject);
		}
	}
}
