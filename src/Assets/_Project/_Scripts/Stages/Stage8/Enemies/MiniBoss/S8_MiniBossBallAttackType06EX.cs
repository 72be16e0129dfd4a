/*
 * Runs a mini-boss ball that slides left while slowing down and firing single balls from random
 * shoot points, then speeds back up and fires one volley from every shoot point. actionStatus 0
 * covers the slowdown and the random shots, and 1 covers the constant-speed exit and the volley.
 * Damage arrives through OnTriggerEnter2D. Update checks HP first and destroys the ball, awarding
 * 100 points per living player, when its HP or the mini-boss's HP reaches zero or below.
 */
using UnityEngine;

public class S8_MiniBossBallAttackType06EX : MonoBehaviour
{
	Rigidbody2D mybody;
	public GameObject ballDeath, ballType06;
	public Transform[] shootPoint;
	public int actionStatus, HP; 
	public float moveSpeed;
	float originMoveSpeed, countShootDelay;
	public float countShootTime;
	float countLastShootDelay;
	// Use this for initialization
	void Start()
	{
		mybody = GetComponent<Rigidbody2D> ();
		if (FindObjectsOfType<S8_MiniBoss>().Length >= 1) {
			if (FindObjectOfType<S8_MiniBoss>().crazyMode == true) {
				// Crazy mode adds 10 HP and shortens the gap between random shots by 0.15 s.
				HP += 10;
				countShootTime -= 0.15f;
			}
		}
		originMoveSpeed = moveSpeed;
		countShootDelay = 0f;
		countLastShootDelay = 0f;
	}
	// Update is called once per frame
	void Update ()
	{
		//檢查破壞
		if ((FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss> ().HP <= 0) || HP <= 0) {
			//產生破壞時的煙火
			if (ballDeath != null) {
				Instantiate (ballDeath, transform.position, transform.rotation);
			}
			if (FindObjectsOfType<Player> ().Length >= 1 && FindObjectOfType<Player> ().life > 0) {
				FindObjectOfType<Player> ().score += 100; //好棒
			}
			if (FindObjectsOfType<Player2P> ().Length >= 1 && FindObjectOfType<Player2P> ().life > 0) {
				FindObjectOfType<Player2P> ().score += 100; //好棒
			}
			Destroy (this.gameObject);
		}
		if (actionStatus == 0) {
			// Speed drops by one unit per second; with moveSpeed 3 and countShootTime 0.5, the
			// ball slows down for 3 s and fires about six random shots.
			moveSpeed -= Time.deltaTime;
			mybody.velocity = new Vector2 (-moveSpeed, 0f);
			countShootDelay += Time.deltaTime;
			if (countShootDelay > countShootTime) {
				countShootDelay = 0f;
				// Integer Random.Range yields 0 to 8, so shootPoint needs at least nine entries.
				RandomShootDistance (Random.Range (0, 9));
			}
			if (moveSpeed <= 0) {
				// Restoring the original speed makes the ball leave at full speed in phase 1.
				moveSpeed = originMoveSpeed;
				actionStatus = 1;
			}
		} else if (actionStatus == 1) {
			countLastShootDelay += Time.deltaTime;
			mybody.velocity = new Vector2 (-moveSpeed, 0f);
			if (countLastShootDelay > 0.7f) {
				// Dropping the counter to -999 keeps it below 0.7 for nearly 1000 s, so the full
				// volley does not repeat in normal play.
				countLastShootDelay = -999f;
				for (int i = 0; i < shootPoint.Length; i++) {
					Instantiate (ballType06, shootPoint [i].position, shootPoint [i].rotation);
				}
			}
		}
	}
	/// <summary>
	/// Each case spawns one ballType06 at the shoot point whose index equals the number; values
	/// outside 0 to 8 spawn nothing.
	/// </summary>
	void RandomShootDistance(int randomNumber)
	{
		switch (randomNumber) {
		case 0:
			Instantiate (ballType06, shootPoint [0].position, shootPoint [0].rotation);
			break;
		case 1:
			Instantiate (ballType06, shootPoint [1].position, shootPoint [1].rotation);
			break;
		case 2:
			Instantiate (ballType06, shootPoint [2].position, shootPoint [2].rotation);
			break;
		case 3:
			Instantiate (ballType06, shootPoint [3].position, shootPoint [3].rotation);
			break;
		case 4:
			Instantiate (ballType06, shootPoint [4].position, shootPoint [4].rotation);
			break;
		case 5:
			Instantiate (ballType06, shootPoint [5].position, shootPoint [5].rotation);
			break;
		case 6:
			Instantiate (ballType06, shootPoint [6].position, shootPoint [6].rotation);
			break;
		case 7:
			Instantiate (ballType06, shootPoint [7].position, shootPoint [7].rotation);
			break;
		case 8:
			Instantiate (ballType06, shootPoint [8].position, shootPoint [8].rotation);
			break;
		}
	}
	void OnTriggerEnter2D(Collider2D ifTouch)
	{
		// Damage reads BulletAtk from the first matching component found in the scene, not from
		// the collider hit. Each counted hit gives the shooter's player one point while that
		// player has lives left, and hits only count while this object is tagged Enemy.
		if (tag == "Enemy" && ifTouch.tag == "Bullet") {
			if (FindObjectsOfType<BulletState>().Length >= 1) {
				HP -= FindObjectOfType<BulletState>().BulletAtk;
				if (FindObjectsOfType<Player> ().Length >= 1 && FindObjectOfType<Player> ().life > 0) {
					FindObjectOfType<Player> ().score += 1; 
				}
			}
		}
		if (tag == "Enemy" && ifTouch.tag == "SP_Bullet") {
			HP -= FindObjectOfType<SP_BulletState> ().BulletAtk;
			if (FindObjectsOfType<Player> ().Length >= 1 && FindObjectOfType<Player> ().life > 0) {
				FindObjectOfType<Player> ().score += 1; 
			}
		}
		if (tag == "Enemy" && ifTouch.tag == "BOOM") {
			HP -= FindObjectOfType<BoomState> ().boomATK;
			if (FindObjectsOfType<Player> ().Length >= 1 && FindObjectOfType<Player> ().life > 0) {
				FindObjectOfType<Player> ().score += 1; 
			}
		}
		if (tag == "Enemy" && ifTouch.tag == "Bullet2P") {
			if (FindObjectsOfType<BulletState2P>().Length >= 1) {
				HP -= FindObjectOfType<BulletState2P> ().BulletAtk;
				if (FindObjectsOfType<Player2P> ().Length >= 1 && FindObjectOfType<Player2P> ().life > 0) {
					FindObjectOfType<Player2P> ().score += 1; 
				}
			}
		}
		if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P") {
			HP -= FindObjectOfType<SP_BulletState2P> ().BulletAtk;
			if (FindObjectsOfType<Player2P> ().Length >= 1 && FindObjectOfType<Player2P> ().life > 0) {
				FindObjectOfType<Player2P> ().score += 1; 
			}
		}
		if (tag == "Enemy" && ifTouch.tag == "BOOM2P") {
			HP -= FindObjectOfType<BoomState2P> ().boomATK;
			if (FindObjectsOfType<Player2P> ().Length >= 1 && FindObjectOfType<Player2P> ().life > 0) {
				FindObjectOfType<Player2P> ().score += 1; 
			}
		}
	}
}
