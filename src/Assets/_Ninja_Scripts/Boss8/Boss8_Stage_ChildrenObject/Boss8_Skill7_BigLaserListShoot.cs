/*
 * Runs one long laser burst while isON is true, moving actionStatus from 0 to 2 on fixed timers:
 * 0.55 s idle, 3.0 s firing, 0.7 s ending. After that it silences its AudioSource and turns itself
 * off. Meanwhile the AudioSource is pulsed on for 0.9 s and off for 0.1 s. Every frame, even while
 * off, the status and isON are written to all child Animators.
 */
using UnityEngine;

public class Boss8_Skill7_BigLaserListShoot : MonoBehaviour
{
    //Boss8_M: 用以產生較巨大的雷射柱.

    //MyBody組件.
    private Rigidbody2D mybody;

    //AudioSource組件.
    private AudioSource myAudio;

    //Animator組件.
    private Animator[] animators;


    //雷射柱列的GameObject.
    public GameObject bigLaserList;


    //物件開關.
    public bool isON;

    //物件狀態.
    public int actionStatus;

    //倒計時一.
    private float countNextActionStatusDelay;

    //倒計時二.
    private float countAudioDelay;



    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();

        myAudio = GetComponent<AudioSource>();

        animators = GetComponentsInChildren<Animator>();

        countNextActionStatusDelay = 0;
        countAudioDelay = 0;
    }
	
	
	void Update ()
    {
        if (isON == true)
        {
            // Two separate counters let the audio pulse run on its own clock, apart from the phase
            // timer.
            countNextActionStatusDelay += Time.deltaTime;

            countAudioDelay += Time.deltaTime;

            //開啟狀態.
            if (myAudio.enabled == true)
            {
                if (countAudioDelay > 0.9f)
                {
                    countAudioDelay = 0;

                    myAudio.enabled = false;
                }
            }

            //非開啟狀態.
            else if (myAudio.enabled == false)
            {
                if (countAudioDelay > 0.1f)
                {
                    countAudioDelay = 0;

                    // The pulse traced: enabled from 0 to 0.9 s, disabled until 1.0 s, then
                    // enabled again, a 1 s cycle.
                    myAudio.enabled = true;
                }
            }



            //物件狀態01：維持沈默 -> 狀態切換至02.
            if (actionStatus == 0)
            {
                //OK -> 變換為忙碌狀態.
                if (countNextActionStatusDelay > 0.55f)
                {
                    countNextActionStatusDelay = 0;
                    actionStatus = 1;
                }
            }



            //物件狀態02：演出持續3秒 -> 狀態切換至03.
            else if (actionStatus == 1)
            {
                //OK -> 演出結束.
                if (countNextActionStatusDelay > 3.0f)
                {
                    countNextActionStatusDelay = 0;
                    actionStatus = 2;
                }
            }



            //物件狀態03：倒數結束後關閉音效並切換開關.
            else if (actionStatus == 2)
            {
                //倒數結束後關閉音效並切換開關.
                if (countNextActionStatusDelay > 0.7f)
                {
                    countNextActionStatusDelay = 0;
                    myAudio.enabled = false;

                    // actionStatus is not reset to 0 here. If isON is turned back on, the burst
                    // resumes in phase 2 and ends again after 0.7 s unless something outside
                    // resets the status.
                    isON = false;
                }
            }
        }

        // Called outside the isON test so the Animators also see the off state.
        Animate();
    }



    //動畫.
    private void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetInteger("ActionStatus", actionStatus);
            animators[a].SetBool("isON", isON);
        }
    }
}
