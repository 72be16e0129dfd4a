/*
 * Runs one gun enemy that sets its toughness from the chosen difficulty, fires bullets on a timer
 * at a randomly picked angle, and loses HP to player shots. Start reads HP and fire interval from
 * the persistent difficulty object. Each Update checks for death, checks whether any RightGun
 * remains, picks an angle, then advances the fire timer. A kill awards 3000 to each living player
 * and each hit awards 2 to the shooter's side. Once no RightGun exists, a one-time enrage halves
 * the interval and doubles the remaining HP.
 */
using UnityEngine;

public class LeftGun : MonoBehaviour {
	int HP;

	public GameObject EnemyDeath;
	public GameObject EnemyBullet;

	float countShootDelay;
	float countShootFinish;
	/// <summary>
	/// Indexed by a random 0 to 5 each frame, so the array needs at least six entries.
	/// </summary>
	public float[] shootAngles;
	Quaternion rotChange;

	/// <summary>
	/// Guards the enrage so halving and doubling happen once, not every frame after the other gun
	/// is gone.
	/// </summary>
	bool crazyMode;

	void Start () {
		// Difficulty 0 to 3 map to rising HP and shorter intervals. With no such object or another
		// value, HP stays 0 and the first Update destroys the gun.
		if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1){
			if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2){
				HP = 350;
				countShootFinish = 0.85f;
			}else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1){
				HP = 250;
				countShootFinish = 1.35f;
			}else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0){
				HP = 100;
				countShootFinish = 2f;
			}

			if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3){
				HP = 420;
				countShootFinish = 0.7f;
			}
		}
		countShootDelay = 0;
		crazyMode = false;
	}
	

	void Update () {
		if(HP <= 0){
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs
			// once.
			Instantiate(EnemyDeath,transform.position,transform.rotation);
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0){
				FindObjectOfType<Player>().score += 3000;
			}
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0){
				FindObjectOfType<Player2P>().score += 3000;
			}
			Destroy(gameObject);
		}

		// Example: on difficulty 1 the interval drops from 1.35 to 0.675 seconds, and HP doubles
		// from whatever is left, not from the starting 250.
		if(FindObjectsOfType<RightGun>().Length <= 0 && !crazyMode){
			crazyMode = true;
			countShootFinish /= 2;
			HP *= 2;
		}

		// The integer overload of Random.Range excludes its upper bound, so this picks 0 to 5.
		RandomChangeAngles(Random.Range(0,6));

		Shoot();
	}

	void RandomChangeAngles(int ramdonNumber){
		if(ramdonNumber == 0){
			rotChange = Quaternion.Euler(this.transform.rotation.x,this.transform.rotation.y,this.transform.rotation.z + shootAngles[0]);
		}

		if(ramdonNumber == 1){
			rotChange = Quaternion.Euler(this.transform.rotation.x,this.transform.rotation.y,this.transform.rotation.z + shootAngles[1]);
		}

		if(ramdonNumber == 2){
			rotChange = Quaternion.Euler(this.transform.rotation.x,this.transform.rotation.y,this.transform.rotation.z + shootAngles[2]);
		}

		if(ramdonNumber == 3){
			rotChange = Quaternion.Euler(this.transform.rotation.x,this.transform.rotation.y,this.transform.rotation.z + shootAngles[3]);
		}

		if(ramdonNumber == 4){
			rotChange = Quaternion.Euler(this.transform.rotation.x,this.transform.rotation.y,this.transform.rotation.z + shootAngles[4]);
		}

		if(ramdonNumber == 5){
			rotChange = Quaternion.Euler(this.transform.rotation.x,this.transform.rotation.y,this.transform.rotation.z + shootAngles[5]);
		}

		if(ramdonNumber == 6){
			rotChange = Quaternion.Euler(this.transform.rotation.x,this.transform.rotation.y,this.transform.rotation.z + shootAngles[6]);
		}
	}

	void Shoot(){
		countShootDelay += Time.deltaTime;
		// The counter resets to 0 rather than subtracting the interval, so any overshoot past the
		// threshold is dropped.
		if(countShootDelay > countShootFinish){
			Instantiate(EnemyBullet,transform.position,rotChange);
			countShootDelay = 0;
		}
	}
	
	void OnTriggerEnter2D(Collider2D ifTouch){
		if(ifTouch.tag == "Bullet"){
			// Damage comes from whichever BulletState FindObjectOfType returns, not from the
			// collider that hit.
			HP -= FindObjectOfType<BulletState>().BulletAtk;
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0){
				FindObjectOfType<Player>().score += 2;
			}
		}

		if(ifTouch.tag == "SP_Bullet"){
			HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0){
				FindObjectOfType<Player>().score += 2;
			}
		}

		if(ifTouch.tag == "BOOM"){
			HP -= FindObjectOfType<BoomState>().boomATK;
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0){
				FindObjectOfType<Player>().score += 2;
			}
		}

		if(ifTouch.tag == "Bullet2P"){
			HP -= FindObjectOfType<BulletState2P>().BulletAtk;
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0){
				FindObjectOfType<Player2P>().score += 2;
			}
		}

		if(ifTouch.tag == "SP_Bullet2P"){
			HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0){
				FindObjectOfType<Player2P>().score += 2;
			}
		}
		
		if(ifTouch.tag == "BOOM2P"){
			HP -= FindObjectOfType<BoomState2P>().boomATK;
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0){
				FindObjectOfType<Player2P>().score += 2;
			}
		}
	}
}
