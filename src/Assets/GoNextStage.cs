/*
 * Runs in a transition scene. After a delay set in the Inspector, it turns on game-wide flags on
 * the DontDestroyPlayerSelected object and clears the death flags of Player and Player2P. It then
 * moves whichever players exist to the spawn point for the next stage and loads that stage. Start
 * caches the player transforms and schedules TestChangeScene, which picks both the target scene
 * and the spawn point from the current scene name alone.
 */
using UnityEngine;

public class GoNextStage : MonoBehaviour {

    /// <summary>
    /// Cached in Start and left null when no Player exists; player2PMove works the same way for
    /// Player2P, and TestChangeScene checks for each player again before writing a position.
    /// </summary>
    Transform playerMove;
    Transform player2PMove;
    /// <summary>
    /// Seconds that Start passes to Invoke before TestChangeScene runs.
    /// </summary>
    public float goNextStageDelayTime;
    GameObject deletePage;

    // Use this for initialization
    void Start () {
        // GameObject.Find returns only an active object with exactly this name, so an inactive or
        // renamed DeletePage leaves this field null.
        deletePage = GameObject.Find ("DeletePage");

        if (FindObjectsOfType<Player> ().Length >= 1) {
            playerMove = FindObjectOfType<Player> ().transform;
        }
        if (FindObjectsOfType<Player2P> ().Length >= 1) {
            player2PMove = FindObjectOfType<Player2P> ().transform;
        }

        // Invoke looks the method up by its string name, so renaming TestChangeScene breaks this
        // scheduled call without any compile error.
        Invoke ("TestChangeScene", goNextStageDelayTime);
    }

    /// <summary>
    /// The flags are set before the scene switch, so pausing, play-time counting and game over are
    /// already on in the stage being loaded. Each FindObjectOfType is guarded by a count check
    /// because the lookup returns null when no such object exists.
    /// </summary>
    void TestChangeScene(){
        if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
            FindObjectOfType<DontDestroyPlayerSelected> ().canPause = true;
            FindObjectOfType<DontDestroyPlayerSelected> ().startCountPlayTime = true;
            FindObjectOfType<DontDestroyPlayerSelected> ().canGameOver = true;
        }
        if (FindObjectsOfType<Player> ().Length >= 1) {
            FindObjectOfType<Player> ().isDeath = false;
        }
        if (FindObjectsOfType<Player2P> ().Length >= 1) {
            FindObjectOfType<Player2P> ().isDeath2P = false;
        }

        // Each branch maps one transition scene to a spawn point and a target scene, and the
        // position is written before LoadLevel. For example, Change1To2 puts both players at (139,
        // 1.8) and loads LeveL2, while both Change0To1 variants load Level. A scene name that
        // matches no branch loads nothing, but the flags above are still set.
        if (Application.loadedLevelName == "Change0To1") {

            //Check Player exist or not
            if (FindObjectsOfType<Player> ().Length >= 1) {
                playerMove.position = new Vector2 (-8f, 5f);
            }
            if (FindObjectsOfType<Player2P> ().Length >= 1) {
                player2PMove.position = new Vector2 (-8f, 5f);
            }

            Application.LoadLevel ("Level");
        }else if (Application.loadedLevelName == "Change0To1_2Play") {

            if (FindObjectsOfType<Player> ().Length >= 1) {
                playerMove.position = new Vector2 (-8f, 5f);
            }
            if (FindObjectsOfType<Player2P> ().Length >= 1) {
                player2PMove.position = new Vector2 (-8f, 5f);
            }

            Application.LoadLevel ("Level");
        }else if (Application.loadedLevelName == "Change1To2") {

            if (FindObjectsOfType<Player> ().Length >= 1) {
                playerMove.position = new Vector2 (139f, 1.8f);
            }
            if (FindObjectsOfType<Player2P> ().Length >= 1) {
                player2PMove.position = new Vector2 (139f, 1.8f);
            }

            Application.LoadLevel ("LeveL2");
        }else if (Application.loadedLevelName == "Change2To3") {

            if (FindObjectsOfType<Player> ().Length >= 1) {
                playerMove.position = new Vector2 (-156f, 4f);
            }
            if (FindObjectsOfType<Player2P> ().Length >= 1) {
                player2PMove.position = new Vector2 (-156f, 4f);
            }

            Application.LoadLevel ("LeveL3");
        }else if (Application.loadedLevelName == "Change3To4") {

            if (FindObjectsOfType<Player> ().Length >= 1) {
                playerMove.position = new Vector2 (-2f, 0f);
            }
            if (FindObjectsOfType<Player2P> ().Length >= 1) {
                player2PMove.position = new Vector2 (-2f, 0f);
            }

            Application.LoadLevel ("LeveL4");
        }else if (Application.loadedLevelName == "Change4To5") {

            if (FindObjectsOfType<Player> ().Length >= 1) {
                playerMove.position = new Vector2 (-2f, 0f);
            }
            if (FindObjectsOfType<Player2P> ().Length >= 1) {
                player2PMove.position = new Vector2 (-2f, 0f);
            }

            Application.LoadLevel ("LeveL5");
        }else if (Application.loadedLevelName == "Change5To6") {

            if (FindObjectsOfType<Player> ().Length >= 1) {
                playerMove.position = new Vector2 (-65f, 27f);
            }
            if (FindObjectsOfType<Player2P> ().Length >= 1) {
                player2PMove.position = new Vector2 (-65f, 27f);
            }

            Application.LoadLevel ("LeveL6");
        }else if (Application.loadedLevelName == "Change6To7") {

            if (FindObjectsOfType<Player> ().Length >= 1) {
                playerMove.position = new Vector2 (-25f, 5f);
            }
            if (FindObjectsOfType<Player2P> ().Length >= 1) {
                player2PMove.position = new Vector2 (-25f, 5f);
            }

            Application.LoadLevel ("LeveL7");
        }else if (Application.loadedLevelName == "Change7To8") {

            if (FindObjectsOfType<Player> ().Length >= 1) {
                playerMove.position = new Vector2 (-44f, -20f);
            }
            if (FindObjectsOfType<Player2P> ().Length >= 1) {
                player2PMove.position = new Vector2 (-44f, -20f);
            }

            Application.LoadLevel ("LeveL8");
        }

        // Runs after whichever LoadLevel call was made, or after none, because LoadLevel returns
        // to this method and the code carries on.
        Destroy (deletePage);
    }
}
