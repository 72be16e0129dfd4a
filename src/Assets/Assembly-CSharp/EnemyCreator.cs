/*
 * Spawns copies of importEnemy at its own position on a timer while switched on, and keeps itself
 * and the template facing the tracked player. Trigger tags switch it on or off, or remove it.
 */
using UnityEngine;
using XInputDotNetPure;

public class EnemyCreator : MonoBehaviour {
	public GameObject importEnemy;
	
	public float enemyShootPower, enemyJumpPower;
	
	public float createEnemiesDelay;
	
	public bool isON;
	
	private int scale;
	
	private float enemyShootDelay;
	
	void Update () {
		if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().isDeath == true) {
			// Scaling the x difference by 10000 before the int cast keeps offsets down to 0.0001
			// signed; a player at 5 with the spawner at 3 gives 20000, clamped to 1, so scale x
			// becomes -1.
			scale = Mathf.Clamp((int) (FindObjectOfType<Player2P>().transform.position.x * 10000 - transform.position.x * 10000), -1, 1);
		}
		
		else {
			scale = Mathf.Clamp((int) (FindObjectOfType<Player>().transform.position.x * 10000 - transform.position.x * 10000), -1, 1);
		}
		
		transform.localScale = new Vector3(-scale, 1, 1);
		// Setting importEnemy's scale makes later Instantiate copies start with the same facing.
		importEnemy.transform.localScale = new Vector3(-scale, 1, 1);
		
		if(isON) {
			Invoke("EnemyShoot", 0.1f);
		}
	}
	
	void EnemyShoot() {
		if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1) {
			if(!FindObjectOfType<DontDestroyPlayerSelected>().isStop) {
				enemyShootDelay += Time.deltaTime;
			}	
		}
		
		if(enemyShootDelay >= createEnemiesDelay) {
			Instantiate(importEnemy, transform.position, transform.rotation);
			enemyShootDelay = 0;
			// RamdomNumber presets the counter: 0 or 1 give 0, 2 gives 4, 3 gives 2; with
			// createEnemiesDelay 6, the next spawn follows 6, 2 or 4 counted seconds.
			RamdomNumber(Random.Range(0, 4));				
		}
	}
	
	void RamdomNumber(int randomNumber) {
		if(randomNumber <= 1) {
			enemyShootDelay = 0;
		}
		
		if(randomNumber >= 3) {
			enemyShootDelay = 2;
		}
		
		if(randomNumber == 2) {
			enemyShootDelay = 4;
		}
	}
	
	void OnTriggerEnter2D(Collider2D ifTouch) {
		if(ifTouch.tag == "MainCamera") {
			isON = false;
		}
		
		if(ifTouch.tag == "EnemyCreatorON") {
			isON = true;
		}
		
		if(ifTouch.tag == "EnemyCreatorOFF") {
			Destroy(gameObject);
		}
	}
}
