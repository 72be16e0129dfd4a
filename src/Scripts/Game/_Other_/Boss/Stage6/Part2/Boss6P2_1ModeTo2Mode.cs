/*
 * Plays the hand-off from the first boss form to the second. After a delay it fades the screen to
 * black, walks the players to the right while the camera follows, teleports players and camera to
 * the next start points and fades back in. It then returns control to the players and switches on
 * Boss6P2_2Mode. The steps are chained through loadingStatus (1, then 0, then -1) and canAutoMove,
 * and Invoke supplies the fixed waits between them.
 */
using UnityEngine;

public class Boss6P2_1ModeTo2Mode : MonoBehaviour {
	//玩家最後開始點
	public Transform playerLastStartPoint;
	//攝影機最後開始點
	public Transform cameraLastStartPoint;
	//進入狀態的音效
	public GameObject Boss6P2_2ModeReadySound;
	//玩家移動延遲時間
	public float canGoDelayTime;
	//玩家1本身
	private Transform playerMove;
	//玩家2本身
	private Transform player2PMove;
	//能否讓玩家自動往右方移動
	public bool canAutoMove;
	//玩家移動速度
	public float playerMoveSpeed;
	//玩家水平移動速度
	private float playerHSP;
	//玩家2移動速度
	public float player2PMoveSpeed;
	//玩家2水平移動速度
	private float player2PHSP;
	//是否開始
	private bool isON;
	//整體流程
	public int loadingStatus;
	//黑色圖片
	public GameObject blackColorPIC;
	//顏色變換延遲時間
	float countColorChangeDelay;
	//顏色變換時間
	public float countColorChangeTime;

	// Use this for initialization
	void Start () {
		// Resets both players' localScale to 1 before the automatic walk.
		if ( FindObjectsOfType (typeof(Player)).Length >= 1) {//如果場景上有第一個玩家
			playerMove = FindObjectOfType<Player>().transform;//指定
			playerMove.transform.localScale = new Vector3 (1, 1, 1);
		}
		if ( FindObjectsOfType (typeof(Player2P)).Length >= 1) {//如果場景上有第二個玩家
			player2PMove = FindObjectOfType<Player2P>().transform;//指定
			player2PMove.transform.localScale = new Vector3 (1, 1, 1);
		}
		isON = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps the black image on the camera every frame, even after isON is cleared.
		blackColorPIC.transform.position = FindObjectOfType<CameraControllerState6> ().transform.position;//指定黑色板的位置為當前攝影機的位置

		if (isON) {
			// The sequence only begins if loadingStatus starts at 1; this step moves it to 0.
			if (canAutoMove == false && loadingStatus == 1) {
				countColorChangeDelay += Time.deltaTime;//計算延遲時間
				if(countColorChangeDelay > countColorChangeTime){//如果計數大於設定的時間
					FindObjectOfType<BlackColorUse>().isStopChange = false;//同意讓黑色板切換狀態
					FindObjectOfType<BlackColorUse>().goBlack = true;//黑色板開始變成黑色
					Instantiate(Boss6P2_2ModeReadySound);//生成進入狀態的音效
					loadingStatus = 0;//將流程改為0
					countColorChangeDelay = 0f;//重設計數
					// After canGoDelayTime, canAutoMove turns on and the walk begins.
					Invoke ("StartAfterDelay", canGoDelayTime);//經過一段時間後可自由移動
				}
			}

			if (canAutoMove == true) {//如果可自由移動
				if ( FindObjectsOfType (typeof(Player)).Length >= 1) {//如果場景上有第一個玩家
					// Example: with a speed of 3 and deltaTime of 0.02, a player moves 0.06 units
					// right per frame. Assigning a Vector2 to position sets z to 0.
					playerHSP =  playerMoveSpeed * Time.deltaTime;//玩家1本身移動速度=移動速度*Time.deltaTime;
					playerMove.transform.position = new Vector2 (playerMove.transform.position.x + playerHSP, playerMove.transform.position.y);//玩家水平方向移動
				}
				if ( FindObjectsOfType (typeof(Player2P)).Length >= 1) {//如果場景上有第二個玩家
					player2PHSP = player2PMoveSpeed * Time.deltaTime;//玩家2本身移動速度=移動速度*Time.deltaTime;
					player2PMove.transform.position = new Vector2 (player2PMove.transform.position.x + player2PHSP, player2PMove.transform.position.y);//玩家2水平方向移動
				}
				playerHSP = 0f;//玩家水平方向歸0
				player2PHSP = 0f;//玩家2水平方向歸0

				// Setting loadingStatus to -1 makes both Invokes schedule only once. GoToPart2
				// runs at 4.2 s, and ReturnPlayerControl runs 4.6 s after it.
				if (loadingStatus == 0) {
					FindObjectOfType<CameraControllerState6>().isFollowing = true;
					Invoke ("GoToPart2", 4.2f);//前往第二大關
					Invoke ("ReturnPlayerControl", 8.8f);//歸還玩家控制權
					loadingStatus = -1;//關閉流程
				}
			}
		}
	}

