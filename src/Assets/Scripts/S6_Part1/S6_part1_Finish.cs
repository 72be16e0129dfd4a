/*
 * Runs the hand-off from the first part of stage 6 to the second. Once loadingStatus is 1 it waits
 * countColorChangeTime and fades the screen to black, then after StartAudioDelay it walks the
 * players right. Three seconds into the walk GoToPart2 teleports the players and camera and fades
 * back in. Three seconds after that, ReturnPlayerControl clears the players' death flags, enables
 * WallRight, the BG_music2 audio and camera following, then destroys the DeleteS6_Part1 object and
 * itself. The Invoke calls name these methods by string, so renaming them silently breaks the
 * sequence.
 */
using UnityEngine;

public class S6_part1_Finish : MonoBehaviour
{
    // 創建第二部的玩家出生點
    public Transform playerStartP2_Point;
    // 創建第二部的Camera出生點
    public Transform cameraStartP2_Point;

    // 獲取開始音效
    AudioSource StartAudio;
    // 我音效間隔
    public float StartAudioDelay;

    // 創造要移動的玩家物件_1P
    Transform playerMove;
    // 創造要移動的玩家物件_2P
    Transform player2PMove;

    // 是否要讓玩家自動移動
    public bool canAutoMove;
    // 玩家移動速度
    public float playerMoveSpeed;
    float playerHSP;

    // 開啟
    bool isON;

    // 狀態
    public int loadingStatus;

    public GameObject blackColorPIC;
    float countColorChangeDelay;
    public float countColorChangeTime;
    
    /// <summary>
    /// Caches the transforms of the players present at start and resets their scale to 1 before the
    /// scripted walk.
    /// </summary>
    void Start()
    {
        if (FindObjectsOfType<Player>().Length >= 1)
        {
            playerMove = FindObjectOfType<Player>().transform;
            playerMove.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            player2PMove = FindObjectOfType<Player2P>().transform;
            player2PMove.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        StartAudio = GetComponent<AudioSource>();

        isON = true;
    }
	
	void Update()
    {
        if(isON)
        {
            // With loadingStatus at 1 this counts time, then requests the fade to black and drops
            // the status to 0, so this block runs once.
            if (!canAutoMove && loadingStatus == 1)
            {
                countColorChangeDelay += Time.deltaTime;

                if(countColorChangeDelay > countColorChangeTime)
                {
                    FindObjectOfType<BlackColorUse>().isStopChange = false;
                    FindObjectOfType<BlackColorUse>().goBlack = true;

                    this.loadingStatus = 0;
                    countColorChangeDelay = 0;
                    // canAutoMove turns on only after StartAudioDelay seconds, which gives the
                    // fade that long before the walk starts.
                    this.Invoke("StartAfterDelay", StartAudioDelay);
                }
            }
            
            // 讓玩家自動移動
            if (this.canAutoMove)
            {
                // Per-frame step: for example, speed 3 at 0.02 s per frame moves each player 0.06
                // units right.
                playerHSP = playerMoveSpeed * Time.deltaTime;

                if (FindObjectsOfType<Player>().Length >= 1)
                {
                    playerMove.transform.position = new Vector2(playerMove.transform.position.x + playerHSP, playerMove.transform.position.y);
                }

                if (FindObjectsOfType<Player2P>().Length >= 1)
                {
                    player2PMove.transform.position = new Vector2(player2PMove.transform.position.x + playerHSP, player2PMove.transform.position.y);
                }
                
                playerHSP = 0;

                // Status 0 schedules the two steps once, and -1 keeps later frames from scheduling
                // them again; GoToPart2 fires 3 s and ReturnPlayerControl 6 s after this frame.
                if (loadingStatus == 0)
                {
                    this.Invoke("GoToPart2", 3.0f);
                    this.Invoke("ReturnPlayerControl", 6.0f);
                    loadingStatus = -1;
                }
            }
        }
    }

    // 判斷是否開始移動
    void StartAfterDelay()
    {
        this.canAutoMove = true;
    }

    // 跳去第二部
    void GoToPart2()
    {
        if (FindObjectsOfType<Player>().Length >= 1)
        {
            FindObjectOfType<Player>().transform.position = new Vector3(playerStartP2_Point.position.x, playerStartP2_Point.position.y, 0f);
        }

        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            FindObjectOfType<Player2P>().transform.position = new Vector3(playerStartP2_Point.position.x, playerStartP2_Point.position.y, 0f);
        }

        FindObjectOfType<CameraControllerState6>().transform.position = new Vector3(cameraStartP2_Point.position.x, cameraStartP2_Point.position.y, -10f);

        FindObjectOfType<BlackColorUse>().isStopChange = false;
        FindObjectOfType<BlackColorUse>().goWhite = true;

        this.canAutoMove = false;
        // Clearing isON stops all of Update, but the pending ReturnPlayerControl call still fires
        // because Invoke does not check this flag.
        this.isON = false;
    }

    // 讓玩家回到視野內
    void ReturnPlayerControl()
    {
        if (FindObjectsOfType<Player>().Length >= 1)
        {
            FindObjectOfType<Player>().isDeath = false;
        }

        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            FindObjectOfType<Player2P>().isDeath2P = false;
        }

        if (FindObjectsOfType<WallRight>().Length >= 1)
        {
            FindObjectOfType<WallRight>().enabled = true;
        }

        FindObjectOfType<BG_music2>().GetComponent<AudioSource>().enabled = true;

        FindObjectOfType<CameraControllerState6>().isFollowing = true;

        // This object is destroyed only here, after both invoked steps have run; destroying it
        // earlier would cancel the pending Invoke calls.
        Destroy(FindObjectOfType<DeleteS6_Part1>().gameObject);
        Destroy(this.gameObject);
    }
}
