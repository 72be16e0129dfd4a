/*
 * Title-menu controller. The arrow keys move a cursor through four rows: one player, two players,
 * difficulty and control type. Return either starts the game or cycles the value on that row. A
 * start locks input, flags the chosen player graphic, tells DontDestroyPlayerSelected to update,
 * and after goNextStageDelayTime loads the next scene. A timed key sequence can set
 * isSecretComplete or switch difficultyStatus to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartController : MonoBehaviour {

	private AudioSource myAudio;
	/// <summary>
	/// Cursor row 0–3. StartUI_animationController reads it each frame to drive its animators.
	/// </summary>
	public int startPosition;
	public int difficultyStatus;
	public int controlType;
	private bool canControl;
	public GameObject Player1;
	public GameObject Player2;
	public Transform selectPoint;
	public Transform selectPositionY_1Player;
	public Transform selectPositionY_2Players;
	public Transform selectPositionY_DifficultyStatus;
	public Transform selectPositionY_ControlType;
	public float goNextStageDelayTime;

	/// <summary>
	/// Number of correct keys entered so far in the secret sequence. It goes back to 0 after more
	/// than 2 s without a correct key.
	/// </summary>
	public int secretLifeUpStatus;	
	public int isSecretComplete;
	public GameObject secretCompleteSound;
	public GameObject extremeCompleteSound;
	private float timer;

	private bool up;
	private bool down;
	private bool left;
	private bool right;
	private bool b;
	private bool a;
	private bool start;

	private GameObject deleteStartPageALL;

	// Use this for initialization
	void Start () {
		myAudio = GetComponent<AudioSource> ();
		canControl = true;

		isSecretComplete = 0;
		secretLifeUpStatus = 0;
		Invoke ("startBGMusic", 1.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if (canControl) {
			if (Input.GetKeyDown (KeyCode.DownArrow)) {
				// Each press moves the cursor one row down and stops at row 3. Up works the same
				// way in reverse and stops at row 0.
				if (startPosition == 0) { 
					selectPoint.position = new Vector2 (selectPoint.position.x, selectPositionY_2Players.position.y);
					startPosition++;
				} else if (startPosition == 1) {
					selectPoint.position = new Vector2 (selectPoint.position.x, selectPositionY_DifficultyStatus.position.y);
					startPosition++;
				} else if (startPosition == 2) {
					selectPoint.position = new Vector2 (selectPoint.position.x, selectPositionY_ControlType.position.y);
					if (startPosition < 3) {
						startPosition++;
					}
				}
			}

			if (Input.GetKeyDown (KeyCode.UpArrow)) {
				if (startPosition == 3) {
					selectPoint.position = new Vector2 (selectPoint.position.x, selectPositionY_DifficultyStatus.position.y);
					startPosition--;
				} else if (startPosition == 2) {
					selectPoint.position = new Vector2 (selectPoint.position.x, selectPositionY_2Players.position.y);
					startPosition--;
				} else if (startPosition == 1) {
					selectPoint.position = new Vector2 (selectPoint.position.x, selectPositionY_1Player.position.y);
					if (startPosition > 0) {
						startPosition--;
					}
				}
			}

			if (Input.GetKeyDown (KeyCode.Return)) {
				if (startPosition == 0) {
					// canControl is cleared at once, so no more keys are handled during the delay
					// before ChangeScene.
					canControl = false;
					Invoke ("ChangeScene", goNextStageDelayTime);
					Player1.gameObject.GetComponent<StartUI_animationController> ().isON = true;
					if (FindObjectsOfType (typeof(DontDestroyPlayerSelected)).Length > 0) {
						FindObjectOfType<DontDestroyPlayerSelected> ().UpdatePlayerSelectFromStartMenuChoose ();
					}
				} else if (startPosition == 1) {
					canControl = false;
					Invoke ("ChangeScene", goNextStageDelayTime);
					Player2.gameObject.GetComponent<StartUI_animationController> ().isON = true;
					if (FindObjectsOfType (typeof(DontDestroyPlayerSelected)).Length > 0) {
						FindObjectOfType<DontDestroyPlayerSelected> ().UpdatePlayerSelectFromStartMenuChoose ();
					}
				} else if (startPosition == 2) {
					// Difficulty cycles 0 → 1 → 2 → 0, and control type cycles the same way.
					if (difficultyStatus == 2) {
						difficultyStatus = 0;
					} else {difficultyStatus++;}

				}else if(startPosition == 3){
					if (controlType == 2) {
						controlType = 0;
					} else {controlType++;}
				
				}
			}

			// The sequence runs only while no secret is complete and difficulty is not 3, so one
			// success ends it. A wrong key does not reset the progress; only the 2‑second timeout
			// does.
			if (isSecretComplete == 0 && difficultyStatus != 3) {

				timer += Time.deltaTime;
				if(timer > 2){
					secretLifeUpStatus = 0;
				}
				// Keys must arrive in this order: Keypad8, Keypad8, Keypad2, Keypad2, Keypad4,
				// Keypad6, Keypad4, Keypad6, B, A. Each correct key restarts the timer.
				if (secretLifeUpStatus == 0 && Input.GetKeyDown (KeyCode.Keypad8)) {
					secretLifeUpStatus++;
					timer = 0;
				} else if (secretLifeUpStatus == 1 && Input.GetKeyDown (KeyCode.Keypad8)){
					secretLifeUpStatus++;
					timer = 0;
				}else if (secretLifeUpStatus == 2 && Input.GetKeyDown (KeyCode.Keypad2)) {
					secretLifeUpStatus++;
					timer = 0;
				} else if (secretLifeUpStatus == 3 && Input.GetKeyDown (KeyCode.Keypad2)) {
					secretLifeUpStatus++;
					timer = 0;
				} else if (secretLifeUpStatus == 4 && Input.GetKeyDown (KeyCode.Keypad4)) {
					secretLifeUpStatus++;
					timer = 0;
				} else if (secretLifeUpStatus == 5 && Input.GetKeyDown (KeyCode.Keypad6)) {
					secretLifeUpStatus++;
					timer = 0;
				} else if (secretLifeUpStatus == 6 && Input.GetKeyDown (KeyCode.Keypad4)) {
					secretLifeUpStatus++;
					timer = 0;
				} else if (secretLifeUpStatus == 7 && Input.GetKeyDown (KeyCode.Keypad6)) {
					secretLifeUpStatus++;
					timer = 0;
				} else if (secretLifeUpStatus == 8 && Input.GetKeyDown (KeyCode.B)) {
					secretLifeUpStatus++;
					timer = 0;
				} else if (secretLifeUpStatus == 9 && Input.GetKeyDown (KeyCode.A)) {
					secretLifeUpStatus++;
					timer = 0;
				}else if (secretLifeUpStatus == 10 && Input.GetKeyDown (KeyCode.KeypadEnter)) {
					Instantiate (secretCompleteSound, this.transform.position, this.transform.rotation);
					timer = 0;
					isSecretComplete = 1;
				} else if (secretLifeUpStatus == 10 && Input.GetKeyDown (KeyCode.Keypad5)) {
					Instantiate (secretCompleteSound, this.transform.position, this.transform.rotation);
					timer = 0;
					isSecretComplete = 2;
				} else if (secretLifeUpStatus == 10 && startPosition < 2 && Input.GetKeyDown (KeyCode.Return)) {
					Instantiate (extremeCompleteSound, this.transform.position, this.transform.rotation);
					timer = 0;
					difficultyStatus = 3;
				}
			}
		}
	}

	void startBGMusic(){
		myAudio.enabled = true;
	}

	void ChangeScene(){
		// Destroys the "StageStart" object before loading "VideoSence".
		deleteStartPageALL = GameObject.Find ("StageStart");
		Destroy (deleteStartPageALL);
		Application.LoadLevel("VideoSence");
	}
}
