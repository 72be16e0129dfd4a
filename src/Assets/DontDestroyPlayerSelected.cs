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
    public int continuePoint;
    public int completeStage;

    public void UpdatePlayerSelectFromStartMenuChoose()
    {
    }
}