	//可自由移動
	void StartAfterDelay(){
		canAutoMove = true;  
	}

	//前往第二大關
	void GoToPart2(){
		if ( FindObjectsOfType (typeof(Player)).Length >= 1) {//如果場景上有第一個玩家
			// Both players are placed on the same start point.
			FindObjectOfType<Player>().transform.position = 
				new Vector3 (playerLastStartPoint.position.x, playerLastStartPoint.position.y, 0);
		}
		if ( FindObjectsOfType (typeof(Player2P)).Length >= 1) {//如果場景上有第二個玩家
			FindObjectOfType<Player2P>().transform.position = 
				new Vector3 (playerLastStartPoint.position.x, playerLastStartPoint.position.y, 0);
		}
		// The camera is placed at z -10 and the shake object at z 1.
		FindObjectOfType<CameraControllerState6>().transform.position = 
			new Vector3 (cameraLastStartPoint.position.x, cameraLastStartPoint.position.y, -10);
		FindObjectOfType<CameraShakeComeBack>().transform.position = 
			new Vector3 (cameraLastStartPoint.position.x, cameraLastStartPoint.position.y, 1);
		FindObjectOfType<BlackColorUse>().isStopChange = false;//同意讓黑色板切換狀態
		FindObjectOfType<BlackColorUse>().goWhite = true;//黑色板開始變成白色
		// Stops the walk and the sequence in Update; only the black image keeps following the
		// camera.
		canAutoMove = false;
		isON = false;
	}

	//歸還玩家控制權
	void ReturnPlayerControl(){
		// Undoes the isDeath flags that Boss6P2_1Mode set when it died.
		if ( FindObjectsOfType (typeof(Player)).Length >= 1) {//如果場景上有第一個玩家
			FindObjectOfType<Player>().isDeath = false;//第1個玩家可以移動
		}
		if ( FindObjectsOfType (typeof(Player2P)).Length >= 1) {//如果場景上有第二個玩家
			FindObjectOfType<Player2P>().isDeath2P = false;//第2個玩家可以移動
		}
		FindObjectOfType<Boss6P2_2ModeMusic> ().GetComponent<AudioSource> ().enabled = true;//開啟音樂
		FindObjectOfType<CameraControllerState6>().isFollowing = false;
		FindObjectOfType<Boss6P2_2Mode> ().isON = true;//開啟2P最終Boss
		// Relies on Boss6P2_2ModeMusic, Boss6P2_2Mode and DeleteS6_Part2 being present in the
		// scene.
		Destroy(FindObjectOfType<DeleteS6_Part2>().gameObject);//刪除物件DeleteS6_Part2
		Destroy (gameObject);//刪除自身
	}
}
