/*
 * Ends the final stages. Start disables pausing and play-time counting, and StartAudioDelay
 * seconds later StartAfterDelay enables the AudioSource and sets canAutoMove. From then on Update
 * schedules ReturnTitle 8.2 seconds out. For LeveL6, LeveL7 or LeveL8, ReturnTitle records that
 * stage number as completeStage, destroys the matching Stage object and loads that stage's finish
 * scene.
 */
using UnityEngine;

public class FinishTheGame : MonoBehaviour {
	
	private AudioSource StartAudio;
	
	public float StartAudioDelay;
	
	
	/// <summary>
	/// Unlike in FinishMusic, no player is moved; this flag only gates the scheduling of
	/// ReturnTitle.
	/// </summary>
	public bool canAutoMove;
	
	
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
		
		StartAudio = GetComponent<AudioSource> ();
		
		Invoke ("StartAfterDelay", StartAudioDelay);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (canAutoMove) {
			
		
			Invoke ("ReturnTitle", 8.2f);
		}
	}
	
	void StartAfterDelay () {
		
		
		StartAudio.enabled = true;
		
		canAutoMove = true;
	}
	
	
	/// <summary>
	/// Scene names other than LeveL6, LeveL7 and LeveL8 match no branch, so nothing happens.
	/// </summary>
	void ReturnTitle () {
		
		
		if (Application.loadedLevelName == "LeveL6") {
		
			if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
				FindObjectOfType<DontDestroyPlayerSelected> ().completeStage = 6;
			}
			
			
			deleteStageALL = GameObject.Find ("Stage6");
			Destroy (deleteStageALL);
		
			
			Application.LoadLevel ("Stage6_Finish");
		}
		
		
		
		if (Application.loadedLevelName == "LeveL7") {
		
			if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
				FindObjectOfType<DontDestroyPlayerSelected> ().completeStage = 7;
			}
			
			
			deleteStageALL = GameObject.Find ("Stage7");
			Destroy (deleteStageALL);
		
			
			
			Application.LoadLevel ("Stage7_Finish");
		}
		
		
		if (Application.loadedLevelName == "LeveL8") {
		
			if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
				FindObjectOfType<DontDestroyPlayerSelected> ().completeStage = 8;
			}
			
			
			deleteStageALL = GameObject.Find ("Stage8");
			Destroy (deleteStageALL);
		
			
			Application.LoadLevel ("Stage8_Finish");
		}
	}
}
