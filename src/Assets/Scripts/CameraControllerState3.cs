/*
 * Moves the camera right only, pulling it to a runner object's x and then, when autoRunRight is
 * on, to an Inspector-assigned final line. Nothing is clamped and no border objects move.
 */
using UnityEngine;

public class CameraControllerState3 : MonoBehaviour {

	public BoxCollider2D cameraBounds;

	public bool isFollowing;

	public bool autoRunLeft;
	public bool autoRunRight;
	public bool autoRunUp;
	public bool autoRunDown;

	public GameObject LeftBorder;
	public GameObject RightBorder;


	public GameObject BulletKillerLeft;
	public GameObject BulletKillerRight;
	public GameObject BulletKillerTop;
	public GameObject BulletKillerDown;


	private Transform player;
	private Transform cameraStateRunner;
	[SerializeField]
	private Transform s3_FinalLine;


	private Vector2 min;
	private Vector2 max;

	void Start () {

		player = FindObjectOfType<Player> ().transform;

		cameraStateRunner = FindObjectOfType<CameraState3Runner> ().transform;




		System.GC.Collect ();
	}
	
	void Update () {
		min = cameraBounds.bounds.min;
		max = cameraBounds.bounds.max;

		float x = transform.position.x;
		float y = transform.position.y;

		if (isFollowing == true) {
			// The position is written only when the target is ahead. For example, camera 5 with
			// the runner at 7 gives 7, and the runner at 3 leaves it at 5.
			if (cameraStateRunner.position.x > x) {
				x = cameraStateRunner.position.x;

				transform.position = new Vector3(x, transform.position.y, transform.position.z);
			}
		}

		// s3_FinalLine is serialized and may be left empty, hence the null check.
		if (autoRunRight == true && s3_FinalLine != null) {
			if (s3_FinalLine.position.x > x) {
				x = s3_FinalLine.position.x;

				transform.position = new Vector3(x, transform.position.y, transform.position.z);
			}
		}
	}
}
