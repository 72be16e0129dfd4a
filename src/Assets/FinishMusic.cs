/*
 * Runs the stage-clear sequence. Start stops pausing and play-time counting on
 * DontDestroyPlayerSelected, caches the player transforms and schedules StartAfterDelay after
 * StartAudioDelay seconds. That call enables the AudioSource and sets canAutoMove, after which
 * Update walks the players rightward each frame and schedules TestChangeScene. TestChangeScene
 * picks the branch matching the loaded scene name, records the cleared stage number, moves the
 * players to (-99, -99), destroys the stage's root object and loads the next info scene.
 */
using UnityEngine;

public class FinishMusic : MonoBehaviour {
	
	private AudioSource StartAudio;
	
	public float StartAudioDelay;
	
	/// <summary>
	/// Cached in Start; each stays null if that player type is absent when Start runs.
	/// </summary>
	private Transform playerMove;
	private Transform player2PMove;
	
	public bool canAutoMove;
	
	/// <summary>
	/// Units per second added to both players' x while canAutoMove is true.
	/// </summary>
	public float playerMoveSpeed;
	private float playerHSP;
	
	
	private SpriteRenderer nextPlayerSprite;
	
	
	private GameObject deleteStageALL;

	// Use this for initialization
	void Start () {
		
		if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
			FindObjectOfType<DontDestroyPlayerSelected> ().canPause = false;
		}
		
