/*
 * Sets up the final stretch of stage 6 as a line that moves itself once a player touches it. On
 * the first qualifying touch, an impulse sends it right, the camera switches from following the
 * players to scrolling right, both players are pushed right with a lowered jump height, and
 * pausing is turned off. When the moving line later enters the trigger named "s6_FinalPathPoint",
 * it switches on the alien creators, both super weapon creators and the boss. It also stops the
 * camera scroll, swaps the background music for the boss music, halts the players horizontally and
 * stops itself. The firstTime flag lets the start sequence run only once.
 */
using UnityEngine;

public class s6_FinalLine : MonoBehaviour {

	/// <summary>
	/// Impulse size is set in the Inspector; Start copies it to originMoveSpeed and zeroes this
	/// field, so it reads 0 until a player triggers the line.
	/// </summary>
	public float srceenMoveSpeed;
	private float originMoveSpeed;

	public GameObject BG_music;
	public GameObject BossZone_Music;

	/// <summary>
	/// Every entry must carry an AlienCreator component, because the final path point switches each
	/// one on through GetComponent.
	/// </summary>
	public GameObject[] alienCreators;
	public GameObject superWeaponCreatorL;
	public GameObject superWeaponCreatorR;

	private Rigidbody2D myRigidbody;
	private BoxCollider2D myBox2D;

	/// <summary>因為有兩個玩家，因此用該物件來當作開關</summary>
	private bool firstTime;


	// Use this for initialization
	void Start () {
		// Starts armed so the first qualifying player touch begins the scroll; the start branches
		// clear it so later touches by either player do nothing.
		firstTime = true;

		originMoveSpeed = srceenMoveSpeed;
		srceenMoveSpeed = 0;

		myRigidbody = GetComponent<Rigidbody2D>();
		myBox2D = GetComponent<BoxCollider2D>();

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Clears both the body velocity and the speed field, returning the line to its resting state.
	/// </summary>
	private void StopMove()
	{
		myRigidbody.velocity = new Vector3(0,0,0);
		srceenMoveSpeed = 0;
	}

	private void OnTriggerEnter2D(Collider2D ifTouch)
	{
		
		// Two-player case applies only when a Player2P exists and both players have life above 0;
		// otherwise any first touch goes to the single-player branch below.
		if ( FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0){
			// The touching player starts the scroll only if the other player is already right of
			// the line. With the line at x=10 and Player touching, Player2P at x=12 starts it,
			// while Player2P at x=8 does nothing and leaves firstTime set for a later touch.
			if ((ifTouch.name == "Player" && firstTime && FindObjectOfType<Player2P>().transform.position.x > this.transform.position.x) 
			|| (ifTouch.name == "Player2P" && firstTime && FindObjectOfType<Player>().transform.position.x > this.transform.position.x)){

				srceenMoveSpeed = originMoveSpeed;
				// ForceMode2D.Impulse applies a single change in velocity of force divided by mass
				// along the line's local right.
				myRigidbody.AddRelativeForce(Vector3.right * srceenMoveSpeed, ForceMode2D.Impulse);

				FindObjectOfType<CameraControllerState6>().isFollowing = false;
				FindObjectOfType<CameraControllerState6>().autoRunRight = true;
				FindObjectOfType<Player>().jumpHeight = 0.19f;


				if (FindObjectsOfType<Player>().Length >= 1){
						/// 空降距離
						FindObjectOfType<Player>().jumpHeight = 0.19f;
						// Sets horizontal velocity to 2 and keeps the current vertical velocity,
						// so a falling player keeps falling while being carried right.
						FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = new Vector2(2, FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
					}

				if (FindObjectsOfType<Player2P>().Length >= 1){
						FindObjectOfType<Player2P>().jumpHeight = 0.19f;
						FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity = new Vector2(2, FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity.y);
					}

				// Pausing is disabled only when the player-selection object exists and still
				// allows pausing.
				if ( FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().canPause == true )
				{
					FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
				}

				firstTime = false;
			}
		}
		else if ((ifTouch.name == "Player" && firstTime) 
			|| (ifTouch.name == "Player2P" && firstTime)){

				// With one player, or with either player out of life, any first player touch
				// starts the scroll at once.
				srceenMoveSpeed = originMoveSpeed;
				myRigidbody.AddRelativeForce(Vector3.right * srceenMoveSpeed, ForceMode2D.Impulse);

				FindObjectOfType<CameraControllerState6>().isFollowing = false;
				FindObjectOfType<CameraControllerState6>().autoRunRight = true;
				FindObjectOfType<Player>().jumpHeight = 0.19f;


				if (FindObjectsOfType<Player>().Length >= 1){
						/// 空降距離
						FindObjectOfType<Player>().jumpHeight = 0.19f;
						FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = new Vector2(2, FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
					}

				if (FindObjectsOfType<Player2P>().Length >= 1){
						FindObjectOfType<Player2P>().jumpHeight = 0.19f;
						FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity = new Vector2(2, FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity.y);
					}

				if ( FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().canPause == true )
				{
					FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
				}

				firstTime = false;
		}



		// Both the tag and the exact name must match, so other path points passed on the way are
		// ignored.
		if ( ifTouch.tag == "PathPoint" && ifTouch.name == "s6_FinalPathPoint")
			{
			    for(int i=0;i<=alienCreators.Length-1;i++)
                {
                     alienCreators[i].GetComponent<AlienCreator>().isON = true;
                }

                superWeaponCreatorL.GetComponent<SuperWeaponCreator>().isON = true;
                superWeaponCreatorR.GetComponent<SuperWeaponCreator>().isON = true;
                FindObjectOfType<Boss6>().isON = true;

                FindObjectOfType<CameraControllerState6>().autoRunRight = false;


                // Disabling one AudioSource and enabling the other hands the soundtrack over to
                // the boss zone.
                BG_music.GetComponent<BG_music>().GetComponent<AudioSource>().enabled = false;
                BossZone_Music.GetComponent<BossZone_Music>().GetComponent<AudioSource>().enabled = true;

                // Only x velocity is zeroed, so players in mid-air still land.
                if (FindObjectsOfType<Player>().Length >= 1){
                FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = new Vector2(0, FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
                }

                if (FindObjectsOfType<Player2P>().Length >= 1){
                FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity = new Vector2(0, FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity.y);
                }


                StopMove();

			}
		
	}


}
