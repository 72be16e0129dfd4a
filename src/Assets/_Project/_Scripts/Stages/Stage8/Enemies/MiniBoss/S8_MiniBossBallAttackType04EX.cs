/*
 * Runs a mini-boss ball that waits in place, splits into four branch projectiles, and then flies
 * left, taking damage from both players' shots once it is tagged Enemy. Update checks for
 * destruction first, then advances actionStatus from 0 to 1 on the countStartMoveDelay timer and
 * copies actionStatus to every child Animator. OnTriggerEnter2D lowers HP. The next Update turns
 * HP at or below zero, or the mini-boss's HP dropping to zero, into a death effect, 150 points per
 * living player and destruction.
 */
using UnityEngine;

public class S8_MiniBossBallAttackType04EX : MonoBehaviour
{
	Rigidbody2D mybody;
	[HideInInspector]Animator[] animators;
	public GameObject ballDeath, ballTypeUp1, ballTypeUp2, ballTypeDown1, ballTypeDown2;
	public int actionStatus, HP; 
	public float moveSpeed;
	float countStartMoveDelay;
	public float countStartMoveTime;
	// Use this for initialization
	void Start()
	{
		mybody = GetComponent<Rigidbody2D> ();
		animators = GetComponentsInChildren<Animator> ();
		// Starting 0.4 s below zero stretches the first wait: with countStartMoveTime 1, the split
		// comes at 1.4 s and, after the reset, leftward movement begins at 2.4 s.
		countStartMoveDelay = -0.4f;
		if (FindObjectsOfType<S8_MiniBoss>().Length >= 1) {
			if (FindObjectOfType<S8_MiniBoss>().crazyMode == true) {
				moveSpeed *= 2f;
			}
		}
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
				FindObjectOfType<Player> ().score += 150; //好棒
			}
			if (FindObjectsOfType<Player2P> ().Length >= 1 && FindObjectOfType<Player2P> ().life > 0) {
				FindObjectOfType<Player2P> ().score += 150; //好棒
			}
			Destroy (this.gameObject);
		}
		if (actionStatus == 0) {
			countStartMoveDelay += Time.deltaTime;
			if (countStartMoveDelay > countStartMoveTime) {
				countStartMoveDelay = 0f;
				//應該要產生分支
				Instantiate (ballTypeUp1, transform.position, transform.rotation);
				Instantiate (ballTypeUp2, transform.position, transform.rotation);
				Instantiate (ballTypeDown1, transform.position, transform.rotation);
				Instantiate (ballTypeDown2, transform.position, transform.rotation);
				// Hits are only counted while the tag is Enemy, so setting it here makes the ball
				// damageable from the moment it splits.
				tag = "Enemy";
				actionStatus = 1;
			}
		} else if (actionStatus == 1) {
			// The counter restarts at zero after the split, so the ball holds still for another
			// countStartMoveTime before moving.
			countStartMoveDelay += Time.deltaTime;
			if (countStartMoveDelay > countStartMoveTime) {
				mybody.velocity = new Vector2 (-moveSpeed, 0f);
			}
		}
		Animate ();
	}
	void Animate()
	{
		for (int i = 0; i < animators.Length; i++) {
			animators [i].SetInteger ("ActionStatus", actionStatus);
		}
	}
	void OnTriggerEnter2D(Collider2D ifTouch)
	{
		// Damage comes from the first BulletState found in the scene rather than from the collider
		// touched. Each counted hit also gives the owning player one point while that player has
		// lives left.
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
