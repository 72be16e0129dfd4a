/*
 * Drives the final arena's background and its looping sound from Boss8's state, and keeps a
 * floating platform available. While a Boss8 exists and the referenced boss is on, it spawns a
 * platform at one of four random points whenever the boss is at actionStatus 0, has not jumped,
 * and no Boss8_StayZone is in the scene. In crazy mode it sets BG_Status to 2 during the
 * actionStatus 7 move and to 1 otherwise, enabling its AudioSource. Once no Boss8 remains, the
 * sound is switched off.
 */
using UnityEngine;

public class Boss8_LastBattleZoneBG : MonoBehaviour
{
    private Animator[] animators;
    private AudioSource myAudio;


    //撰寫Boss8的GameObject.
    public GameObject boss8;

    //**Boss8專屬的浮空站台.
    public GameObject stayZone;

    //浮空站台於場地外之生成位置.
    public Transform[] stayZoneCreatePoint;
    

    //背景的動態狀態特徵.
    private int BG_Status;



    void Start ()
    {
        animators = GetComponentsInChildren<Animator>();

        myAudio = GetComponent<AudioSource>();

        // BG_Status moves away from 0 only in crazy mode and is never set back to 0 here.
        BG_Status = 0;
	}
	

	void Update ()
    {
        //物件狀態決定在什麼時機執行什麼的背景動態與音效:

        //1: Boss8物件掃描.
        if (FindObjectsOfType(typeof(Boss8)).Length >= 1 && boss8.GetComponent<Boss8>().isON == true)
        {
            //日常狀態下生成浮空站台.
            if (boss8.GetComponent<Boss8>().actionStatus == 0 && boss8.GetComponent<Boss8>().jumped == false && FindObjectsOfType(typeof(Boss8_StayZone)).Length <= 0)
            {
                // The platform check runs every frame, so a new platform appears only after no
                // Boss8_StayZone is left.
                RandomStayZoneCreatePoint(Random.Range(0, 4));
            }
            
            if (boss8.GetComponent<Boss8>().crazyMode == true)
            {
                //Boss8之招式是(技7)時切換背景狀態2.
                if (boss8.GetComponent<Boss8>().actionStatus == 7)
                {
                    BG_Status = 2;
                }

                //Boss8非上述情況時，就切換狀態1.
                else
                {
                    BG_Status = 1;

                    //殘影狀態的BGM.
                    if (myAudio.enabled == false)
                    {
                        myAudio.enabled = true;
                    }
                }
            }
        }
        //2: Boss8物件不再存活. -> 關閉此物件內的自帶所有背景音效.
        else if (FindObjectsOfType(typeof(Boss8)).Length <= 0)
        {
            // Reached only when no Boss8 exists. If a Boss8 exists but is off, neither branch runs
            // and the sound keeps its current state.
            myAudio.enabled = false;
        }

        //Animator且更新 -> END.
        Animate();
    }



    //-----

    //隨機生成浮空站台於場地外.
    void RandomStayZoneCreatePoint(int randomNumber)
    {
        // Random.Range(0, 4) gives 0 to 3, so stayZoneCreatePoint needs at least four entries, and
        // only the first four are used.
        switch (randomNumber)
        {
            case 0:
                {
                    Instantiate(stayZone, stayZoneCreatePoint[0].position, stayZoneCreatePoint[0].rotation);
                    break;
                }
            case 1:
                {
                    Instantiate(stayZone, stayZoneCreatePoint[1].position, stayZoneCreatePoint[1].rotation);
                    break;
                }
            case 2:
                {
                    Instantiate(stayZone, stayZoneCreatePoint[2].position, stayZoneCreatePoint[2].rotation);
                    break;
                }
            case 3:
                {
                    Instantiate(stayZone, stayZoneCreatePoint[3].position, stayZoneCreatePoint[3].rotation);
                    break;
                }
            default:
                break;
        }
    }



    //**************************************

    //動畫.
    private void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetInteger("BG_Status", BG_Status);
        }
    }
}
