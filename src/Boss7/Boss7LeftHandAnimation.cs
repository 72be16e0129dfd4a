/*
 * Each frame, pushes the boss's hand animation status and main action status into the ActionStatus
 * and CancelAnimation parameters of every Animator found under this object at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss7LeftHandAnimation : MonoBehaviour
{
    private Animator[] animators;

    public GameObject Boss7;

    private int actionStatus;
    private int cancelAnimation;

    void Start()
    {
        animators = GetComponentsInChildren<Animator>();
    }//Start

    void Update()
    {
        // The right hand reads the same animationHandStatus field, so both hands always get the
        // same value.
        actionStatus = Boss7.GetComponent<Boss7>().animationHandStatus;
        cancelAnimation = Boss7.GetComponent<Boss7>().mainActionStatus;
        Animate();
    }//Update

    void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetInteger("ActionStatus", actionStatus);
            animators[a].SetInteger("CancelAnimation", cancelAnimation);
        }
    }//Animate
}//class
