/*
 * Scrolls a camera right toward the trailing living player and can also track one player
 * vertically. It is pulled forward by a mini-boss line while a mini boss exists, by the stage
 * final line afterwards, and by a second final line when that flag is set. Results go straight to
 * the transform without clamping.
 */
using UnityEngine;

public class CameraControllerState6 : MonoBehaviour {

	public BoxCollider2D cameraBounds;

	public bool isFollowing;
	public bool isFollowingY;
	public bool isY_UPandDown;

	public bool autoRunLeft;
	public bool autoRunRight;
	public bool autoRunUp;
	public bool autoRunDown;

	public bool autoRunRightFinalLine;

	public GameObject LeftBorder;


	public GameObject BulletKillerLeft;
	public GameObject BulletKillerRight;
	public GameObject BulletKillerTop;
	public GameObject BulletKillerDown;






	private Transform player;
	private Transform player2P;

	public Transform s6_miniBossLine1;
	private Transform s6_FinalLine;
	private Transform s6P2_FinalLine;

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
		s6_FinalLine = FindObjectOfType<s6_FinalLine> ().transform;
System.GC.Collect ();
	}

	void Update () {

		// The second final line is looked up every frame while it exists, and the last transform
		// found is kept after it disappears.
		if (FindObjectsOfType<s6P2_FinalLine> ().Length >= 1) {
			s6P2_FinalLine = FindObjectOfType<s6P2_FinalLine> ().transform;
		}

		min = cameraBounds.bounds.min;
		max = cameraBounds.bounds.max;

		float x = transform.position.x;
		float y = transform.position.y;

		// While both players are alive, the camera advances to the smaller player x once both are
		// ahead. Otherwise it follows the first player, or the second when the first is not ahead.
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
				if (player.position.x > x) {
					x = player.position.x;
				} else if (FindObjectsOfType<Player2P> ().Length >= 1) {
					if (player2P.position.x > x) {
						x = player2P.position.x;
					}
				}
			}
		}

		if (isFollowingY == true)
		{
			// Vertical tracking follows the second player only when one exists and the first is
			// dead; otherwise it follows the first player.
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life <= 0)
			{
				if (player2P.position.y > y) {
					y = player2P.position.y;
				}

				// Tracking is upward only by default. With isY_UPandDown set, both comparisons
				// run, so y simply equals the tracked player's y.
				if (isY_UPandDown == true) {
					if (player2P.position.y < y) {
						y = player2P.position.y;
					}
				}


			} else {
				if (player.position.y > y) {
					y = player.position.y;
				}

				if (isY_UPandDown == true) {
					if (player.position.y < y) {
						y = player.position.y;
					}
				}
			}
		}

		if (autoRunRight == true) {
			// While any s6_MiniBoss1 exists the camera stops at the mini-boss line; once none
			// remain it can advance to s6_FinalLine.
			if (FindObjectsOfType<s6_MiniBoss1> ().Length >= 1) {
				if (s6_miniBossLine1.position.x > x) {
					x = s6_miniBossLine1.position.x;
				}
			} else if (FindObjectsOfType<s6_MiniBoss1> ().Length <= 0) {
				if (s6_FinalLine.position.x > x) {
					x = s6_FinalLine.position.x;
				}
			}
		}

		// This pull runs after the others, so whichever target is furthest right wins. It requires
		// that an s6P2_FinalLine has been found.
		if (autoRunRightFinalLine == true) {
			if (s6P2_FinalLine.position.x > x) {
				x = s6P2_FinalLine.position.x;
			}
		}


		transform.position = new Vector3(x, y, transform.position.z);
	}
}
