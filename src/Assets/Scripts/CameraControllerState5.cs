/*
 * Advances the camera rightward only and writes the result to the transform without clamping. It
 * follows the trailing player while both players are alive, otherwise the first player or else the
 * second. When autoRunRight is set it is also pulled toward the final-line marker.
 */
using UnityEngine;

public class CameraControllerState5 : MonoBehaviour {

	public BoxCollider2D cameraBounds;

	public bool isFollowing;

	public bool autoRunLeft;
	public bool autoRunRight;
	public bool autoRunUp;
	public bool autoRunDown;

	public GameObject LeftBorder;


	public GameObject BulletKillerLeft;
	public GameObject BulletKillerRight;
	public GameObject BulletKillerTop;
	public GameObject BulletKillerDown;




	private Transform player;
	private Transform player2P;
	private Transform s5_FinalLine;

	private Vector2 min;
	private Vector2 max;

	void Start () {
		if (FindObjectsOfType<Player> ().Length >= 1) {
			player = FindObjectOfType<Player> ().transform;
		}

		if(FindObjectsOfType<Player2P>().Length >= 1)
		{
			player2P = FindObjectOfType<Player2P> ().transform;
		}

		s5_FinalLine = FindObjectOfType<s5_FinalLine> ().transform;

		System.GC.Collect ();
	}
	
	void Update () {
		min = cameraBounds.bounds.min;
		max = cameraBounds.bounds.max;

		float x = transform.position.x;
		float y = transform.position.y;






		// While both players are alive, the camera goes to the smaller x only when both are ahead.
		// For example, camera 10 with players at 15 and 13 gives 13.
		if (FindObjectsOfType<Player2P> ().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0) {
			if (isFollowing == true) {
				if (player.position.x > player2P.position.x) {
					if (player.position.x > x) {
						if (player2P.position.x > x) {
							x = player2P.position.x;
						}
					}
				}

				if (player2P.position.x > player.position.x) {
					if (player.position.x > x) {
						if (player2P.position.x > x) {
							x = player.position.x;
						}
					}
				}
			}
		} else {
			if (isFollowing == true) {
				// The second player is used only when the first is not ahead of the camera.
				if (player.position.x > x) {
					x = player.position.x;
				} else if (FindObjectsOfType<Player2P> ().Length >= 1) {
					if (player2P.position.x > x) {
						x = player2P.position.x;
					}
				}
			}
		}



		if (autoRunRight == true) {
			// The marker is not rechecked here, so the s5_FinalLine found in Start must still
			// exist while autoRunRight is on.
			if (s5_FinalLine.position.x > x) {
				x = s5_FinalLine.position.x;
			}
		}


















		transform.position = new Vector3(x, y, transform.position.z);
	}
}
