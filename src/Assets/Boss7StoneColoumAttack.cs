/*
 * Drives one stone column: at spawn it picks a random look, spin direction and jump strength, then
 * takes one impulse along its own up axis, so the spawn rotation sets its flight direction. Each
 * physics step it spins and pushes its look index to every child Animator. While tagged Enemy,
 * bullet and BOOM triggers subtract HP and add score for the matching player. At zero HP it spawns
 * the optional death effect and removes itself.
 */
using UnityEngine;

public class Boss7StoneColoumAttack : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator[] animators;
	public GameObject coloumDeath;
	private int coloumType;
	public int HP;
	public float jumpHeight;
	private bool isLeft;
	private float countRotateDelay;
	private float rotChange;

	void Start () {
		mybody = GetComponent<Rigidbody2D>();
		animators = GetComponentsInChildren<Animator>();

		countRotateDelay = 0;
		rotChange = 0;
		// Random.Range with int arguments excludes the upper bound, so these draw 0–7, 0–3 and
		// 0–12; direction is a 50/50 split, with 0 and 1 spinning left.
		RandomColoumType(Random.Range(0,8));
		RandomRotateDirection(Random.Range(0,4));
		// jumpHeight is the inspector value rescaled in place: with 6, case 4 gives 12, case 8
		// gives 2 and case 12 gives 3. A small base with the subtract cases can reach zero or
		// below, which turns the impulse downward.
		RandomJumpHeight(Random.Range(0,13));
		mybody.AddRelativeForce(Vector2.up * jumpHeight, ForceMode2D.Impulse);
	}
	
	void FixedUpdate () {
		// Destroy takes effect at the end of the frame, so the spin and Animate below still run
		// this step.
		if(HP <= 0){
			if(coloumDeath != null){
				Instantiate(coloumDeath, transform.position, transform.rotation);
			}
			Destroy(gameObject);
		}

		// Inside FixedUpdate, deltaTime is the fixed step; at 0.02 s the counter passes 0.03 on
		// every second step (0.02, then 0.04).
		countRotateDelay += Time.deltaTime;
		if(isLeft == false){
			if(countRotateDelay > 0.03f){
				// The z angle is set mostly from rotChange, which grows by 10 per turn, so each
				// turn advances the column roughly 10 degrees; the left branch uses the negative.
				transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + rotChange);
				rotChange += 10;
				countRotateDelay = 0;
			}
		}
		else if(countRotateDelay > 0.03f){
			transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z - rotChange);
			rotChange += 10;
			countRotateDelay = 0;
		}

		Animate();
	}

	//--------------------Function------------------------------
	void RandomColoumType(int randomNumber){
		if(randomNumber == 0){
			coloumType = 0;
		}
		else if(randomNumber == 1){
			coloumType = 1;
		}
		else if(randomNumber == 2){
			coloumType = 2;
		}
		else if(randomNumber == 3){
			coloumType = 3;
		}
		else if(randomNumber == 4){
			coloumType = 4;
		}
		else if(randomNumber == 5){
			coloumType = 5;
		}
		else if(randomNumber == 6){
			coloumType = 6;
		}
		else if(randomNumber == 7){
			coloumType = 7;
		}
	}

	void RandomRotateDirection(int randomNumber){
		if(randomNumber < 2){
			isLeft = true;
		}
		else{
			isLeft = false;
		}
	}

	void RandomJumpHeight(int randomNumber){
		if(randomNumber == 0){
			jumpHeight = jumpHeight;
		}
		else if(randomNumber == 1){
			jumpHeight = jumpHeight + 1;
		}
		else if(randomNumber == 2){
			jumpHeight = jumpHeight + 2;
		}
		else if(randomNumber == 3){
			jumpHeight = jumpHeight + 3;
		}
		else if(randomNumber == 4){
			jumpHeight = jumpHeight * 2;
		}
		else if(randomNumber == 5){
			jumpHeight = jumpHeight * 3;
		}
		else if(randomNumber == 6){
			jumpHeight = jumpHeight * 4;
		}
		else if(randomNumber == 7){
			jumpHeight = jumpHeight / 2;
		}
		else if(randomNumber == 8){
			jumpHeight = jumpHeight / 3;
		}
		else if(randomNumber == 9){
			jumpHeight = jumpHeight / 2;
		}
		else if(randomNumber == 10){
			jumpHeight = jumpHeight - 1;
		}
		else if(randomNumber == 11){
			jumpHeight = jumpHeight - 2;
		}
		else if(randomNumber == 12){
			jumpHeight = jumpHeight - 3;
		}
	}

	//---------------------Animate--------------------------
	void Animate () {
		for(int numberLoop = 0; numberLoop < animators.Length; numberLoop++){
			animators[numberLoop].SetInteger("ColoumType", coloumType);
		}
	}

	//--------------------------Hit!!---------------------------
	void OnTriggerEnter2D(Collider2D ifTouch){
		// Damage comes from the first BulletState found in the scene, not from the collider that
		// hit. Only the Bullet and Bullet2P branches check that an instance exists.
		if(gameObject.tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1){
			HP = HP - FindObjectOfType<BulletState>().BulletAtk;
			if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0){
				FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 1;
			}
		}
		if(gameObject.tag == "Enemy" && ifTouch.tag == "SP_Bullet"){
			HP = HP - FindObjectOfType<SP_BulletState>().BulletAtk;
			if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0){
				FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 1;
			}	
		}
		if(gameObject.tag == "Enemy" && ifTouch.tag == "BOOM"){
			HP = HP - FindObjectOfType<BoomState>().boomATK;
			if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0){
				FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 1;
			}
		}

		// The 2P tags mirror the branches above but credit Player2P.
		if(gameObject.tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1){
			HP = HP - FindObjectOfType<BulletState2P>().BulletAtk;
			if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0){
				FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 1;
			}
		}
		if(gameObject.tag == "Enemy" && ifTouch.tag == "SP_Bullet2P"){
			HP = HP - FindObjectOfType<SP_BulletState2P>().BulletAtk;
			if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0){
				FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 1;
			}	
		}
		if(gameObject.tag == "Enemy" && ifTouch.tag == "BOOM2P"){
			HP = HP - FindObjectOfType<BoomState2P>().boomATK;
			if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0){
				FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 1;
			}
		}

	}//---End Hit---
}
