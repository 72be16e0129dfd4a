/*
 * Starts the final boss fight when a player walks into this zone. OnTriggerEnter2D snaps the
 * camera and sets isON, and Update then runs three steps. First it stops the camera's vertical
 * follow. Next it waits countStartTime seconds, then enables the boss music, moves Boss8 and
 * switches it on. Last it disables the DeathZone collider, switches on both SuperWeaponCreator
 * objects, calls Boss8.CreateStayPlaceForNormalStatus and destroys itself. The first and last
 * steps each take a single frame.
 */
using UnityEngine;

public class Boss8StartLine : MonoBehaviour {

    private BoxCollider2D mybox;


    //** 以下為Public區 **
    //撰寫Boss8的GameObject.
    public GameObject boss8;

    //撰寫Boss8專屬背景音樂的AudioSource.
    public AudioSource LastBossZoneMusic;

    //以下兩項為SuperWeaponCreator的GameObject.
    public GameObject superWeaponCreatorL;
    public GameObject superWeaponCreatorR;

    //以下為DeathZone1的Boxcollider2D.
    public BoxCollider2D DeathZoneOFF;

    //開關.
    public bool isON;

    //物件狀態.
    public int actionStatus;

    //倒數Delay時間變數項.
    private float countStartDelay;
    public float countStartTime;


    void Start () {
        //定義此物件身上的組件 Box Collider 2D.
        mybox = GetComponent<BoxCollider2D>();

        //以下為各種變數定義.
        countStartDelay = 0;
    }


    void Update () {
		if (isON == true)
        {
            //物件狀態01：(執行於此)踏入時 -> 開始攝影機動態 -> 狀態切換至02.
            if (actionStatus == 0)
            {
                //鏡頭停止垂直方向綁定目標lock狀態，持續靜止更新座標，原目標視為GameObject，座標0;
                FindObjectOfType<CameraControllerState8>().isFollowingYD = false;

                //狀態切換.
                actionStatus = 1;
            }



            //物件狀態02：開始攝影機動態 -> 更新座標完成 -> 綁定垂直方向lock狀態 -> 開啟Boss8專屬背景音樂 -> Boss8物件在場景上執行Boss8進場動態 -> 狀態切換至03.
            else if (actionStatus == 1)
            {
                //攝影機平滑移動更新座標確認.
                countStartDelay += Time.deltaTime;

                //OK -> 開始攝影機動態.
                if (countStartDelay > countStartTime)
                {
                    countStartDelay = 0;

                    //Boss8專屬背景音樂的開啟.
                    LastBossZoneMusic.enabled = true;

                    //BOss8在場景上的進場動態.
                    boss8.transform.Translate(-40f, 0, 0);
                    // Translate moves the boss 40 units along x in its own local space. This is
                    // the only place here that turns Boss8 on, which is also what lets
                    // Boss8AttackZone start switching its tag.
                    boss8.GetComponent<Boss8>().isON = true;

                    //狀態切換.
                    actionStatus = 2;
                }
            }



            //物件狀態03：Boss8在場景上執行Boss8進場動態 -> 開啟 左端與右端兩隻圓球怪的Prefab -> 讓全域性創建"Boss8進場者掉落點標的物"的GameObject，以等待Boss8進場動態被執行 -> 狀態切換至04.
            else if (actionStatus == 2)
            {
                //DeathZone1的Box Collider 2D組件的關閉，以減免此區域提早被碰撞進而觸發遊戲結束的狀況發生（事件發生時，游標於左上角卻也捲軸移動視角，讓Boss8執行一套前奏於玩家後方，以避免此錯誤發生）.
                DeathZoneOFF.enabled = false;
                DeathZoneOFF.isTrigger = false;

                //在場景上放置左端與右端的兩顆圓球怪.
                superWeaponCreatorL.GetComponent<SuperWeaponCreator>().isON = true;
                // Step 2 runs once: all of these calls happen in the same frame as the Destroy
                // below, so nothing here is repeated.
                superWeaponCreatorR.GetComponent<SuperWeaponCreator>().isON = true;

                //側讓此GameObject讓全域性創建"Boss8進場者掉落點標的物"的GameObject，以等待Boss8進場動態被執行.
                boss8.GetComponent<Boss8>().CreateStayPlaceForNormalStatus();


                //狀態達成：Boss8中執行正式戰鬥並不影響當前物件，故物件結束作用並銷毀.
                Destroy(gameObject);
            }
        }
	}



    //**************************************

    //觸發事件——當此物件偵測到『玩家1 或 玩家2進入.
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Matches on the collider's GameObject name, not its tag, so only objects named exactly
        // Player or Player2P start the sequence. A repeat entry before the object is destroyed
        // snaps the camera again.
        if (ifTouch.name == "Player" || ifTouch.name == "Player2P")
        {
            //立即將攝影機拉到正確的最先位置.
            FindObjectOfType<CameraControllerState8>().transform.position = new Vector3(7.5f, -160, -10f);

            //BosZone區域的BoxCollider2D切換.
            mybox.enabled = true;
            mybox.isTrigger = true;

            //此物件開關切換為開啟.
            isON = true;
        }
    }
}
