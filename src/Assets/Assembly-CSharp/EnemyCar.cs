/*
 * Drives a ground enemy car that rolls left, halts once to fire at a player, and then drives off
 * for good. Start tunes HP, speed and fire interval from DontDestroyPlayerSelected's
 * difficultyStatus and selected, then derives three HP thresholds from the result. Update runs
 * every frame through death, damage stage, target choice, sensor tests, the stop-and-shoot cycle,
 * velocity and animator parameters. The three range colliders decide which of three muzzle
 * transforms each bullet leaves from.
 */
using UnityEngine;
using XInputDotNetPure;

public class EnemyCar : MonoBehaviour {
	private Rigidbody2D myBody;
	private BoxCollider2D myBox2D;
	
	/// <summary>
	/// Every Animator under this object; Animate writes the same four parameters to each one.
	/// </summary>
	private Animator[] animators;
	
	public GameObject carBullet, carDeath;
	
	public Transform sensor90f_Position, sensor65f_Position, sensor35f_Position;
	
	public BoxCollider2D sensor90f_Rage, sensor65f_Rage, sensor35f_Rage;
	
	private Transform finalShootPoint;
	
	public Transform[] CarDeathPosition;
	
	public float HP;
	
	/// <summary>
	/// Thresholds at 75%, 50% and 25% of starting HP; with HP 390 they are 292.5, 195 and 97.5.
	/// </summary>
	private float originHP, HPstatus75, HPstatus50, HPstatus25;
	
	public float moveSpeed;
	
	private float originSpeed;
	
	private float countShootDelay;
	
	public float shootDelayTime;
	
	public bool isStop;
	
	/// <summary>
	/// Set when the stop-and-shoot pause ends, so the car never stops a second time.
	/// </summary>
	private bool finishGO;
	
	public float stopDelayTime, letGoDelayTime;
	
	private float countStopDelay;
	
	/// <summary>
	/// Damage stage counted down from 3 to 0 and passed to the animators as "HPofStatus".
	/// </summary>
	private int HPofStatus;
	
	private bool is90F, is65F, is35F;
	
	private bool follow1P;
	
