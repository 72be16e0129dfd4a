/*
 * Runs an item box that stays still until it meets the left spawn marker, then drifts sideways
 * while bobbing up and down, and when shot turns into a weapon or life pickup. Update drives the
 * bob through BoxUP and BoxDOWN. These share the two phase timers, the countChangeY threshold and
 * the vertical increments that GetGravity grows each frame. Update also freezes and restores
 * velocity from the shared pause flag. OnTriggerEnter2D handles activation and removal by marker
 * name, and on a bullet hit resolves weaponTypeOfNumber into a final code that GetWeapon maps to a
 * prefab, awarding 100 score.
 */
using UnityEngine;

public class WeaponBox : MonoBehaviour {
	
	private Rigidbody2D myRigidbody;
	public GameObject weaponBox_animation;
	public GameObject WeaponM,WeaponF,WeaponS,WeaponL;
	public GameObject WeaponSP_M,WeaponSP_F,WeaponSP_S,WeaponSP_L;
	public GameObject WeaponBlue_M,WeaponBlue_F,WeaponBlue_S,WeaponBlue_L;
	public GameObject WeaponGreen_M,WeaponGreen_F,WeaponGreen_S,WeaponGreen_L;
	public GameObject WeaponPurple_M,WeaponPurple_F,WeaponPurple_S,WeaponPurple_L;
	public GameObject LifeUp;
	/// <summary>
	/// Item code read by GetWeapon: 1-4 spawn WeaponM/F/S/L, 11-14 the SP set, 21-24, 31-34 and
	/// 41-44 the Blue, Green and Purple sets, and 99 LifeUp; 51-54 are resolved into one of these
	/// on hit.
	/// </summary>
	public int weaponTypeOfNumber;
	public float boxMoveSpeed;
	/// <summary>
	/// Holds the inspector speed; Start moves it here and zeroes boxMoveSpeed so the box stays put
	/// until activated.
	/// </summary>
	private float originSpeed;
	private Rigidbody2D originRigidbody;
	/// <summary>
	/// Sampled on each unpaused flying frame and put back when a pause ends.
	/// </summary>
	private Vector2 originVelocity;
	public float jumpGravity;
	public float gravity;
	/// <summary>
	/// Vertical increments grown by GetGravity and added to the current vertical velocity on every
	/// frame of the rising or falling phase; both reset to 0 at each flip.
	/// </summary>
	private float jumpvsp;
	private float vsp;
	private float countStart_UP;
	private float countStart_DOWN;
	/// <summary>
	/// Seconds a phase must last before flipping: 0.5 normally, and 0.1 only until the next
	/// non-flip frame.
	/// </summary>
	private float countChangeY;
	private bool isUP;
	private Animator[] animators;
	public bool startFLY;
	private bool gamePause;
	
	void Start(){
		isUP = true;
		countChangeY = 0.5f;
		myRigidbody = GetComponent<Rigidbody2D>();
		originRigidbody = GetComponent<Rigidbody2D>();
		animators = GetComponentsInChildren<Animator>();
		originSpeed = boxMoveSpeed;
		boxMoveSpeed = 0;
		gamePause = false;
	}
	
