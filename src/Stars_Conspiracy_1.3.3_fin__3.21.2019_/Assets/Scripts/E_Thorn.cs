/*
 * Spike trap that cycles on a timer. When countActionDelay exceeds countActionTime, it drops
 * isStand for 0.51 s, then ReturnToStand restores it, and Animate sends isStand to every child
 * Animator each frame.
 */
using UnityEngine;

public class E_Thorn : MonoBehaviour
{
    BoxCollider2D mybox2D;

    Animator[] animators;

    public bool isStand;

    public float countActionDelay;
    public float countActionTime;

    float originCountActionDelay;
    float originCountActionTime;

    public bool countResetToZero;
    void Start()
    {
        mybox2D = GetComponent<BoxCollider2D>();

        animators = GetComponentsInChildren<Animator>();

        originCountActionDelay = countActionDelay;
        originCountActionTime = countActionTime;
    }

    void Update()
    {
        countActionDelay += Time.deltaTime;

        // The timer resets to 0 or to its start value. For example, with start 1, time 3 and
        // countResetToZero false, it fires after 2 s, then every 2 s.
        if (countActionDelay > countActionTime)
        {
            if (countResetToZero)
            {
                countActionDelay = 0;
            }
            if (!countResetToZero)
            {
                countActionDelay = originCountActionDelay;
            }

            isStand = false;

            Invoke(methodName: "ReturnToStand", time: 0.51f);
        }

        Animate();

    }
    void ReturnToStand()
    {
        isStand = true;
    }

    void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetBool("isStand", isStand);
        }
    }
}
