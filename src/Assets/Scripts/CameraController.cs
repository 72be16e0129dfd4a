/*
 * Scrolls a horizontal stage camera forward only. It tracks the player, or the trailing one of two
 * players, and an optional final-line marker, then clamps to cameraBounds and moves a left border
 * and four bullet killers with the view.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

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
	private Transform s1_FinalLine;

	private Vector2 min;
	private Vector2 max;

	void Start () 
	{
		if (FindObjectsOfType<Player> ().Length >= 1) {
			player = FindObjectOfType<Player> ().transform;
		}

		if(FindObjectsOfType<Player2P>().Length >= 1)
		{
			player2P = FindObjectOfType<Player2P> ().transform;
		}

		s1_FinalLine = FindObjectOfType<s1_FinalLine> ().transform;

		System.GC.Collect ();
	}
	


	void Update ()
	{
		min = cameraBounds.bounds.min;
		max = cameraBounds.bounds.max;

		float x = transform.position.x;
		float y = transform.position.y;

		if (FindObjectsOfType<Player2P> ().Length >= 1) {
			if (isFollowing == true) {
				// Together these checks advance the camera to the smaller of the two player x
				// values, and only when both are ahead. For example, camera 10 with players at 14
				// and 12 gives 12, and players at 14 and 8 leave it at 10.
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
				}
			}
		}




		if (autoRunRight == true) {
			if (s1_FinalLine.position.x > x) {
				x = s1_FinalLine.position.x;
			}
		}












		// camSize is the view's half-width, orthographicSize times aspect. For example, 5 × 16/9 ≈
		// 8.9 keeps x at least 8.9 inside each bounds edge, and y is clamped with the same margin.
		float camSize = GetComponent<Camera> ().orthographicSize * ((float)Screen.width / (float)Screen.height);
		x = Mathf.Clamp (x, min.x + camSize, max.x - camSize);
		y = Mathf.Clamp (y, min.y + camSize, max.y - camSize);


		// Only x is written to the camera; the clamped y just places the bullet killers.
		transform.position = new Vector3(x, transform.position.y, transform.position.z);

		LeftBorder.transform.position = new Vector2 (x - camSize, transform.position.y);

		BulletKillerLeft.transform.position = new Vector2 (x - camSize - 1.0f, y);
		BulletKillerRight.transform.position = new Vector2 (x + camSize + 1.0f, y);
		BulletKillerTop.transform.position = new Vector2 (x - camSize, y + 12.0f);
		BulletKillerDown.transform.position = new Vector2 (x + camSize, y - 12.0f);
	}
}
