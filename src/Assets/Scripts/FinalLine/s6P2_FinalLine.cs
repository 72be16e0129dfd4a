/*
 * Starts a rightward forced scroll when a player touches this line. At the path point named
 * s6P2_FinalPathPoint, it opens the boss fight and removes itself. Start stores and zeroes the
 * speed. OnTriggerEnter2D restores the speed once, gives a rightward impulse, tells
 * CameraControllerState6 to auto-run, and nudges the players right at speed 1. The final path
 * point stops the camera and players, moves blackPicStandby to the line, turns on both super
 * weapon creators and Boss6P2_1Mode, then destroys the point and this object.
 */
using UnityEngine;

public class s6P2_FinalLine : MonoBehaviour {
	public float srceenMoveSpeed;
	float originMoveSpeed;
	public GameObject blackPicStandby;
	public GameObject superWeaponCreatorL;
	public GameObject superWeaponCreatorR;

	Rigidbody2D myRigidbody;
	BoxCollider2D myBox2D;
	bool firstTime;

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
	void OnTriggerEnter2D (Collider2D ifTouch) 
	{



		// With two living players, a touch counts only if the other player is already to the right
		// of the line; otherwise any touch by either player starts the scroll.
		if(FindObjectsOfType<Player2P>().Length >=1 && FindObjectOfType<Player>().life >0 && FindObjectOfType<Player2P>().life>0)
		{
			if (ifTouch.name == "Player" && firstTime && FindObjectOfType<Player2P>().transform.position.x > transform.position.x 
			    ||ifTouch.name == "Player2P"&&firstTime && FindObjectOfType<Player>().transform.position.x > transform.position.x)
			{
				// Cleared first, so only the first accepted touch reaches the steps below.
				firstTime = false;
				srceenMoveSpeed = originMoveSpeed;
				myRigidbody.AddRelativeForce (Vector3.right * srceenMoveSpeed, ForceMode2D.Impulse);
				FindObjectOfType<CameraControllerState6> ().isFollowing = false;
				FindObjectOfType<CameraControllerState6> ().autoRunRightFinalLine = true;
				
				// Only Player's jumpHeight changes here; Player2P keeps its own value.
				FindObjectOfType<Player>().jumpHeight = 0.19f;
				if(FindObjectsOfType<DontDestroyPlayerSelected>().Length>=1 && 
				   FindObjectOfType<DontDestroyPlayerSelected>().canPause){
					FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
				}
				
				
				if(FindObjectsOfType<Player>().Length >=1)
				{
					// Each player who is present gets a horizontal speed of 1, with its vertical
					// speed kept.
					FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity=new Vector2(1,FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
				}
				if(FindObjectsOfType<Player2P>().Length >=1)
				{
					FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity=new Vector2(1,FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity.y);
					
				}

			}
		}else
		{
			if (ifTouch.name == "Player" && firstTime || ifTouch.name == "Player2P" && firstTime)
			{
				firstTime = false;
				srceenMoveSpeed = originMoveSpeed;
				myRigidbody.AddRelativeForce (Vector3.right * srceenMoveSpeed, ForceMode2D.Impulse);
				FindObjectOfType<CameraControllerState6> ().isFollowing = false;
				FindObjectOfType<CameraControllerState6> ().autoRunRightFinalLine = true;
				
				FindObjectOfType<Player>().jumpHeight = 0.19f;
				if(FindObjectsOfType<DontDestroyPlayerSelected>().Length>=1 && 
				   FindObjectOfType<DontDestroyPlayerSelected>().canPause){
					FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
				}
				
				
				if(FindObjectsOfType<Player>().Length >=1)
				{
					FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity=new Vector2(1,FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
				}
				if(FindObjectsOfType<Player2P>().Length >=1)
				{
					FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity=new Vector2(1,FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity.y);
					
				}				
			}
		}

		// Requires both the PathPoint tag and this exact name, so other path points in the level
		// pass by without stopping the line.
		if (ifTouch.tag == "PathPoint" && ifTouch.name == "s6P2_FinalPathPoint") 
		{
			// Places blackPicStandby where the line stops, before the line itself is destroyed
			// below.
			blackPicStandby.transform.position = transform.position;
			
			superWeaponCreatorL.GetComponent<SuperWeaponCreator>().isON = true;
			superWeaponCreatorR.GetComponent<SuperWeaponCreator>().isON = true;
			FindObjectOfType<Boss6P2_1Mode> ().isON = true;
			FindObjectOfType<CameraControllerState6> ().autoRunRightFinalLine = false;
			
			if(FindObjectsOfType<Player>().Length >=1)
			{
				// Zeroes each present player's horizontal speed, since the camera has just stopped
				// auto-running.
				FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity=new Vector2(0.0f,FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
			}
			if(FindObjectsOfType<Player2P>().Length >=1)
			{
				FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity=new Vector2(0.0f,FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity.y);
				
			}

			// Zeroes the line's motion and speed, so it does not drift during the frame before it
			// is destroyed.
			myRigidbody.velocity = new Vector3 (0.0f,0.0f,0.0f);
			srceenMoveSpeed = 0.0f;

			// Destroying the path point and this line ends the sequence, so no later touch can run
			// it again.
			Destroy(ifTouch.gameObject);
			Destroy(gameObject);
		}

	}//Method End

}