	void Start () {
		myBody = GetComponent<Rigidbody2D>();
		myBox2D = GetComponent<BoxCollider2D>();
		animators = GetComponentsInChildren<Animator>();
		
		// Without a DontDestroyPlayerSelected object, HP, moveSpeed and shootDelayTime keep their
		// Inspector values; difficultyStatus 3 ignores selected.
		if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1) {
			if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2) {
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0) {
					HP = 390;
					moveSpeed = 1.9f;
					shootDelayTime = 2.1f;
				}
				else {
					HP = 440;
					moveSpeed = 2f;
					shootDelayTime = 1.85f;
				}
			}
			
			else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1) {
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0) {
					HP = 280;
					moveSpeed = 1.8f;
					shootDelayTime = 2.25f;
				}
				else {
					HP = 340;
					moveSpeed = 1.95f;
					shootDelayTime = 2.0f;
				}
			}
			
			else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0) {
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0) {
					HP = 100;
					moveSpeed = 1.8f;
					shootDelayTime = 2.4f;
				}
				else {
					HP = 120;
					moveSpeed = 1.9f;
					shootDelayTime = 2.1f;
				}
			}
			
			else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3) {
				HP = 500;
				moveSpeed = 2.3f;
				shootDelayTime = 1f;
			}
		}
		
		// Thresholds are derived after the difficulty override, so they scale with the HP actually
		// used.
		originHP = HP;
		HPstatus75 = originHP - ((originHP * 25) / 100);
		HPstatus50 = originHP / 2;
		HPstatus25 = originHP - ((originHP * 75) / 100);
		originSpeed = moveSpeed;
		countShootDelay = 0;
		countStopDelay = 0;
		finishGO = false;
		HPofStatus = 3;

		if(FindObjectsOfType<Player2P>().Length >= 1) {
			// Random.Range with ints excludes 4 and returns 0 to 3, so RandomFollowPlayer picks
			// player one on 0 or 1, an even split.
			RandomFollowPlayer(Random.Range(0, 4));
		}
		
		else {
			follow1P = true;
		}
	}
	
	void Update () {
		// Nine carDeath effects spawn here, so CarDeathPosition needs at least nine entries
		// whenever carDeath is set; each present player whose life is above 0 gets 800 points.
		if(HP <= 0) {
			if(carDeath != null) {
				Instantiate(carDeath, CarDeathPosition[0].position, transform.rotation);
				Instantiate(carDeath, CarDeathPosition[1].position, transform.rotation);
				Instantiate(carDeath, CarDeathPosition[2].position, transform.rotation);
				Instantiate(carDeath, CarDeathPosition[3].position, transform.rotation);
				Instantiate(carDeath, CarDeathPosition[4].position, transform.rotation);
				Instantiate(carDeath, CarDeathPosition[5].position, transform.rotation);
				Instantiate(carDeath, CarDeathPosition[6].position, transform.rotation);
				Instantiate(carDeath, CarDeathPosition[7].position, transform.rotation);
				Instantiate(carDeath, CarDeathPosition[8].position, transform.rotation);
			}
			
			if(FindObjectsOfType<Player>().Length >= 1) {
				if(FindObjectOfType<Player>().life > 0) {
					FindObjectOfType<Player>().score += 800;
				}
			}
			
			if(FindObjectsOfType<Player2P>().Length >= 1) {
				if(FindObjectOfType<Player2P>().life > 0) {
					FindObjectOfType<Player2P>().score += 800;
				}
			}
			
			Destroy(gameObject);
		}
		
		else if(HP < HPstatus25 && HPofStatus == 1) {
			HPofStatus -= 1;
		}
		
		else if(HP < HPstatus50 && HPofStatus == 2) {
			HPofStatus -= 1;
		}
		
		else if(HP < HPstatus75 && HPofStatus == 3) {
			HPofStatus -= 1;
		}
		
		//---follow 1p or 2p---
		//---check 2p is death or not---
		if(FindObjectsOfType<Player2P>().Length >= 1) {
			if(!follow1P && FindObjectOfType<Player2P>().isDeath2P == true) {
				follow1P = true;
			}
			
			else if(follow1P && FindObjectOfType<Player>().isDeath == true) {
				follow1P = false;
			}
		}
		
		//---if end game alone---
		else if(FindObjectsOfType<Player2P>().Length <= 0) {
			follow1P = true;
		}
		
		// The target's position is tested against all three range colliders, which requires a
		// Player in the scene while following player one.
		if(follow1P == true) {
			is90F = sensor90f_Rage.OverlapPoint(FindObjectOfType<Player>().transform.position);
			is65F = sensor65f_Rage.OverlapPoint(FindObjectOfType<Player>().transform.position);
			is35F = sensor35f_Rage.OverlapPoint(FindObjectOfType<Player>().transform.position);
		}
		
		else {
			is90F = sensor90f_Rage.OverlapPoint(FindObjectOfType<Player2P>().transform.position);
			is65F = sensor65f_Rage.OverlapPoint(FindObjectOfType<Player2P>().transform.position);
			is35F = sensor35f_Rage.OverlapPoint(FindObjectOfType<Player2P>().transform.position);
		}
		
		GetFinalShootPoint();
		
		// Phase one: drive until countStopDelay passes stopDelayTime, then zero the speed and
		// reset the counter for phase two.
		if(!isStop && !finishGO) {
			countStopDelay += Time.deltaTime;
			
			if(countStopDelay > stopDelayTime) {
				isStop = true;
				moveSpeed = 0;
				countStopDelay = 0;
				
				myBody.velocity = new Vector2(0, 0);
			}
		}
		
		// Phase two: fire a carBullet each time countShootDelay passes shootDelayTime, and leave
		// once countStopDelay passes letGoDelayTime; for example, 2.1 and 5 give shots at about
		// 2.1 s and 4.2 s before leaving.
		if(isStop) {
			countShootDelay += Time.deltaTime;
			countStopDelay += Time.deltaTime;
			
			if(countShootDelay > shootDelayTime) {
				Instantiate(carBullet, finalShootPoint.position, finalShootPoint.rotation);
				countShootDelay = 0;
			}
			
			if(countStopDelay > letGoDelayTime) {
				isStop = false;
				finishGO = true;
				moveSpeed = originSpeed;
				countStopDelay = 0;
			}
		}
		
		// Velocity is rewritten every frame with a vertical part of 0; while stopped, moveSpeed is
		// 0.
		myBody.velocity = new Vector2(-moveSpeed, 0);
	
		Animate();
	}
	
	private void GetFinalShootPoint() {
		// When several sensors overlap, 90 wins, then 35; 65 is used when only it matches or none
		// match.
		if(is90F == true) {
			finalShootPoint = sensor90f_Position;
		}
		
		else if(is35F == true) {
			finalShootPoint = sensor35f_Position;
		}
		
		else {
			finalShootPoint = sensor65f_Position;
		}
	}
	
	private void RandomFollowPlayer(int randomNumber) {
		if(randomNumber < 2) {
			follow1P = true;
		}
		
		else {
			follow1P = false;
		}
	}
	
	private void Animate() {
		for(int a = 0; a < animators.Length; a++) {
			animators[a].SetInteger("HPofStatus", HPofStatus);
			animators[a].SetBool("is90F", is90F);
			animators[a].SetBool("is65F", is65F);
			animators[a].SetBool("is35F", is35F);
		}
	}
}
