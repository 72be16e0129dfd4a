/*
 * Starts a rightward forced scroll when a player touches this line and, on reaching a PathPoint,
 * sets up the fifth boss arena and stops. Start stores and zeroes the speed. OnTriggerEnter2D
 * restores the speed once, guarded by firstTime, gives one rightward impulse and pushes the
 * players right. A PathPoint touch turns on the boomer machines, the door controller, the weapon
 * creators and the boss music, and makes bossZoneSolid solid. It then calls StopMove, which
 * destroys the deleteCreator objects and zeroes the line's motion.
 */
using UnityEngine;

public class s5_FinalLine : MonoBehaviour {
	public float srceenMoveSpeed;
	float originMoveSpeed;
	public GameObject leftBoomerMachine;
	public GameObject rightBoomerMachine;
	public GameObject SuperBoomerMachine;
	public GameObject SuperBoomerMachine2;
	public GameObject LWeaponCreator;
	public GameObject RWeaponCreator;
	public GameObject bossZoneSolid;

	Rigidbody2D myRigidbody;
	BoxCollider2D myBox2D;
	bool firstTime;
	/// <summary>
	/// Objects destroyed when the line stops at the arena. Every slot needs an object assigned,
	/// because StopMove reads each entry's gameObject.
	/// </summary>
	public GameObject[] deleteCreator;
	// Use this for initialization
	void Start () {
		firstTime = true;
		originMoveSpeed = srceenMoveSpeed;
		srceenMoveSpeed = 0.0f;
		myRigidbody = GetComponent<Rigidbody2D>();
		myBox2D = GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void StopMove () 
	{

		for(int i=0;i<deleteCreator.Length;i++)
		{
			Destroy(deleteCreator[i].gameObject);
		}
		
		myRigidbody.velocity = new Vector3(0.0f,0.0f,0.0f);
		srceenMoveSpeed = 0.0f;
	}//Method End

	/// <summary>
	/// Invoked six seconds after the arena is set up, so the right weapon creator starts later than
	/// the left one.
	/// </summary>
	void DelayONweaponCreator () 
	{
		RWeaponCreator.GetComponent<WeaponMCreator>().isON = true;
	}//Method End

	void OnTriggerEnter2D (Collider2D ifTouch) 
	{

		// With two living players, a touch counts only when the touching player is to the left of
		// the other one, comparing the players with each other rather than with the line. For
		// example, Player at x 3 touching while Player2P is at x 5 starts the run.
		if(FindObjectsOfType<Player2P>().Length >=1 && FindObjectOfType<Player>().life >0 && FindObjectOfType<Player2P>().life>0)
		{
			if (ifTouch.name == "Player" && firstTime && ifTouch.transform.position.x < FindObjectOfType<Player2P>().transform.position.x 
			    ||ifTouch.name == "Player2P"&&firstTime&& ifTouch.transform.position.x <FindObjectOfType<Player>().transform.position.x)
			{
				srceenMoveSpeed = originMoveSpeed;
				// A single impulse sets the line moving; Update writes no velocity, so the line
				// keeps this motion until StopMove zeroes it.
				myRigidbody.AddRelativeForce (Vector3.right * srceenMoveSpeed, ForceMode2D.Impulse);
				FindObjectOfType<CameraControllerState5> ().isFollowing = false;
				FindObjectOfType<CameraControllerState5> ().autoRunRight = true;
				
				if(FindObjectsOfType<Player>().Length >=1)
				{
					
					// Each player who is present gets jumpHeight 0.19 and a rightward speed of 2,
					// with its vertical speed kept.
					FindObjectOfType<Player>().jumpHeight = 0.19f;
					FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity=new Vector2(2,FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
				}
				if(FindObjectsOfType<Player2P>().Length >=1)
				{
					
					FindObjectOfType<Player2P>().jumpHeight = 0.19f;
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
			if (ifTouch.name == "Player" && firstTime||ifTouch.name == "Player2P"&&firstTime)
			{
				srceenMoveSpeed = originMoveSpeed;
				myRigidbody.AddRelativeForce (Vector3.right * srceenMoveSpeed, ForceMode2D.Impulse);
				FindObjectOfType<CameraControllerState5> ().isFollowing = false;
				FindObjectOfType<CameraControllerState5> ().autoRunRight = true;
				
				if(FindObjectsOfType<Player>().Length >=1)
				{
					
					FindObjectOfType<Player>().jumpHeight = 0.19f;
					FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity=new Vector2(2,FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
				}
				if(FindObjectsOfType<Player2P>().Length >=1)
				{
					
					FindObjectOfType<Player2P>().jumpHeight = 0.19f;
					FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity=new Vector2(2,FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity.y);
					
				}
				if(FindObjectsOfType<DontDestroyPlayerSelected>().Length>=1 && 
				   FindObjectOfType<DontDestroyPlayerSelected>().canPause){
					FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
				}
				firstTime = false;
			}
		}
	

		// This runs on every touch, not only the first, so any collider tagged PathPoint sets up
		// the arena and stops the line.
		if (ifTouch.tag =="PathPoint") 
		{
			FindObjectOfType<EnemyRBoomerCreator>().isON = true;
			FindObjectOfType<Boss5DoorController>().isON = true;
			leftBoomerMachine.GetComponent<BoomerMachine>().isON = true;
			rightBoomerMachine.GetComponent<BoomerMachine>().isON = true;
			SuperBoomerMachine.GetComponent<BoomerMachine>().isON = true;
			SuperBoomerMachine2.GetComponent<BoomerMachine>().isON = true;
			// Sets both the layer and the tag to Solid, so code that checks either one treats the
			// zone as solid.
			bossZoneSolid.layer = LayerMask.NameToLayer("Solid");
			bossZoneSolid.tag = "Solid";
			LWeaponCreator.GetComponent<WeaponMCreator>().isON =true;
			// The left creator starts now; the right one waits six seconds through
			// DelayONweaponCreator.
			Invoke ("DelayONweaponCreator",6.0f);

			FindObjectOfType<BG_music>().BG_Audio.enabled = false;
			FindObjectOfType<BossZone_Music>().BG_Audio.enabled = true;

			if(FindObjectsOfType<Player>().Length >=1)
			{
				// Zeroes each present player's horizontal speed so the forced push ends where the
				// line stops.
				FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity=new Vector2(0.0f,FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
			}
			if(FindObjectsOfType<Player2P>().Length >=1)
			{
				FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity=new Vector2(0.0f,FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity.y);
				
			}

			StopMove();
		}
	}//Method End
}
