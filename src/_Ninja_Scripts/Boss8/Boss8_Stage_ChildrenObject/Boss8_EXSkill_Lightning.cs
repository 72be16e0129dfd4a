/*
 * Spins a ring of lightning objects and switches them on for a set window before removing itself.
 * Start picks a spin direction at random, and every frame Update turns the ring 4 degrees about z
 * and advances a phase timer. After 0.85 s the phase becomes 1. countNextActionTime seconds later,
 * every entry in lightning has its audio, sprite, Animator and trigger collider enabled once. Five
 * seconds after that they are all disabled, the phase becomes 2, and the object is destroyed 0.6 s
 * later.
 */
using UnityEngine;

public class Boss8_EXSkill_Lightning : MonoBehaviour
{
    //Boss8_R: 區域性下雷狙擊.

    private Animator[] animators;


    //物件狀態.
    public int actionStatus;

    //List化——八道雷電閃.
    public GameObject[] lightning;

    //八道雷電閃的旋轉方向.
    private bool isLeft;

    //OFF狀態變更的一次性開關.
    private bool trunON_Change;

    //旋轉度數（直接影響八道雷電閃）.
    public float rotate;

    //倒數與切換物件狀態的時間.
    public float countNextActionDelay;
    public float countNextActionTime;


    // Use this for initialization
    void Start ()
    {
        animators = GetComponentsInChildren<Animator>();

        //讓此GameObject產生於初期狀態時，使本身的特性影響到此GameObject旗下的"GameObject".
        trunON_Change = true;

        //讓此GameObject初期化時，時間變數歸零.
        countNextActionDelay = 0;

        //此GameObject產生時，讓隨機函式判定旋轉方向.
        RandomRotateDirection(Random.Range(0, 2));
	}
	
	
	void Update ()
    {

        // One counter serves all phases and is zeroed on each change, so each threshold is
        // measured from the start of its phase.
        countNextActionDelay += Time.deltaTime;

        //八道雷電閃旋轉.
        if (isLeft == true)
        {
            // The step is per frame, not per second, so spin speed follows the frame rate; at 60
            // frames per second the ring turns 240 degrees a second.
            rotate -= 4f;
        }
        else if (isLeft == false)
        {
            rotate += 4f;
        }
        // While only this line rotates the object, the quaternion's x and y stay 0, so the result
        // is a pure z rotation of rotate degrees.
        transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, rotate);



        //物件狀態01，不執行任何動作但維持Animator執行中.
        if (actionStatus == 0)
        {
            //OK -> 開啟八道雷電閃.
            if (countNextActionDelay > 0.85f)
            {
                countNextActionDelay = 0;
                actionStatus = 1;
            }
        }


        //物件狀態2，開啟八道雷電閃 -> 關閉八道雷電閃 -> 狀態切換至03.
        else if (actionStatus == 1)
        {
            //OK -> 關閉八道雷電閃.
            if (countNextActionDelay > countNextActionTime + 5f)
            {
                // Checked first because it is the later threshold, so the else-if below sees only
                // delays between countNextActionTime and countNextActionTime + 5. With
                // countNextActionTime 1, the lightning is on from about 1.85 s to 6.85 s after
                // spawn.
                countNextActionDelay = 0;

                for (int a = 0; a < lightning.Length; a++)
                {
                    lightning[a].GetComponent<AudioSource>().enabled = false;
                    lightning[a].GetComponent<SpriteRenderer>().enabled = false;
                    lightning[a].GetComponent<Animator>().enabled = false;
                    lightning[a].GetComponent<BoxCollider2D>().enabled = false;
                    // isTrigger is switched together with enabled, matching how the enabling loop
                    // sets both.
                    lightning[a].GetComponent<BoxCollider2D>().isTrigger = false;
                }

                actionStatus = 2;
            }

            //OK -> 開啟八道雷電閃.
            else if (countNextActionDelay > countNextActionTime && trunON_Change == true)
            {
                trunON_Change = false;

                for (int a = 0; a < lightning.Length; a++)
                {
                    lightning[a].GetComponent<AudioSource>().enabled = true;
                    lightning[a].GetComponent<SpriteRenderer>().enabled = true;
                    lightning[a].GetComponent<Animator>().enabled = true;
                    lightning[a].GetComponent<BoxCollider2D>().enabled = true;
                    lightning[a].GetComponent<BoxCollider2D>().isTrigger = true;
                }
            }
        }



        //物件狀態3，本身GameObject結束.
        else if (actionStatus == 2)
        {
            //OK -> 本身GameObject結束.
            if (countNextActionDelay > 0.6f)
            {
                // Destroy takes effect at the end of the frame, so Animate below still runs.
                Destroy(gameObject);
            }
        }

        Animate();
    }



    //**************************************

    //此GameObject產生時，讓隨機函式判定旋轉方向.
    private void RandomRotateDirection(int randomNumber)
    {
        // Random.Range(0, 2) on ints yields 0 or 1, so each direction has an even chance.
        switch (randomNumber)
        {
            case 0:
                {
                    isLeft = true;
                    break;
                }
            case 1:
                {
                    isLeft = false;
                    break;
                }
        }
    }



    //**************************************

    //動畫.
    private void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetInteger("ActionStatus", actionStatus);
        }
    }
}
