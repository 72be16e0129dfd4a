/*
 * Drives a spider enemy that wakes when the camera trigger reaches it. It walks and runs along the
 * ground, turns at cliff edges, and starts a sprint or jump attack when a player is inside its
 * circle collider. actionStatus is the state shared by Update, the timed ReturnToStand calls, the
 * animators and SpiderMonsterAttackZone: 0 standing, 1 running, 2 sprint, 3 and 4 jumps. Attacks
 * cancel pending Invoke calls and set their own return to 0. vsp is extra vertical speed added to
 * the body's y velocity every frame.
 */
using UnityEngine;

public class SpiderMonster : MonoBehaviour
{
	private Rigidbody2D mybody;
	private Animator[] animators;
	private CircleCollider2D playerSensor;
	
	private bool scanDone;
	private bool scanDone2P;
	
	public GameObject spiderDeath;
	
	public Transform groundSensor;
	public bool onGround;
	
	public Transform cliffSensor;
	private bool isCliff;
	
	public LayerMask ground;
	
	public bool isON;
	
	public int actionStatus;
	public int HP;
	
	public float moveSpeed;
	public float jumpHeight;
	
	public bool jumped;
	
	public float gravity;
	public float vsp;
	
	private float countRunDelay;
	public float countRunTime;
	
	private float countActionDelay;
	public float countActionTime;
	
