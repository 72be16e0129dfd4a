/*
 * Holds the run's choices and counters across scene loads. The title menu's StartController
 * supplies selected, difficultyStatus and isSecretComplete, while Update toggles pause with P,
 * advances a play clock and sends the game to the GameOver scene once the players run out of
 * lives.
 */
using UnityEngine;

public class DontDestroyPlayerSelected : MonoBehaviour
{
    public int selected;
    public int difficultyStatus;
    public int isSecretComplete;
    public bool canPause;
    public bool isStop;
    public bool startCountPlayTime;
    public int hour;
    public int min;
    public int second;
    public int deathCount;
    public int checkPlayersLife;
    public bool canGameOver;
    public int continuePoint = 3;
    public int completeStage;

    private StartController startController;
    private float playTime;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        // the menu sets Extreme after the call, in the same frame: keep reading it until the title is gone
        if (startController != null)
        {
            TakeStartMenuChoose();
        }

        if (canPause && Input.GetKeyDown(KeyCode.P))
        {
            isStop = !isStop;
        }
        if (!canPause)
        {
            isStop = false;
        }

        if (startCountPlayTime && !isStop)
        {
            playTime += Time.deltaTime;
            // Carries whole seconds out of the accumulator: 1.25 s becomes one more second with
            // 0.25 left over, and second reaching 60 rolls over into min.
            while (playTime >= 1)
            {
                playTime -= 1;
                second++;
                if (second >= 60) { second = 0; min++; }
                if (min >= 60) { min = 0; hour++; }
            }
        }

        Player player = FindObjectOfType<Player>();
        Player2P player2P = FindObjectOfType<Player2P>();
        checkPlayersLife = (player != null ? player.life : 0) + (player2P != null ? player2P.life : 0);
        // True only when at least one player exists and every player present has no lives left.
        // With no player objects at all it is false.
        bool lifeOut = (player != null || player2P != null) && (player == null || player.life <= 0) && (player2P == null || player2P.life <= 0);

        if (canGameOver && lifeOut)
        {
            // Cleared first, so GameOver loads once until canGameOver is set again.
            canGameOver = false;
            Application.LoadLevel("GameOver");
        }
    }

    public void UpdatePlayerSelectFromStartMenuChoose()
    {
        startController = FindObjectOfType<StartController>();
        TakeStartMenuChoose();
    }

    void TakeStartMenuChoose()
    {
        selected = startController.startPosition;
        difficultyStatus = startController.difficultyStatus;
        isSecretComplete = startController.isSecretComplete;
    }
}
