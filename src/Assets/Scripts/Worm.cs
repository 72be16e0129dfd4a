/*
 * Drives a ground enemy that walks toward one chosen player, stops when that player is inside its
 * scan circle, dashes in its facing direction, rests, and walks again. Start sets HP and speeds
 * from the persistent difficulty and character selection and picks a target at random. Update
 * first handles death and retargeting. It then refreshes detection through playerScan under the
 * canAttack cooldown and steps the actionStatus machine, whose value Animate passes to every child
 * Animator. HP is lowered by WormAttackZone, and Update acts on zero HP.
 */
using UnityEngine;

public class Worm : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator[] animators;
	public GameObject wormDeath;
	public Transform wormPoint;
	//Status
	//0 = Walk, 1 = Ready To Attack, 2 = Attack, 3 = ComeBack
	public int actionStatus;
	public int HP;
	public float moveSpeed;
	public float attackSpeed;
	//Player Scan
	public CircleCollider2D playerScan;
	/// <summary>
	/// True when player one or player two lies inside playerScan this frame; cleared while
	/// canAttack is false.
	/// </summary>
	private bool scanDone;
	private bool scanDone2P;
	//Conut Ready To Attack
	private float countReadyToAttackDelay;
	public float countReadyToAttackTime;
	//Count Attack State
	private float countFinishAttackDelay;
	public float countFinishAttackTime;
	//Count : AttackState -> ComeBack State
	private float countComeBackDelay;
	public float countComeBackTime;
	//Count : ComeBack State -> Walk State - / - : Walk State -> Ready To Attack State
	private float countCanAttackDelay;
	public float countCanAttackTime;
	//Check : WalkState -> ReadyToAttackState
	public bool canAttack;
	//Follow which player
	private bool follow1P;

	
	void Start(){
		mybody = GetComponent<Rigidbody2D>();
		animators = GetComponentsInChildren<Animator>();
		
		// Stats come from difficultyStatus and selected (0 is male); if there is no selection
		// object or the difficulty value is not 0-3, the inspector values stay.
		if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1){
			//HARD
			if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2){
				//Male
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0){
					HP = 12;
					//Normal Move Speed
					moveSpeed = 2f;
					//Normal Attack Move Speed
					attackSpeed = 12f;
					countCanAttackTime = 4f;
				//Female
				}else{
					HP = 14;
					moveSpeed = 2.5f;
					attackSpeed = 15f;
					countCanAttackTime = 3.5f;
				}
			//NORMAL
			}else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1){
				//Male
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0){
					HP = 8;
					moveSpeed = 1.4f;
					attackSpeed = 10f;
					countCanAttackTime = 5f;
				//Female
				}else{
					HP = 10;
					moveSpeed = 1.8f;
					attackSpeed = 11f;
					countCanAttackTime = 4.5f;
				}
			//EASY
			}else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0){
				//Male
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0){
					HP = 5;
					moveSpeed = 1f;
					attackSpeed = 8f;
					countCanAttackTime = 6f;
				//Female
				}else{
					HP = 7;
					moveSpeed = 1.3f;
					attackSpeed = 10f;
					countCanAttackTime = 5.1f;
				}
			//2P Mode
			}else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3){
				HP = 17;
				moveSpeed = 3.5f;
				attackSpeed = 20;
				countCanAttackTime = 2.5f;
			}
		}
		countReadyToAttackDelay = 0;
		countCanAttackDelay = 0;
		countReadyToAttackDelay = 0;
		countFinishAttackDelay = 0;
		countComeBackDelay = 0;
		
		//Select which player to follow
		RandomFollowPlayer(Random.Range(0,4));
		
	}
	
	
	void Update () {
		//if die
		if(HP <= 0){
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs;
			// each living player gets 100 points.
			if(wormDeath != null){
				Instantiate (wormDeath, wormPoint.position, wormPoint.rotation);
			}
			if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0){
				FindObjectOfType<Player>().score += 100;
			}
			if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0){
				FindObjectOfType<Player2P>().score += 100;
			}
			Destroy(gameObject);
		}
		
		// Switch target when the followed player is dead
		if(FindObjectsOfType<Player2P>().Length >= 1 && follow1P == false && FindObjectOfType<Player2P>().isDeath2P){
			follow1P = true;
		}else if(FindObjectsOfType<Player2P>().Length >= 1 && follow1P == true && FindObjectOfType<Player>().isDeath){
			follow1P = false;
		}else if(FindObjectsOfType<Player2P>().Length <= 0){
			follow1P = true;
		}
		
		//================
		if(canAttack == true){
			playerScan.enabled = true;
			playerScan.isTrigger = true;
			if(FindObjectsOfType<Player>().Length >= 1){
				scanDone = playerScan.OverlapPoint(FindObjectOfType<Player>().transform.position);
			}
			if(FindObjectsOfType<Player2P>().Length >= 1){
				scanDone2P = playerScan.OverlapPoint(FindObjectOfType<Player2P>().transform.position);
			}
			
			// Held at zero while detection is open, so the cooldown counts from the moment
			// canAttack drops.
			countCanAttackDelay = 0;
			
		}else if(canAttack == false){
			playerScan.enabled = false;
			playerScan.isTrigger = false;
			if(FindObjectsOfType<Player>().Length >= 1){
				scanDone = false;
			}
			if(FindObjectsOfType<Player2P>().Length >= 1){
				scanDone2P = false;
			}
			
			// The cooldown runs through states 1-3. For example, with countCanAttackTime 4 (hard,
			// male) and 2.5 s spent readying, dashing and resting, the worm walks about 1.5 s
			// before it can spot again.
			countCanAttackDelay += Time.deltaTime;
			//if after ComeBackState to WalkState
			if(countCanAttackDelay > countCanAttackTime){
				countCanAttackDelay = 0;
				canAttack = true;
			}
			
			
		}
		
		
		if(follow1P){
			// WALK STATE
			if(actionStatus == 0){
				//When found player
				if(scanDone){
					//If already found player. Cannot search player atretwards.
					canAttack = false;
					actionStatus = 1;
				}
				
				//Move Right
				if(transform.position.x < FindObjectOfType<Player>().transform.position.x){
					// Facing is set through scale ±0.7, which the dash later reads; at equal x
					// neither branch runs and the previous velocity stays.
					transform.localScale = new Vector3(0.7f, 0.7f, 1);
					mybody.velocity = new Vector2(moveSpeed, 0);
					
				//Move Left
				}else if(transform.position.x > FindObjectOfType<Player>().transform.position.x){
					transform.localScale = new Vector3(-0.7f, 0.7f, 1);
					mybody.velocity = new Vector2(-moveSpeed, 0);
				}
			}
			//ReadyToAttack STATE
			else if(actionStatus == 1){
				// Stands still for countReadyToAttackTime before dashing.
				countReadyToAttackDelay += Time.deltaTime;
				mybody.velocity = new Vector2(0, 0);
				
				if(countReadyToAttackDelay > countReadyToAttackTime){
					countReadyToAttackDelay = 0;
					actionStatus = 2;
				}
				
			}
			//Attack STATE
			else if(actionStatus == 2){
				countFinishAttackDelay += Time.deltaTime;
				
				// The dash follows the facing left by the walk state, not the target's current
				// position.
				if(transform.localScale.x > 0){
					mybody.velocity = new Vector2(attackSpeed, 0);
				}else{
					mybody.velocity = new Vector2(-attackSpeed, 0);
				}
				
				if(countFinishAttackDelay > countFinishAttackTime){
					countFinishAttackDelay = 0;
					actionStatus = 3;
				}
			}
			//ComeBack STATE
			else if(actionStatus == 3){
				// Rests for countComeBackTime, then walks again even if detection is still cooling
				// down.
				countComeBackDelay += Time.deltaTime;
				mybody.velocity = new Vector2(0, 0);
				
				if(countComeBackDelay > countComeBackTime){
					countComeBackDelay = 0;
					actionStatus = 0;
				}
			
			}
		}else if(follow1P == false){
			// WALK STATE
			if(actionStatus == 0){
				//When found player
				if(scanDone2P && canAttack){
					//If already found player. Cannot search player atretwards.
					canAttack = false;
					actionStatus = 1;
				}
				
				//Move Right
				if(transform.position.x < FindObjectOfType<Player2P>().transform.position.x){
					// Same cycle against Player2P; here the spot check also tests canAttack.
					transform.localScale = new Vector3(0.7f, 0.7f, 1);
					mybody.velocity = new Vector2(moveSpeed, 0);
					
				//Move Left
				}else if(transform.position.x > FindObjectOfType<Player2P>().transform.position.x){
					transform.localScale = new Vector3(-0.7f, 0.7f, 1);
					mybody.velocity = new Vector2(-moveSpeed, 0);
				}
			}
			//ReadyToAttack STATE
			else if(actionStatus == 1){
				countReadyToAttackDelay += Time.deltaTime;
				mybody.velocity = new Vector2(0, 0);
				
				if(countReadyToAttackDelay > countReadyToAttackTime){
					countReadyToAttackDelay = 0;
					actionStatus = 2;
				}
				
			}
			//Attack STATE
			else if(actionStatus == 2){
				countFinishAttackDelay += Time.deltaTime;
				
				if(transform.localScale.x > 0){
					mybody.velocity = new Vector2(attackSpeed, 0);
				}else{
					mybody.velocity = new Vector2(-attackSpeed, 0);
				}
				
				if(countFinishAttackDelay > countFinishAttackTime){
					countFinishAttackDelay = 0;
					actionStatus = 3;
				}
			}
			//ComeBack STATE
			else if(actionStatus == 3){
				countComeBackDelay += Time.deltaTime;
				mybody.velocity = new Vector2(0, 0);
				
				if(countComeBackDelay > countComeBackTime){
					countComeBackDelay = 0;
					actionStatus = 0;
				}
				
			}
		}
		
		
		Animate ();
	}
	
	private void RandomFollowPlayer(int randomNumber){
		if(randomNumber < 2){
			follow1P = true;
		}else{
			follow1P = false;
		}
	}
	
	/// <summary>
	/// Sends actionStatus to every child Animator each frame.
	/// </summary>
	private void Animate(){
		for(int a=0; a < animators.Length; a++){
			animators[a].SetInteger("ActionStatus",actionStatus);
		}
	}
}