	private bool attackChance;
	private float countSprintDelay;
	private float countJumpADelay;
	// Use this for initialization
	private void Start ()
	{
		mybody = GetComponent<Rigidbody2D> ();
		animators = GetComponentsInChildren<Animator> ();
		playerSensor = GetComponent<CircleCollider2D> ();
		
		// HP and speed are set from the difficulty and the selected value. moveSpeed is negative,
		// so the spider first moves left; difficulty 2 with selected 0 keeps the inspector speed.
		if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
			if (FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 2) {
				if (FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {
					HP = 24;
				} else {
					HP = 30;
					moveSpeed = -14;
				}
			} else if (FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 1) {
				if (FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {
					HP = 16;
					moveSpeed = -9;
				} else {
					HP = 22;
					moveSpeed = -11;
				}
			} else if (FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 0) {
				if (FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {
					HP = 9;
					moveSpeed = -7;
				} else {
					HP = 13;
					moveSpeed = -10;
				}
			} else if (FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 3) {
				HP = 40;
				moveSpeed = -15.5f;
			}
		}
		
		
		
		countRunDelay = 0;
		countActionDelay = 0;
		
		attackChance = true;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		// On death it gives 1000 points to each living player and destroys itself; because Destroy
		// takes effect at the end of the frame, the rest of this frame still runs.
		if (HP <= 0) {
			if (spiderDeath != null) {
				Instantiate (spiderDeath, transform.position, transform.rotation);
			}
			
			if (FindObjectsOfType<Player> ().Length >= 1) {
				if (FindObjectOfType<Player> ().life > 0)
					FindObjectOfType<Player> ().score += 1000;
			} 
			
			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				if (FindObjectOfType<Player2P> ().life > 0)
					FindObjectOfType<Player2P> ().score += 1000;
			}
			
			Destroy (gameObject);
		}
		
		// A player counts as seen when their position lies inside this object's circle collider.
		if (FindObjectsOfType<Player> ().Length >= 1) {
			scanDone = playerSensor.OverlapPoint (FindObjectOfType<Player> ().transform.position);
		}
		if (FindObjectsOfType<Player2P> ().Length >= 1) {
			scanDone2P = playerSensor.OverlapPoint (FindObjectOfType<Player2P> ().transform.position);
		}
		
		// Both sensors probe a 0.01 radius on the ground layer; isCliff is true when there is
		// nothing under the front sensor.
		onGround = Physics2D.OverlapCircle (groundSensor.position, 0.01f, ground);
		isCliff = !Physics2D.OverlapCircle (cliffSensor.position, 0.01f, ground);
		
		if (isON) {
			countActionDelay += Time.deltaTime;
			
			// At an edge the spider stops, reverses its speed and mirrors itself in x.
			if (onGround && isCliff) {
				ReturnToStand ();
				moveSpeed = -moveSpeed;
				transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}
			
			// Random.Range(0, 5) gives 0 to 4. Rolls of 0 to 2 pick the sprint (2); rolls of 3 to
			// 4 pick a jump, 3 from standing and 4 from running.
			if (countActionDelay > countActionTime) {
				if (scanDone || scanDone2P) {
					if (actionStatus == 0) {
						RandomAttack (Random.Range (0, 5));
					} 
					if (actionStatus == 1) {
						RandomAttack2 (Random.Range (0, 5));
					}
					
					mybody.velocity = new Vector3 (0, 0, 0);
					
					countActionDelay = 0;
					countRunDelay = 0;
					
					// The attack state cancels this when its move starts.
					Invoke ("ReturnToStand", 1.2f);
				}
			}
			
			if (actionStatus == 0) {
				countRunDelay += Time.deltaTime;
				// After countRunTime of standing, the spider runs at moveSpeed for 0.8 s.
				if (countRunDelay > countRunTime) {
					actionStatus = 1;
					Invoke ("ReturnToStand", 0.8f);
					
					mybody.velocity = new Vector2 (moveSpeed, vsp);
				}
			} 
			
			if (actionStatus == 2) {
				countSprintDelay += Time.deltaTime;
				// attackChance lets each attack fire once. The sprint pushes at three times
				// moveSpeed and returns to standing after 1 s.
				if (countSprintDelay > 0.5f && attackChance) {
					CancelInvoke ();
					mybody.AddRelativeForce (Vector3.right * moveSpeed * 3, ForceMode2D.Impulse);
					
					countSprintDelay = 0;
					countRunDelay = 0;
					
					Invoke ("ReturnToStand", 1f);
					attackChance = false;
				}
			} 
			
			if (actionStatus == 3) {
				countJumpADelay += Time.deltaTime;
				if (countJumpADelay > 0.2f && attackChance) {
					CancelInvoke ();
					
					// The launch takes a sevenfold gravity step at once; for example, gravity 10
					// with 0.02 s frames makes vsp -1.4.
					vsp -= gravity * 7 * Time.deltaTime;
					
					mybody.AddRelativeForce (Vector3.right * moveSpeed / 2, ForceMode2D.Impulse);
					mybody.AddRelativeForce (Vector3.up * jumpHeight, ForceMode2D.Impulse);
					
					countJumpADelay = 0;
					countRunDelay = 0;
					
					jumped = true;
					attackChance = false;
				}
				
				if (onGround && jumped && vsp < -0.1f) {
					ReturnToStand ();
				}
			} 
			
			if (actionStatus == 4) {
				countJumpADelay += Time.deltaTime;
				if (countJumpADelay > 0.2f && attackChance) {
					CancelInvoke ();
					
					vsp -= gravity * 7 * Time.deltaTime;
					
					// The same as state 3, but with one eighth of moveSpeed forward instead of
					// half.
					mybody.AddRelativeForce (Vector3.right * moveSpeed / 8, ForceMode2D.Impulse);
					mybody.AddRelativeForce (Vector3.up * jumpHeight, ForceMode2D.Impulse);
					
					countJumpADelay = 0;
					countRunDelay = 0;
					
					jumped = true;
					attackChance = false;
				}
				
				if (onGround && jumped && vsp < -0.1f) {
					ReturnToStand ();
				}
			}
		}
		
		
		// Outside a jump, vsp is reset every frame; during one it falls by gravity per second.
		if (jumped && !onGround) {
			vsp -= gravity * Time.deltaTime;
		} else {
			vsp = 0;
		}
		
		mybody.velocity = new Vector2 (mybody.velocity.x, mybody.velocity.y + vsp);
		
		Animate ();
	}
	
	private void ReturnToStand ()
	{
		// Clears every timer and jump flag and stops the body, so any state can end here.
		actionStatus = 0;
		
		countRunDelay = 0;
		countSprintDelay = 0;
		countJumpADelay = 0;
		
		jumped = false;
		attackChance = true;
		
		vsp = 0;
		mybody.velocity = new Vector2 (0, 0);
	} // 一律回到站姿
	
	/// <summary>
	/// Used from standing; RandomAttack2, used from running, differs only in choosing state 4.
	/// </summary>
	private void RandomAttack (int RandomNumber)
	{
		CancelInvoke ();
		
		if (RandomNumber <= 2) {
			actionStatus = 2;
		}
		if (RandomNumber >= 3) {
			actionStatus = 3;
		}
	}
	
	private void RandomAttack2 (int RandomNumber)
	{
		CancelInvoke ();
		
		if (RandomNumber <= 2) {
			actionStatus = 2;
		}
		if (RandomNumber >= 3) {
			actionStatus = 4;
		}
	}
	
	private void Animate ()
	{
		for (int a=0; a<animators.Length; a++) {
			animators [a].SetBool ("isON", isON);
			animators [a].SetInteger ("ActionStatus", actionStatus);
		}
	}
	
	/// <summary>
	/// Only a trigger tagged MainCamera wakes the spider; nothing in this class turns it off again.
	/// </summary>
	private void  OnTriggerEnter2D (Collider2D ifTouch)
	{
		if (ifTouch.tag == "MainCamera") {
			isON = true;
		}
	}
} // End of class
