/*
 * Starts a one-time scripted scroll when a player reaches the final line. It pushes this body
 * right with an impulse, switches the camera to automatic rightward running, turns off pausing,
 * and stops the motion 3.3 seconds later through StopMove. The firstTime flag makes it fire once.
 */
using UnityEngine;

public class s1_FinalLine : MonoBehaviour {
	public float srceenMoveSpeed;
	private float originMoveSpeed;
	private Rigidbody2D myRigidbody;
	
	private bool firstTime;

	void Start () {
		firstTime = true;
		originMoveSpeed = srceenMoveSpeed;
		srceenMoveSpeed = 0;
		myRigidbody = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D(Collider2D ifTouch){
		// With two living players, the line fires only when the touching player's partner is
		// already to its right, so both must have arrived; otherwise any player's touch fires it.
		if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0){
			if(ifTouch.name == "Player" && firstTime && FindObjectOfType<Player2P>().transform.position.x > transform.position.x
				|| ifTouch.name == "Player2P" && firstTime && FindObjectOfType<Player>().transform.position.x > transform.position.x){
				srceenMoveSpeed = originMoveSpeed;
				myRigidbody.AddRelativeForce(Vector3.right * srceenMoveSpeed, ForceMode2D.Impulse);
				FindObjectOfType<CameraController>().isFollowing = false;
				FindObjectOfType<CameraController>().autoRunRight = true;
				if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().canPause){
					FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
				}
				firstTime = false;
				// Invoke calls StopMove by name after 3.3 s; it clears velocity and the speed
				// field.
				Invoke("StopMove",3.3f);
			}
		}else{
			if(ifTouch.name == "Player" && firstTime || ifTouch.name == "Player2P" && firstTime){
				srceenMoveSpeed = originMoveSpeed;
				myRigidbody.AddRelativeForce(Vector3.right * srceenMoveSpeed, ForceMode2D.Impulse);
				FindObjectOfType<CameraController>().isFollowing = false;
				FindObjectOfType<CameraController>().autoRunRight = true;
				if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().canPause){
					FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
				}
				firstTime = false;
				Invoke("StopMove",3.3f);
			}
		}
	}
	void StopMove(){
		myRigidbody.velocity = new Vector3(0,0,0);
		srceenMoveSpeed = 0;
	}
}