	void Update(){
		// Paused or inactive boxes skip movement; only objects named exactly WeaponBox bob, so a
		// WallWeaponBox is not steered here.
		if(!gamePause && startFLY){
			GetGravity();
			// Sampled before the pause check below, so in the frame a pause starts the pre-pause
			// velocity is stored before it is zeroed.
			originVelocity = myRigidbody.velocity;
			
			if(isUP == true && name == "WeaponBox"){
				BoxUP ();
			}else if(isUP == false && name == "WeaponBox"){
				BoxDOWN ();
			}
		}
		
		//PAUSE
		if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1){
			if(FindObjectOfType<DontDestroyPlayerSelected>().isStop){
				gamePause = true;
				myRigidbody.velocity = new Vector2(0, 0);
			}else if(FindObjectOfType<DontDestroyPlayerSelected>().isStop == false && startFLY && gamePause){
				gamePause = false;
				myRigidbody.velocity = originVelocity;
			}
		}
		
		
		Animate ();
	}
	
	/// <summary>
	/// Spawns the pickup for the given code at the box's position and rotation; a code with no case
	/// spawns nothing.
	/// </summary>
	private void GetWeapon(int weaponTypeOfNumber){
		switch(weaponTypeOfNumber){
		case 1:
			Instantiate(WeaponM,transform.position,transform.rotation);
			break;
		case 2:
			Instantiate(WeaponF,transform.position,transform.rotation);
			break;
		case 3:
			Instantiate(WeaponS,transform.position,transform.rotation);
			break;
		case 4:
			Instantiate(WeaponL,transform.position,transform.rotation);
			break;
		case 11:
			Instantiate(WeaponSP_M,transform.position,transform.rotation);
			break;
		case 12:
			Instantiate(WeaponSP_F,transform.position,transform.rotation);
			break;
		case 13:
			Instantiate(WeaponSP_S,transform.position,transform.rotation);
			break;
		case 14:
			Instantiate(WeaponSP_L,transform.position,transform.rotation);
			break;
		case 21:
			Instantiate(WeaponBlue_M,transform.position,transform.rotation);
			break;
		case 22:
			Instantiate(WeaponBlue_F,transform.position,transform.rotation);
			break;
		case 23:
			Instantiate(WeaponBlue_S,transform.position,transform.rotation);
			break;
		case 24:
			Instantiate(WeaponBlue_L,transform.position,transform.rotation);
			break;
		case 31:
			Instantiate(WeaponGreen_M,transform.position,transform.rotation);
			break;
		case 32:
			Instantiate(WeaponGreen_F,transform.position,transform.rotation);
			break;
		case 33:
			Instantiate(WeaponGreen_S,transform.position,transform.rotation);
			break;
		case 34:
			Instantiate(WeaponGreen_L,transform.position,transform.rotation);
			break;
		case 41:
			Instantiate(WeaponPurple_M,transform.position,transform.rotation);
			break;
		case 42:
			Instantiate(WeaponPurple_F,transform.position,transform.rotation);
			break;
		case 43:
			Instantiate(WeaponPurple_S,transform.position,transform.rotation);
			break;
		case 44:
			Instantiate(WeaponPurple_L,transform.position,transform.rotation);
			break;
		case 99:
			Instantiate(LifeUp,transform.position,transform.rotation);
			break;
		}
	}
	
	/// <summary>
	/// Rising phase: horizontal speed takes the sign of localScale.x, and each frame adds the
	/// growing jumpvsp to the vertical velocity. On timeout it flips to falling with a fixed
	/// vertical 2, clears the increments and sets the threshold to 0.1; the next non-flip frame
	/// restores 0.5, so at normal frame times each phase lasts about half a second.
	/// </summary>
	private void BoxUP(){
		countStart_UP += Time.deltaTime;
		
		if(isUP == true && countStart_UP >= countChangeY){
			isUP = false;
			myRigidbody.velocity = new Vector2(boxMoveSpeed * transform.localScale.x, 2);
			jumpvsp = 0;
			vsp =0;
			countChangeY = 0.1f;
		}else{
			myRigidbody.velocity = new Vector2(boxMoveSpeed * transform.localScale.x, myRigidbody.velocity.y + jumpvsp);
			countStart_DOWN = 0;
			countChangeY = 0.5f;
		}
	}
	
	/// <summary>
	/// Mirrors BoxUP for the falling phase, adding the ever more negative vsp; on timeout it sets
	/// vertical velocity to -2 and clears countStart_UP so the next rise is timed from zero.
	/// </summary>
	private void BoxDOWN(){
		countStart_DOWN += Time.deltaTime;
		
		if(isUP == false && countStart_DOWN >= countChangeY){
			countStart_UP = 0;
			isUP = true;
			myRigidbody.velocity = new Vector2(boxMoveSpeed * transform.localScale.x, -2);
			jumpvsp = 0;
			vsp = 0;
			countChangeY = 0.1f;
		}else{
			myRigidbody.velocity = new Vector2(boxMoveSpeed * transform.localScale.x, myRigidbody.velocity.y + vsp);
			countStart_UP = 0;
			countChangeY = 0.5f;
		}
	}
	
	private void GetGravity(){
		// Example: with jumpGravity 1 at 60 frames per second, jumpvsp is 0.5 after 30 frames, so
		// that frame adds 0.5 on top of the rise already built up.
		jumpvsp += jumpGravity * Time.deltaTime;
		vsp -= gravity * Time.deltaTime;
	}
	
	/// <summary>
	/// Random.Range(0,10) yields 0-9: 0-4 (five in ten) give the Blue code, 6-9 (four in ten)
	/// Green, and exactly 5 (one in ten) Purple; RandomF, RandomS and RandomL use the same split.
	/// </summary>
	private void RandomM(int r){
		if(r < 5){
			weaponTypeOfNumber = 21;
		}
		if(r > 5){
			weaponTypeOfNumber = 31;
		}
		if(r == 5){
			weaponTypeOfNumber = 41;
		}
	}
	private void RandomF(int r){
		if(r < 5){
			weaponTypeOfNumber = 22;
		}
		if(r > 5){
			weaponTypeOfNumber = 32;
		}
		if(r == 5){
			weaponTypeOfNumber = 42;
		}
	}
	private void RandomS(int r){
		if(r < 5){
			weaponTypeOfNumber = 23;
		}
		if(r > 5){
			weaponTypeOfNumber = 33;
		}
		if(r == 5){
			weaponTypeOfNumber = 43;
		}
	}
	private void RandomL(int r){
		if(r < 5){
			weaponTypeOfNumber = 24;
		}
		if(r > 5){
			weaponTypeOfNumber = 34;
		}
		if(r == 5){
			weaponTypeOfNumber = 44;
		}
	}
	
	/// <summary>
	/// Sends startFLY to every child Animator each frame.
	/// </summary>
	private void Animate(){
		for(int a=0; a < animators.Length;a++){
			animators[a].SetBool("startFLY",startFLY);
		}
	}
	
	void OnTriggerEnter2D(Collider2D ifTouch){
		//DESTROY ON SCREEN
		if(name == "WeaponBox" && ifTouch.name == "EnemyCreatorOnOFF_Left"){
			startFLY = true;
			tag = "WeaponBox";
			boxMoveSpeed = originSpeed;
		}
		// The right marker removes only activated boxes.
		if(name == "WeaponBox" && tag == "WeaponBox" && ifTouch.name == "EnemyCreatorOnOFF_Right"){
			Destroy(gameObject);
		}
		if(name == "WallWeaponBox" && ifTouch.name == "EnemyCreatorOnOFF_Left"){
			Destroy(gameObject);
		}
		
		
		// Player-one hits: if player one's spWeaponState is set, 51-54 become a random coloured
		// tier code; otherwise they become the matching 11-14. Other codes pass through unchanged.
		if(tag == "WeaponBox" && ifTouch.tag == "Bullet"
			|| tag == "WeaponBox" && ifTouch.tag == "SP_Bullet"){
			
			// SP INTO ThE BOX
			if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().spWeaponState){
				// WEAPON NORMAL -> SP
				if(weaponTypeOfNumber == 51){
					RandomM(Random.Range(0,10));
				}else if(weaponTypeOfNumber == 52){
					RandomF(Random.Range(0,10));
				}else if(weaponTypeOfNumber == 53){
					RandomS(Random.Range(0,10));
				}else if(weaponTypeOfNumber == 54){
					RandomL(Random.Range(0,10));
				}
			}else{
				// TO NOMAL
				if(weaponTypeOfNumber == 51){
					weaponTypeOfNumber = 11;
				}
				if(weaponTypeOfNumber == 52){
					weaponTypeOfNumber = 12;
				}
				if(weaponTypeOfNumber == 53){
					weaponTypeOfNumber = 13;
				}
				if(weaponTypeOfNumber == 54){
					weaponTypeOfNumber = 14;
				}
			}
			// END SP INTO ThE BOX
			
			Instantiate(weaponBox_animation,transform.position,transform.rotation);
			GetWeapon(weaponTypeOfNumber);
			// Score goes only to a living player one; the box is destroyed whether or not an item
			// spawned.
			if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0){
				FindObjectOfType<Player>().score += 100;
			}
			Destroy(gameObject);
		}else if(tag == "WeaponBox" && ifTouch.tag =="Bullet2P"
			|| tag == "WeaponBox" && ifTouch.tag =="SP_Bullet2P"){
			// SP INTO ThE BOX
			if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().spWeaponState){
				// WEAPON NORMAL -> SP
				if(weaponTypeOfNumber == 51){
					RandomM(Random.Range(0,10));
				}else if(weaponTypeOfNumber == 52){
					RandomF(Random.Range(0,10));
				}else if(weaponTypeOfNumber == 53){
					RandomS(Random.Range(0,10));
				}else if(weaponTypeOfNumber == 54){
					RandomL(Random.Range(0,10));
				}
			}else{
				// TO NOMAL
				if(weaponTypeOfNumber == 51){
					weaponTypeOfNumber = 11;
				}
				if(weaponTypeOfNumber == 52){
					weaponTypeOfNumber = 12;
				}
				if(weaponTypeOfNumber == 53){
					weaponTypeOfNumber = 13;
				}
				if(weaponTypeOfNumber == 54){
					weaponTypeOfNumber = 14;
				}
			}
			// END SP INTO ThE BOX
			
			Instantiate(weaponBox_animation,transform.position,transform.rotation);
			GetWeapon(weaponTypeOfNumber);
			if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0){
				FindObjectOfType<Player2P>().score += 100;
			}
			Destroy(gameObject);
		}
		
		
	}
}
