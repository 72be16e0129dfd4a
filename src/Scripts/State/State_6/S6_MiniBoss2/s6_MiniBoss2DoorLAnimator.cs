/*
 * Copies the boss's left door state into the isClose bool of every Animator under this object each
 * frame. The door shows closed while doorL_ActionStatus is 0 and open otherwise.
 */
using UnityEngine;

public class s6_MiniBoss2DoorLAnimator : MonoBehaviour
{
    private Animator[] animators;
    public GameObject miniBoss2;

    public bool isClose;

    // Use this for initialization
    void Start()
    {
        animators = GetComponentsInChildren<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (miniBoss2.GetComponent<s6_MiniBoss2>().doorL_ActionStatus == 0)
        {
            isClose = true;
        }
        else
        {
            isClose = false;
        }

        Animate();
    }

    void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetBool("isClose", isClose);
        }
    }
}
