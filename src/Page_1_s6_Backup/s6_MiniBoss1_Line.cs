/*
 * Handles the approach to stage 6's first mini boss with a line that starts moving when a player
 * touches it. On a qualifying touch, it pushes itself right, sets the camera to scroll right,
 * turns its box collider solid, switches on the weapon creator, disables pausing and gives the
 * players a slow rightward push. When it enters any collider tagged "PathPoint", it activates the
 * mini boss and tags it "Enemy". It then stops the camera scroll and the players' horizontal
 * movement. Finally it destroys that path point and itself.
 */
using UnityEngine;

public class s6_MiniBoss1_Line : MonoBehaviour {

	/// <summary>
	/// Inspector value copied to originMoveSpeed in Start and zeroed here, so it holds 0 until a
	/// player triggers the line.
	/// </summary>
	public float srceenMoveSpeed;
	private float originMoveSpeed;

	/// <summary>
	/// Must carry an s6_MiniBoss1 component; it is switched on and retagged when the path point is
	/// reached.
	/// </summary>
	public GameObject miniBoss1;
	public GameObject weaponLCreator;

	private Rigidbody2D myRigidbody;
	private BoxCollider2D myBox2D;

	/// <summary>因為有兩個玩家，因此用該物件來當作開關</summary>
	private bool firstTime; 


	// Use this for initialization
	void Start () {
		// Must be true for a player touch to start the scroll.
		firstTime = true;

		originMoveSpeed = srceenMoveSpeed;
		srceenMoveSpeed = 0;

		myRigidbody 	= GetComponent<Rigidbody2D>();
		myBox2D 	= GetComponent<BoxCollider2D>();

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void StopMove()
	{
		myRigidbody.velocity = new Vector3(0,0,0);
		srceenMoveSpeed = 0;
	}

	private void OnTriggerEnter2D(Collider2D ifTouch)
        {

            // The two-player rule is used only when a Player2P exists and both players have life
            // above 0; otherwise the single-player branch below handles the touch.
            if ( FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0){

                // The scroll starts only once the other player is already right of the line. For
                // example, with the line at x=5, Player touching while Player2P is at x=6 starts
                // it.
                if ((ifTouch.name == "Player" && firstTime && FindObjectOfType<Player2P>().transform.position.x > this.transform.position.x)
                || (ifTouch.name == "Player2P" && firstTime && FindObjectOfType<Player>().transform.position.x > this.transform.position.x)){

                    srceenMoveSpeed = originMoveSpeed;
                    myRigidbody.AddRelativeForce(Vector3.right * srceenMoveSpeed, ForceMode2D.Impulse);

                    FindObjectOfType<CameraControllerState6>().isFollowing = false;
                    FindObjectOfType<CameraControllerState6>().autoRunRight = true;

                    // From here on, Unity raises trigger callbacks for this collider only when the
                    // other collider is itself a trigger.
                    myBox2D.isTrigger = false;


                      /// 生成敵兵砲台
                    weaponLCreator.GetComponent<WeaponLCreatorForMiniBossZone>().isON = true;

                    if ( FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().canPause == true )
                {
                    FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
                }

                    
                    /// 移動速度的解說
                    /// 只能用 GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
					/// 因為用Transform似乎會沖突
					
					if (FindObjectsOfType<Player>().Length >= 1){
						/// < x Part >
						/// 1 = 向右走， =-1為向左走， = 0 為靜止
						
						
						/// < y Part >
						/// 1 = 向上走， =-1為向下走， = 0 為靜止
						
						FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = new Vector2(1, FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
						
					}

					// Both players get x velocity 1 with vertical velocity kept, a gentler push
					// than the 2 used at the final line.
					if (FindObjectsOfType<Player2P>().Length >= 1){
						
						FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity = new Vector2(1, FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity.y);
						
					}
                }
            }
            else if ((ifTouch.name == "Player" && firstTime) 
                || (ifTouch.name == "Player2P" && firstTime)){

                    // With one player, or with either one out of life, any player touch starts the
                    // scroll directly.
                    srceenMoveSpeed = originMoveSpeed;
                    myRigidbody.AddRelativeForce(Vector3.right * srceenMoveSpeed, ForceMode2D.Impulse);

                    FindObjectOfType<CameraControllerState6>().isFollowing = false;
                    FindObjectOfType<CameraControllerState6>().autoRunRight = true;

                    myBox2D.isTrigger = false;


                      /// 生成敵兵砲台
                    weaponLCreator.GetComponent<WeaponLCreatorForMiniBossZone>().isON = true;

                    if ( FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().canPause == true )
                {
                    FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
                }

                    
                    /// 移動速度的解說
                    /// 只能用 GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
					/// 因為用Transform似乎會沖突
					
					if (FindObjectsOfType<Player>().Length >= 1){
						/// < x Part >
						/// 1 = 向右走， =-1為向左走， = 0 為靜止
						
						
						/// < y Part >
						/// 1 = 向上走， =-1為向下走， = 0 為靜止
						
						FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = new Vector2(1, FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
						
					}

					if (FindObjectsOfType<Player2P>().Length >= 1){
						FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity = new Vector2(1, FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity.y);
						
					}
            }



        // Any collider tagged "PathPoint" ends the approach here; the name is not checked.
        if ( ifTouch.tag == "PathPoint")
        {
            miniBoss1.GetComponent<s6_MiniBoss1>().isON = true;
            // Setting tag through the component changes the tag of the mini boss's GameObject.
            miniBoss1.GetComponent<s6_MiniBoss1>().tag = "Enemy";

            FindObjectOfType<CameraControllerState6>().autoRunRight = false;

            /// 停止移動

            /// 移動速度的解說
            /// 只能用 GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
					/// 因為用Transform似乎會沖突
					
					if (FindObjectsOfType<Player>().Length >= 1){
						/// < x Part >
						/// 1 = 向右走， =-1為向左走， = 0 為靜止
						
						
						/// < y Part >
						/// 1 = 向上走， =-1為向下走， = 0 為靜止
						
						FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity = new Vector2(0, FindObjectOfType<Player>().GetComponent<Rigidbody2D>().velocity.y);
						
					}

					// Zeroing only x halts the scripted walk but leaves gravity and jumps
					// unaffected.
					if (FindObjectsOfType<Player2P>().Length >= 1){
						FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity = new Vector2(0, FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>().velocity.y);
						
					}

            // The body is stopped before the Destroy calls, which Unity carries out at the end of
            // the current frame.
            myRigidbody.velocity = new Vector3(0,0,0);
            // Removing the path point and this line means the mini-boss activation cannot fire a
            // second time.
            Destroy(ifTouch.gameObject);
            Destroy(gameObject);
        }
        }


}
