/*
 * Picks one of three thunder types at random on start and sends it to every child animator each
 * frame.
 */
using UnityEngine;

public class Boss8_ThunderAnimation : MonoBehaviour
{
    private Animator[] animators;
    private int thunderType;

    void Start()
    {
        animators = GetComponentsInChildren<Animator>();

        // Random.Range(0, 3) yields 0, 1 or 2, and RandomType stores each value unchanged.
        RandomType(Random.Range(0, 3));
    }

    void Update()
    {
        Animate();
    }

    void RandomType(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                thunderType = 0;
                break;
            case 1:
                thunderType = 1;
                break;
            case 2:
                thunderType = 2;
                break;
        }
    }

    void Animate()
    {
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].SetInteger("ThunderType", thunderType);
        }
    }
}
