/*
 * Runs a spawned laser through a fixed timed life: a 0.45 s wind-up, an 8 s firing phase when a
 * Boss8 exists, a 0.6 s wind-down, then destruction. Each frame it writes the phase to every child
 * Animator as ActionStatus.
 */
using UnityEngine;

public class Boss8_DestoryLaser : MonoBehaviour
{
    private Animator[] animators;

    private CameraShakeForStage8 cameraShake;


    //物件狀態.
    public int actionStatus;

    //倒數時間.
    private float countNextActionStatusDelay;
    private float countShootTime;


    // Use this for initialization
    void Start ()
    {
        animators = GetComponentsInChildren<Animator>();

        cameraShake = FindObjectOfType<CameraShakeForStage8>().GetComponent<CameraShakeForStage8>();

        // Keeps x and y and fixes z at -5.
        transform.position = new Vector3(transform.position.x, transform.position.y, -5);

        if (FindObjectsOfType(typeof(Boss8)).Length >= 1)
        {
            // Without a Boss8, countShootTime stays 0, so firing ends on its first frame and the
            // laser lasts about 1.05 s.
            countShootTime = 8f;
        }

        countNextActionStatusDelay = 0;
	}
	
	
	void Update ()
    {

        //物件狀態01：預備 -> 狀態切換至02.
        if (actionStatus == 0)
        {
            countNextActionStatusDelay += Time.deltaTime;

            //OK -> 開始發射.
            if (countNextActionStatusDelay > 0.45f)
            {
                countNextActionStatusDelay = 0;
                actionStatus = 1;
            }
        }



        //物件狀態02：發射持續 -> 狀態切換至03.
        else if (actionStatus == 1)
        {
            // The counter restarts at 0 on each phase change, so the 8 s is counted from the start
            // of firing.
            countNextActionStatusDelay += Time.deltaTime;

            //OK -> 發射結束.
            if (countNextActionStatusDelay > countShootTime)
            {
                countNextActionStatusDelay = 0;
                actionStatus = 2;
            }
        }



        //物件狀態03：本身GameObject結束 -> 狀態切換至04.
        else if (actionStatus == 2)
        {
            countNextActionStatusDelay += Time.deltaTime;

            //OK -> 本身GameObject結束.
            if (countNextActionStatusDelay > 0.6f)
            {
                countNextActionStatusDelay = 0;
                actionStatus = 3;
            }
        }

        
        
        //物件狀態04：本身GameObject銷毀.
        else if (actionStatus == 3)
        {
            // Destroy is deferred to the end of the frame, so Animate still runs below.
            Destroy(gameObject);
        }

        //Animator且更新 -> END.
        Animate();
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
