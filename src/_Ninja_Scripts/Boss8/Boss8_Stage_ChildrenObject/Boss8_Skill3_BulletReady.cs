/*
 * Opens the light-ball attack with a slow-motion effect. Start mirrors it to the boss's facing,
 * schedules Finish at 0.5 s to spawn superBullet and destroy itself, and schedules TimeScaleReturn
 * at waitTime to restore normal time. While isON, Update drops Time.timeScale to 0.1 whenever it
 * is at 1 or more. It then raises it by 0.03 each frame, or by 0.015 when more than one of these
 * objects exists, and sets fixedDeltaTime to 0.002 times the scale.
 */
using UnityEngine;

public class Boss8_Skill3_BulletReady : MonoBehaviour
{
    //Boss8_M：光球射線.

    //定義Boss8的GameObject.
    private GameObject boss8;

    //光球射線（內含彈道運動）.
    public GameObject superBullet;

    //誰是準備者.
    private bool isON;

    //慢動作持續時間.
    public float waitTime;


    void Start ()
    {
        //定義Boss8的GameObject.
        boss8 = FindObjectOfType<Boss8>().gameObject;

        //圖層鎖定.
        transform.position = new Vector3(transform.position.x, transform.position.y, -1);

        //將準備者切換為開啟.
        isON = true;

        //GameObject方位 -> flippedX調整.
        if (boss8.transform.localScale.x > 0)
        {
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }

        //0.5秒後，產生彈道運動的GameObject.
        Invoke("Finish", 0.5f);

        //慢動作持續.
        Invoke("TimeScaleReturn", waitTime);
    }
	

	void Update ()
    {
        //準備者是自己時，操作慢動作.
        if (isON == true)
        {
            //時間尺度為正常時，切換為慢動作.
            if (Time.timeScale >= 1f)
            {
                // Example: starting from 0.1, the 0.03 steps reach 1 after 30 frames. While isON
                // stays true, the next frame drops the scale back to 0.1, so the slow-down
                // repeats.
                Time.timeScale = 0.1f;
            }

            else
            {
                //假如場景上的"誰是準備者"超過（一個）則減慢時間恢復速度.
                if (FindObjectsOfType(typeof(Boss8_Skill3_BulletReady)).Length <= 1)
                {
                    Time.timeScale += 0.03f;
                }
                else
                {
                    Time.timeScale += 0.015f;
                }

                //時間變數影響到世界內所有動作.
                Time.fixedDeltaTime = 0.002f * Time.timeScale;
            }
        }
	}



    //**************************************

    //結束正在應用的時間變數.
    void TimeScaleReturn()
    {
        // Invoke delays count in scaled time, so both timers run slower during the slow-down.
        // Finish destroys the object, which cancels any pending Invoke, so TimeScaleReturn runs
        // only if waitTime is shorter than Finish's 0.5 s.
        isON = false;
        // Sets 0.02 directly rather than 0.002 times the scale.
        Time.fixedDeltaTime = 0.02f;
        Time.timeScale = 1;
    }

    //結束此物件.
    void Finish()
    {
        Instantiate(superBullet, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
