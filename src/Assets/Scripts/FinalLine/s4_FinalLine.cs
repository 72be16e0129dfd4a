/*
 * Moves a trigger line to the right at a fixed speed once the players cross it, then ends the
 * scroll at a camera marker and starts the fourth boss fight. Start stores and zeroes the speed.
 * OnTriggerEnter2D sets isON, so that Update writes the velocity each frame, and pushes both
 * players rightward. When the line touches the collider named CameraLastStay, it stops, swaps the
 * music and starts Boss4. StopMove then schedules Boss4SecondStart, which destroys this object.
 */
using UnityEngine;

public class s4_FinalLine : MonoBehaviour {
	public float srceenMoveSpeed;
	float originMoveSpeed;
	Rigidbody2D myRigidbody;
	BoxCollider2D myBox2D;
	public bool isON;
	bool firstTime;

	GameObject[] deleteWeaponList;

	// Use this for initialization
	void Start () {
		myRigidbody = GetComponent<Rigidbody2D>();
		myBox2D = GetComponent<BoxCollider2D>();
		firstTime = true;
		originMoveSpeed = srceenMoveSpeed;
		srceenMoveSpeed = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		// The velocity is reassigned every frame rather than pushed once, so the line holds a
		// steady horizontal speed while isON is true.
		if (isON) {
			myRigidbody.velocity = new Vector2 (srceenMoveSpeed,0.0f);
		}
	}

	void StopMove () 
	{

		// Removes every WeaponBox in the scene and halts the camera before the one-second wait for
		// Boss4SecondStart.
		deleteWeaponList = GameObject.FindGameObjectsWithTag ("WeaponBox");
		foreach (GameObject wB in deleteWeaponList) {
			Destroy (wB);
		}

		FindObjectOfType<CameraControllerState4>().isFollowing = false;
		FindObjectOfType<CameraControllerState4>().autoRunRight = false;

		srceenMoveSpeed = 0.0f;
		myRigidbody.velocity = new Vector3(0.0f,0.0f,0.0f);
		Invoke ("Boss4SecondStart", 1.0f);
	}//Method End

	void Boss4SecondStart () 
	{
		// Turns on the second boss stage, tags it Enemy, then destroys the line, which ends all of
		// its triggers.
		FindObjectOfType<Boss4Second>().isON=true;
		FindObjectOfType<Boss4Second>().tag = "Enemy";
		Destroy (gameObject);
	}//Method End


	void OnTriggerEnter2D (Collider2D ifTouch) 
	{
		// With two living players, a touch counts only when the other player is already to the
		// right of the line; otherwise any touch by either player starts the run.
		if(FindObjectsOfType<Player2P>().Length >=1 && FindObjectOfType<Player>().life >0 && FindObjectOfType<Player2P>().life>0)
		{
			if (ifTouch.name == "Player" && firstTime  &&FindObjectOfType<Player2P>().transform.position.x > transform.position.x 
			    ||ifTouch.name == "Player2P"&&firstTime &&FindObjectOfType<Player>().transform.position.x>transform.position.x)
			{
				srceenMoveSpeed = originMoveSpeed;
				isON = true;
				FindObjectOfType<CameraControllerState4>().isFollowing = false;
				FindObjectOfType<CameraControllerState4>().autoRunRight = true;
				
				
				if(FindObjectsOfType<Player>().Length >=1)
				{
					
					// Each player who is present gets jumpHeight 0.205 and a rightward speed of 2,
					// with its vertical speed kept, to match the forced scroll.
					FindObjectOfType<Player>().jumpHeight = 0.205f;
					FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity=new Vector2(2,FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
				}
				if(FindObjectsOfType<Player2P>().Length >=1)
				{
					
					FindObjectOfType<Player2P>().jumpHeight = 0.205f;
					FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity=new Vector2(2,FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity.y);
					
				}
				
				
				if(FindObjectsOfType<DontDestroyPlayerSelected>().Length>=1 && 
				   FindObjectOfType<DontDestroyPlayerSelected>().canPause){
					FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
				}
				firstTime = false;
			}
		}else
		{
			if (ifTouch.name == "Player" && firstTime  ||ifTouch.name == "Player2P"&&firstTime)
			{
				srceenMoveSpeed = originMoveSpeed;
				isON = true;
				FindObjectOfType<CameraControllerState4>().isFollowing = false;
				FindObjectOfType<CameraControllerState4>().autoRunRight = true;
				
				
				if(FindObjectsOfType<Player>().Length >=1)
				{
					
					FindObjectOfType<Player>().jumpHeight = 0.205f;
					FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity=new Vector2(2,FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
				}
				if(FindObjectsOfType<Player2P>().Length >=1)
				{
					
					FindObjectOfType<Player2P>().jumpHeight = 0.205f;
					FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity=new Vector2(2,FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity.y);
					
				}
				
				
				if(FindObjectsOfType<DontDestroyPlayerSelected>().Length>=1 && 
				   FindObjectOfType<DontDestroyPlayerSelected>().canPause){
					FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
				}
				firstTime = false;
			}
		}

		// This check does not use firstTime, so it runs whenever the line meets the camera marker.
		// It clears isON first so that Update stops rewriting the velocity before StopMove zeroes
		// it.
		if (ifTouch.name == "CameraLastStay") {
			isON = false;
			StopMove();
			FindObjectOfType<Boss4>().isON = true;
			FindObjectOfType<WeaponSCreator>().isON =true;
		
			FindObjectOfType<BG_music>().BG_Audio.enabled = false;
			FindObjectOfType<BossZone_Music>().BG_Audio.enabled = true;
			
			if(FindObjectsOfType<Player>().Length >=1)
			{
				// Zeroes each present player's horizontal speed so the rightward push ends with
				// the scroll.
				FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity=new Vector2(0.0f,FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
			}
			if(FindObjectsOfType<Player2P>().Length >=1)
			{
				FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity=new Vector2(0.0f,FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity.y);
				
			}
		}
	}//Method End

}
