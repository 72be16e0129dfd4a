/*
 * Runs a walking bomber enemy that patrols ground and explodes when its HP runs out or player one
 * enters its trigger circle. Start tunes HP and speed from the difficulty settings and holds the
 * enemy still until the main camera's trigger reaches it. Update senses walls, ground and cliffs,
 * turns at walls and edges, and sets velocity. Once primed, it freezes, drops its tag, and after
 * one second ReadyToBOOM spawns blasts, adds score and destroys it.
 */
using UnityEngine;
using XInputDotNetPure;

public class EnemyRBoomer : MonoBehaviour {
	public int HP;
	
	public GameObject EnemyBoomerDie;
	
	private BoxCollider2D myBox2D;
	
	public bool isON;
	
	//---gravity---
	public float gravity;
	/// <summary>
	/// Vertical speed added to the body's current y velocity each frame; GetGravity is the method
	/// here that changes it.
	/// </summary>
	private float vsp;
	private bool onGround;
	/// <summary>
	/// While true, onGround and cliffAhead keep their last sensed values; CircleReturn clears it.
	/// </summary>
	private bool Jumped;
	
	//---check ground---
	public Transform groundSensor;
	
	//---check forward cliff---
	private bool cliffAhead;
	public Transform cliffSensor;
	
	//---check wall---
	private bool touchWall;
	public Transform wallSensor;
	
	//---layermask---
	public LayerMask wall, ground;
	
	//---anim---
	private Rigidbody2D myBody;
	private Animator[] myAnimator;
	
	//---props---
	public float moveSpeed;
	private float originSpeed;
	public float jumpHeight;
	
	//---face forward cliff---
	private bool reacted;
	
	//---boom ready check---
	public CircleCollider2D readyBoomSensor;
	private bool boomScanDone;
	public bool readyToBoom;
	public Transform[] boomPosition;

	void Start () {
		myAnimator = GetComponentsInChildren<Animator>();
		myBody = GetComponent<Rigidbody2D>();
		myBox2D = GetComponent<BoxCollider2D>();
		
		if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1) {
			if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2) {
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0) {
					HP = 4;
					moveSpeed = 3;
				}
				
				else {
					HP = 5;
					moveSpeed = 3.2f;
				}
			}
			
			else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1) {
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0) {
					HP = 3;
					moveSpeed = 2.4f;
				}
				
				else {
					HP = 3;
					moveSpeed = 2.8f;
				}
			}
			
			else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0) {
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0) {
					HP = 2;
					moveSpeed = 2f;
				}
				
				else {
					HP = 3;
					moveSpeed = 2.3f;
				}
			}
			
			else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3) {
				HP = 6;
				moveSpeed = 4;
			}
		}
		
		// The tuned speed is stored before it may be zeroed, so the camera trigger can restore it.
		originSpeed = moveSpeed;
		
		if(!isON) {
			moveSpeed = 0;
		}
		
		Jumped = false;
	}
	
	// Update is called once per frame
	void Update () {
		boomScanDone = readyBoomSensor.OverlapPoint(FindObjectOfType<Player>().transform.position);
		
		// && binds tighter than ||, so this reads HP <= 0 or (player inside readyBoomSensor and
		// still tagged "Player"); movement below is skipped once readyToBoom is set.
		if(HP <= 0 || boomScanDone == true && FindObjectOfType<Player>().tag == "Player") {
			readyToBoom = true;
			Jumped = true;
			tag = "Untagged";
			myBody.velocity = new Vector2(0, 0);
			Invoke("ReadyToBOOM", 1);
		}
		
		if(readyToBoom == false && isON) {
			// Radii are 0.1 for the wall and cliff points and 0.4 for the ground point, each
			// tested against its LayerMask.
			touchWall = Physics2D.OverlapCircle(wallSensor.position, 0.1f, wall);
			
			if(Jumped == false) {
				onGround = Physics2D.OverlapCircle(groundSensor.position, 0.4f, ground);
				
				cliffAhead = !Physics2D.OverlapCircle(cliffSensor.position, 0.1f, ground);
			}
			
			if(touchWall || cliffAhead) {
				// Flipping x turns the enemy around; scale x 1 makes the velocity below
				// -moveSpeed, moving left.
				transform.localScale = new Vector3(-transform.localScale.x, 1, 1);
			}
			
			myBody.velocity = new Vector2(-moveSpeed * transform.localScale.x, myBody.velocity.y + vsp);
		}
		
		Animate();
	}
	
	/// <summary>
	/// r selects the reaction: 0 is a full jump with sensing paused 1.4 s, 1 is a third-height jump
	/// paused 0.7 s, and above 1 stops and turns; values between 0 and 1 only set reacted.
	/// </summary>
	void ReactToCliff(float r) {
		if(r == 0) {
			myBody.velocity = new Vector2(myBody.velocity.x, jumpHeight);
			Jumped = true;
			Invoke("CircleReturn", 1.4f);
		}
		
		if(r == 1) {
			myBody.velocity = new Vector2(myBody.velocity.x, jumpHeight / 3);
			Jumped = true;
			Invoke("CircleReturn", 0.7f);
		}

		if(r > 1) {
			myBody.velocity = new Vector2(0, myBody.velocity.y);
			transform.localScale = new Vector3(-transform.localScale.x, 1, 1);
		}
		
		reacted = true;
	}
	
	void GetGravity() {
		if(onGround == false || Jumped == true) {
			// Downward speed builds while airborne or jumping, and resets to 0 on the ground when
			// not jumping.
			vsp -= gravity * Time.deltaTime;
			}
			
			else {
				vsp = 0;
			}
	}
	
	void CircleReturn() {
		Jumped = false;
	}
	
	void ReadyToBOOM() {
		if(EnemyBoomerDie != null) {
			Instantiate(EnemyBoomerDie, transform.position, transform.rotation);
			// boomPosition needs at least eight entries; afterwards each present player whose life
			// is above 0 gains 5 points.
			Instantiate(EnemyBoomerDie, boomPosition[0].position, transform.rotation);
			Instantiate(EnemyBoomerDie, boomPosition[1].position, transform.rotation);
			Instantiate(EnemyBoomerDie, boomPosition[2].position, transform.rotation);
			Instantiate(EnemyBoomerDie, boomPosition[3].position, transform.rotation);
			Instantiate(EnemyBoomerDie, boomPosition[4].position, transform.rotation);
			Instantiate(EnemyBoomerDie, boomPosition[5].position, transform.rotation);
			Instantiate(EnemyBoomerDie, boomPosition[6].position, transform.rotation);
			Instantiate(EnemyBoomerDie, boomPosition[7].position, transform.rotation);
		}
		
		if(FindObjectsOfType<Player>().Length >= 1) {
			if(FindObjectOfType<Player>().life > 0) {
				FindObjectOfType<Player>().score += 5;
			}
		}
		
		if(FindObjectsOfType<Player2P>().Length >= 1) {
			if(FindObjectOfType<Player2P>().life > 0) {
				FindObjectOfType<Player2P>().score += 5;
			}
		}
		
		Destroy(gameObject);
	}
	
	void Animate() {
		for(int a = 0; a < myAnimator.Length; a++) {		
			myAnimator[a].SetBool("onGround", onGround);
			myAnimator[a].SetBool("readyToBoom", readyToBoom);
		}
	}
	
	void OnTriggerEnter2D(Collider2D ifTouch) {
		if(ifTouch.tag == "MainCamera") {
			isON = true;
			moveSpeed = originSpeed;
		}
	}
}