		if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
			FindObjectOfType<DontDestroyPlayerSelected> ().startCountPlayTime = false;
		}
		
		if (FindObjectsOfType<Player> ().Length >= 1) {
			
			playerMove = FindObjectOfType<Player> ().transform;
		}
		if (FindObjectsOfType<Player2P> ().Length >= 1) {
			
			player2PMove = FindObjectOfType<Player2P> ().transform;
		}
		
		// StartAfterDelay later turns this AudioSource on by setting its enabled flag.
		StartAudio = GetComponent<AudioSource> ();
		
		// Both the music and the walk wait StartAudioDelay seconds.
		Invoke ("StartAfterDelay", StartAudioDelay);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (canAutoMove) {
			
			// Per-frame step: a playerMoveSpeed of 3 at a deltaTime of 0.02 moves each player 0.06
			// units right, and y is kept unchanged.
			playerHSP = playerMoveSpeed * Time.deltaTime;
			
			playerMove.transform.position = new Vector2 (playerMove.transform.position.x + playerHSP, playerMove.transform.position.y);
			
			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				player2PMove.transform.position = new Vector2 (player2PMove.transform.position.x + playerHSP, player2PMove.transform.position.y);
			}
			
			playerHSP = 0;
			
			// Every scene except LeveL6 changes after 5 seconds. LeveL6 gets 7 seconds and first
			// makes the Boss6P2_LeaveDoorController's BoxCollider2D an enabled trigger.
			if (Application.loadedLevelName != "LeveL6") {
			
				Invoke ("TestChangeScene", 5f);
			}
			else {
				
				if (FindObjectsOfType<Boss6P2_LeaveDoorController> ().Length >= 1) {
				
					FindObjectOfType<Boss6P2_LeaveDoorController> ().GetComponent<BoxCollider2D> ().enabled = true;
					FindObjectOfType<Boss6P2_LeaveDoorController> ().GetComponent<BoxCollider2D> ().isTrigger = true;
				}
			
				Invoke ("TestChangeScene", 7f);
			}
		}
	}
	
	/// <summary>
	/// Runs once, StartAudioDelay seconds after Start, and sets each present player's scale to
	/// (1,1,1) before the walk begins.
	/// </summary>
	void StartAfterDelay () {
		
		if (FindObjectsOfType<Player> ().Length >= 1) {
			playerMove.transform.localScale = new Vector3 (1, 1, 1);
		}
		
		if (FindObjectsOfType<Player2P> ().Length >= 1) {
			player2PMove.transform.localScale = new Vector3 (1, 1, 1);
		}
		
		
		StartAudio.enabled = true;
		
		canAutoMove = true;
	}
	
	
	/// <summary>
	/// The branches are separate ifs keyed on exact scene names: stage 1 is "Level" and the others
	/// are "LeveL2" to "LeveL7". A scene matching none of them stays loaded.
	/// </summary>
	void TestChangeScene () {
		
		if (Application.loadedLevelName == "Level") {
			
			if (FindObjectsOfType<Player> ().Length >= 1) {
				
				// Stage 1 sets jumpHeight to 0.205, stages 4 to 7 set 0.19, and stages 2 and 3
				// leave it unchanged.
				FindObjectOfType<Player> ().jumpHeight = 0.205f;
				playerMove.position = new Vector2 (-99, -99);
			}
			
			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				
				FindObjectOfType<Player2P> ().jumpHeight = 0.205f;
				player2PMove.position = new Vector2 (-99, -99);
			}
			
			
			if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
				// completeStage records the number of the stage just cleared, from 1 here up to 7
				// for LeveL7.
				FindObjectOfType<DontDestroyPlayerSelected> ().completeStage = 1;
			}
		
			// The stage's root object is looked up by name and destroyed before the next scene is
			// loaded.
			deleteStageALL = GameObject.Find ("Stage1");
			Destroy (deleteStageALL);
		
			
			Application.LoadLevel ("1To2_Info");
		}
		
		if (Application.loadedLevelName == "LeveL2") {
			
			if (FindObjectsOfType<Player> ().Length >= 1) {
				
				playerMove.position = new Vector2 (-99, -99);
			}
			
			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				
				player2PMove.position = new Vector2 (-99, -99);
			}
			
			if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
				FindObjectOfType<DontDestroyPlayerSelected> ().completeStage = 2;
			}
			
			
			deleteStageALL = GameObject.Find ("Stage2");
			Destroy (deleteStageALL);
		
			
			Application.LoadLevel ("2To3_Info");
		}
		
		if (Application.loadedLevelName == "LeveL3") {
			
			if (FindObjectsOfType<Player> ().Length >= 1) {
				
				playerMove.position = new Vector2 (-99, -99);
			}
			
			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				
				player2PMove.position = new Vector2 (-99, -99);
			}
			
			if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
				FindObjectOfType<DontDestroyPlayerSelected> ().completeStage = 3;
			}
			
			
			deleteStageALL = GameObject.Find ("Stage3");
			Destroy (deleteStageALL);
		
			
			Application.LoadLevel ("3To4_Info");
		}
		
		
		if (Application.loadedLevelName == "LeveL4") {
			
			if (FindObjectsOfType<Player> ().Length >= 1) {
				
				FindObjectOfType<Player> ().jumpHeight = 0.19f;
				playerMove.position = new Vector2 (-99, -99);
			}
			
			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				
				FindObjectOfType<Player2P> ().jumpHeight = 0.19f;
				player2PMove.position = new Vector2 (-99, -99);
			}
			
			if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
				FindObjectOfType<DontDestroyPlayerSelected> ().completeStage = 4;
			}
			
			
			deleteStageALL = GameObject.Find ("Stage4");
			Destroy (deleteStageALL);
		
			
			Application.LoadLevel ("4To5_Info");
		}
		
		if (Application.loadedLevelName == "LeveL5") {
			
			if (FindObjectsOfType<Player> ().Length >= 1) {
				
				FindObjectOfType<Player> ().jumpHeight = 0.19f;
				playerMove.position = new Vector2 (-99, -99);
			}
			
			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				
				player2PMove.position = new Vector2 (-99, -99);
				FindObjectOfType<Player2P> ().jumpHeight = 0.19f;
			}
			
			if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
				FindObjectOfType<DontDestroyPlayerSelected> ().completeStage = 5;
			}
			
			
			deleteStageALL = GameObject.Find ("Stage5");
			Destroy (deleteStageALL);
		
			
			Application.LoadLevel ("5To6_Info");
		}
		
		
		// LeveL6 reaches this branch after the 7-second delay set in Update.
		if (Application.loadedLevelName == "LeveL6") {
			
			if (FindObjectsOfType<Player> ().Length >= 1) {
				
				FindObjectOfType<Player> ().jumpHeight = 0.19f;
				playerMove.position = new Vector2 (-99, -99);
			}
			
			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				
				player2PMove.position = new Vector2 (-99, -99);
				FindObjectOfType<Player2P> ().jumpHeight = 0.19f;
			}
			
			if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
				FindObjectOfType<DontDestroyPlayerSelected> ().completeStage = 6;
			}
			
			
			deleteStageALL = GameObject.Find ("Stage6");
			Destroy (deleteStageALL);
		
			
			Application.LoadLevel ("6To7_Info");
		}
		
		
		if (Application.loadedLevelName == "LeveL7") {
			
			if (FindObjectsOfType<Player> ().Length >= 1) {
				
				FindObjectOfType<Player> ().jumpHeight = 0.19f;
				playerMove.position = new Vector2 (-99, -99);
			}
			
			if (FindObjectsOfType<Player2P> ().Length >= 1) {
				
				player2PMove.position = new Vector2 (-99, -99);
				FindObjectOfType<Player2P> ().jumpHeight = 0.19f;
			}
			
			if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
				FindObjectOfType<DontDestroyPlayerSelected> ().completeStage = 7;
			}
			
			
			deleteStageALL = GameObject.Find ("Stage7");
			Destroy (deleteStageALL);
		
			
			Application.LoadLevel ("7To8_Info");
		}
	}
}
