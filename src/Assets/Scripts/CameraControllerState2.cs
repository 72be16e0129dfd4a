/*
 * Scrolls a vertical stage camera upward only, following the highest player and an optional
 * final-line marker. It then clamps to cameraBounds and moves the side borders, a death zone below
 * the view and any assigned bullet killers with it.
 */
using UnityEngine;

public class CameraControllerState2 : MonoBehaviour {

	public BoxCollider2D cameraBounds;
	public bool isFollowing;

	public bool autoRunLeft;
	public bool autoRunRight;
	public bool autoRunUp;
	public bool autoRunDown;

	public GameObject LeftBorder;
	public GameObject RightBorder;
	public GameObject UnderDeathZone;


	public GameObject BulletKillerLeft;
	public GameObject BulletKillerRight;
	public GameObject BulletKillerTop;
	public GameObject BulletKillerDown;



	private Transform player;
	private Transform player2P;
	private Transform s2_FinalLine;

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

		s2_FinalLine = FindObjectOfType<s2_FinalLine> ().transform;

		System.GC.Collect ();
	}
	
	// Update is called once per frame
	void Update () {
		min = cameraBounds.bounds.min;
		max = cameraBounds.bounds.max;

		float x = transform.position.x;
		float y = transform.position.y;

		if (isFollowing == true) 
		{
			if (FindObjectsOfType<Player> ().Length >= 1) {
				// Each player can only raise y. After both checks, y is the highest of the camera
				// and player heights, so the camera never moves down here.
				if (player.position.y > y) {
					y = player.position.y;
				}
			}

			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				if (player2P.position.y > y) {
					y = player2P.position.y;
				}
			}
		}








		if (autoRunUp == true) {
			if (s2_FinalLine.position.y > y) {
				y = s2_FinalLine.position.y;
			}
		}


















		// camSize is the half-width (orthographicSize × aspect), and it also serves as the
		// vertical clamp margin and the death-zone offset.
		float camSize = GetComponent<Camera> ().orthographicSize * ((float)Screen.width / (float)Screen.height);
		x = Mathf.Clamp (x, min.x + camSize, max.x - camSize);
		y = Mathf.Clamp (y, min.y + camSize, max.y - camSize);


		// Only y is applied; x stays where it was, though the clamped x still positions the
		// borders and killers.
		transform.position = new Vector3(transform.position.x, y, transform.position.z);

		LeftBorder.transform.position = new Vector2 (x - camSize, transform.position.y);
		RightBorder.transform.position = new Vector2 (x + camSize, transform.position.y);
		UnderDeathZone.transform.position = new Vector2 (x, transform.position.y - camSize);

		// The bullet killers are optional; any left unassigned is skipped.
		if (BulletKillerLeft != null) {
			BulletKillerLeft.transform.position = new Vector2 (x - camSize - 1.0f, y);
		}

		if (BulletKillerRight != null) {
			BulletKillerRight.transform.position = new Vector2 (x + camSize + 1.0f, y);
		}

		if (BulletKillerTop != null) {
			BulletKillerTop.transform.position = new Vector2 (x - camSize, y + 12.0f);
		}

		if (BulletKillerDown != null) {
			BulletKillerDown.transform.position = new Vector2 (x + camSize, y - 12.0f);
		}
	}
}
