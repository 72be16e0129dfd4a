/*
 * Waits 2 s, spawns the wind laser sound, moves to status 1, and destroys itself 0.2 s later, with
 * child animators following actionStatus.
 */
using UnityEngine;

public class Boss8_WindLaserAfterJump : MonoBehaviour
{
    private Animator[] animators;

    public GameObject windLaserSound;

    public int actionStatus;

    private float countNextActionStatusDelay;

    void Start()
    {
        animators = GetComponentsInChildren<Animator>();

        countNextActionStatusDelay = 0;
    }

    void Update()
    {
        countNextActionStatusDelay += Time.deltaTime;

        if(actionStatus == 0)
        {
            if(countNextActionStatusDelay > 2)
            {
                countNextActionStatusDelay = 0;
                // The sound object is created with the prefab's own position, since none is
                // passed.
                Instantiate(windLaserSound);
                actionStatus = 1;
            }
        }
        else if (actionStatus == 1)
        {
            if( countNextActionStatusDelay > 0.2f)
            {
                countNextActionStatusDelay = 0;
                // Status 1 lasts only 0.2 s, giving the animators a short final state before
                // removal.
                Destroy(gameObject);
            }
        }



        Animate();
    }

    void Animate()
    {
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].SetInteger("ActionStatus", actionStatus);
        }
    }




}
