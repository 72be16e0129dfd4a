/*
 * Moves through the info screens of stages 1 to 8 each time Escape is pressed: an intro info
 * scene, then the stage info scene, then the matching transition scene. After the finish scenes it
 * removes the player objects and shows FinishResult, and from there it removes the selection
 * object and returns to Start. The DeletePage object found in Start is destroyed at the end of
 * every call to NextStage.
 */
using UnityEngine;

public class InfoStageGoToStage : MonoBehaviour {

    GameObject deletePage;

	// Use this for initialization
	void Start () {
        deletePage = GameObject.Find ("DeletePage");
	}
	
	// Update is called once per frame
	void Update () {
	    // GetKeyDown is true only on the frame the key goes down, so holding Escape advances once;
	    // a full garbage collection runs before each advance.
	    if(Input.GetKeyDown(KeyCode.Escape)){
            System.GC.Collect();
            NextStage();
        }
	}

    void NextStage(){
        if (Application.loadedLevelName == "0To1_Info") {
            Application.LoadLevel ("Stage1_Info");
        }else if (Application.loadedLevelName == "Stage1_Info") {

            // A selected value of 0 routes to the one-player transition scene, and any other value
            // routes to the two-player one.
            if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0){
                Application.LoadLevel ("Change0To1");
            }else{
                Application.LoadLevel ("Change0To1_2Play");
            }
        }

        // These are separate if statements, but every scene name tested appears in only one of
        // them, so at most one branch acts per call.
        if (Application.loadedLevelName == "1To2_Info") {
            Application.LoadLevel ("Stage2_Info");
        } else if (Application.loadedLevelName == "Stage2_Info") {
            Application.LoadLevel ("Change1To2");
        }

        if (Application.loadedLevelName == "2To3_Info") {
            Application.LoadLevel ("Stage3_Info");
        } else if (Application.loadedLevelName == "Stage3_Info") {
            Application.LoadLevel ("Change2To3");
        }

        if (Application.loadedLevelName == "3To4_Info") {
            Application.LoadLevel ("Stage4_Info");
        } else if (Application.loadedLevelName == "Stage4_Info") {
            Application.LoadLevel ("Change3To4");
        }

        if (Application.loadedLevelName == "4To5_Info") {
            Application.LoadLevel ("Stage5_Info");
        } else if (Application.loadedLevelName == "Stage5_Info") {
            Application.LoadLevel ("Change4To5");
        }

        if (Application.loadedLevelName == "5To6_Info") {
            Application.LoadLevel ("Stage6_Info");
        } else if (Application.loadedLevelName == "Stage6_Info") {
            Application.LoadLevel ("Change5To6");
        }

        if (Application.loadedLevelName == "6To7_Info") {
            Application.LoadLevel ("Stage7_Info");
        } else if (Application.loadedLevelName == "Stage7_Info") {
            Application.LoadLevel ("Change6To7");
        }

        if (Application.loadedLevelName == "7To8_Info") {
            Application.LoadLevel ("Stage8_Info");
        } else if (Application.loadedLevelName == "Stage8_Info") {
            Application.LoadLevel ("Change7To8");
        }

        // The players are destroyed here, before FinishResult is loaded, so the result screen is
        // reached without them.
        if (Application.loadedLevelName == "Stage6_Finish" || Application.loadedLevelName == "Stage7_Finish" || Application.loadedLevelName == "Stage8_Finish") {
            if (FindObjectsOfType<Player> ().Length >= 1) {
                Destroy (FindObjectOfType<Player> ().gameObject);
            }
            if (FindObjectsOfType<Player2P> ().Length >= 1) {
                Destroy (FindObjectOfType<Player2P> ().gameObject);
            }
            Application.LoadLevel ("FinishResult");
        }else if(Application.loadedLevelName == "FinishResult"){
            // Destroying the selection object here means no DontDestroyPlayerSelected from this
            // run remains when Start loads.
            if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
                Destroy (FindObjectOfType<DontDestroyPlayerSelected> ().gameObject);
            }
            Application.LoadLevel ("Start");
        }

        Destroy (deletePage);
    }
}
