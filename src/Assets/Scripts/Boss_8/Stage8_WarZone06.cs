/*
 * Runs a one-shot boss-entry sequence that starts when a player enters the trigger. The trigger
 * sets isON, disables its own collider and stops the stage camera's rightward follow. Update then
 * steps actionStatus through a delay and boss spawn, a camera pan down while the music fades, a
 * screen shake and wait, the clearing of stone platforms and power-ups, and finally repositioning
 * and activation. actionStatus ends at 99, so no branch runs again.
 */
using UnityEngine;

public class Stage8_WarZone06 : MonoBehaviour {



	/// <summary>
	/// This collider is disabled on the first qualifying touch, so the sequence cannot be started
	/// twice.
	/// </summary>
	private BoxCollider2D mybox;


	public CameraShakeForStage8 cameraShake;
	private Transform cameraPosition;
	private AudioSource bgMusic;


	public Transform boss8_AppearancePoint;
	public GameObject boss8_Appearance;


	public Transform lastBossZonePositionMove;
	public GameObject[] deletePartALL;



	public bool isON;
	public int actionStatus;
	private float countNextStatusDelay;
	public float countNextStatusTime;
	public GameObject[] placeDestroyList;
	public GameObject[] activeList;
	void Start () 
	{
		mybox = GetComponent<BoxCollider2D> ();

		cameraPosition = FindObjectOfType<CameraControllerState8> ().transform;
		bgMusic = FindObjectOfType<BG_music> ().GetComponent<AudioSource>();

		countNextStatusDelay = 0.0f;
	}

	void Update () 
	{
		if (isON == true) 
		{
			if (actionStatus == 0) 
			{
				// In status 0 the script waits countNextStatusTime seconds, as set in the
				// Inspector, before spawning the boss appearance.
				countNextStatusDelay += Time.deltaTime;
				if (countNextStatusDelay > countNextStatusTime) 
				{
					countNextStatusDelay = 0.0f;
					Instantiate (boss8_Appearance, boss8_AppearancePoint.position, boss8_AppearancePoint.rotation);
					actionStatus = 1;
				}
			}
			else if (actionStatus == 1) 
			{
				// Status 1 moves the camera 0.04 units down every frame and fades the music by
				// 1/5.3 of full volume per second, so a fade from volume 1 lasts about 5.3
				// seconds.
				cameraPosition.Translate (0, -0.04f, 0.0f);
				bgMusic.volume -= Time.deltaTime / 5.3f;
				if (bgMusic.volume <= 0) 
				{
					cameraShake.ShakeCameraXFunction (0.2f, 15.0f);
					// countNextStatusDelay was reset when status 0 ended, so status 2 waits a full
					// three seconds.
					countNextStatusTime = 3.0f;
					actionStatus = 2;
				}
			} 
			else if (actionStatus == 2) 
			{
				countNextStatusDelay += Time.deltaTime;
				if (countNextStatusDelay > countNextStatusTime) 
				{
					for (int l = 0; l < placeDestroyList.Length; l++) {
						placeDestroyList [l].GetComponent<S8_FlyStone_Place> ().LetsDestroy ();
					}
					// Sets the camera's isFollowingYD flag and removes every object tagged
					// PowerUP.
					FindObjectOfType<CameraControllerState8> ().isFollowingYD = true;
					GameObject[] powerUPs = GameObject.FindGameObjectsWithTag ("PowerUP");
					foreach (GameObject movePowerUPs in powerUPs) 
					{
						Destroy (movePowerUPs);
					}
					actionStatus = 3;
				}
			}
			else if (actionStatus == 3) 
			{
				lastBossZonePositionMove.position = new Vector3 (FindObjectOfType<CameraControllerState8> ().transform.position.x, lastBossZonePositionMove.position.y, 10.0f);
				// Setting 99 before the loop means this branch runs on exactly one frame.
				actionStatus = 99;
				for (int a = 0; a < activeList.Length; a++) 
				{
					activeList [a].active = true;
				}
				Invoke ("DeleteGroup", 5.0f);
			}



		}
	}


	void DeleteGroup(){
		// CancelInvoke stops every pending Invoke on this component, not just this call.
		CancelInvoke ();
		for (int z = 0; z < deletePartALL.Length; z++) {
			Destroy (deletePartALL [z].gameObject);
		}
	}








	void OnTriggerEnter2D(Collider2D ifTouch)
	{
		// While two living players exist, only the one further right can start the sequence, and
		// equal x starts nothing. Otherwise either player name starts it.
		if (FindObjectsOfType<Player2P> ().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0) {
			if (ifTouch.name == "Player") {
				if (FindObjectOfType<Player> ().transform.position.x > FindObjectOfType<Player2P> ().transform.position.x) {
					isON = true;
					mybox.enabled = false;
					mybox.isTrigger = false;
					FindObjectOfType<CameraControllerState8> ().isFollowingR = false;


					// canPause is cleared only when a DontDestroyPlayerSelected object exists.
					if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
						if (FindObjectOfType<DontDestroyPlayerSelected> ().canPause) {
							FindObjectOfType<DontDestroyPlayerSelected> ().canPause = false;
						}
					}
				}
			}

			if (ifTouch.name == "Player2P") {
				if (FindObjectOfType<Player2P> ().transform.position.x > FindObjectOfType<Player> ().transform.position.x) {
					isON = true;
					mybox.enabled = false;
					mybox.isTrigger = false;
					FindObjectOfType<CameraControllerState8> ().isFollowingR = false;

					if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
						if (FindObjectOfType<DontDestroyPlayerSelected> ().canPause) {
							FindObjectOfType<DontDestroyPlayerSelected> ().canPause = false;
						}
					}
				}
			}
		} else {
			if (ifTouch.name == "Player" || ifTouch.name == "Player2P") {
				isON = true;
				mybox.enabled = false;
				mybox.isTrigger = false;
				FindObjectOfType<CameraControllerState8> ().isFollowingR = false;

				if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
					if (FindObjectOfType<DontDestroyPlayerSelected> ().canPause) {
						FindObjectOfType<DontDestroyPlayerSelected> ().canPause = false;
					}
				}
			}
		}

	}
}
