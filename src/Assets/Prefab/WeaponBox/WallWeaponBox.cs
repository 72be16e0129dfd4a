/*
 * Cycles a weapon box between open and closed every 3.2 seconds, with a 0.2-second changing phase
 * in between. Every frame it copies its three state flags to each child Animator. While open the
 * object is tagged WeaponBox, and while closed it is Untagged.
 */
using UnityEngine;

public class WallWeaponBox : MonoBehaviour
{
    public bool isOpen;
    private bool isChange;
    public bool isClose;
    private Animator[] animators;
    private float countTimeStart;
    
    // Start is called before the first frame update
    void Start()
    {
        isChange = false;
        animators = GetComponentsInChildren<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        countTimeStart += Time.deltaTime;
        
        // Example: a box that starts open sets isChange at about 3.2 s, is closed 0.2 s later, and
        // reopens at about 6.6 s.
        if(countTimeStart > 3.2f)
        {
            BoxStatus();
            countTimeStart = 0f;
        }
        Animate();
    }
    void BoxStatus()
    {
        // The first check clears isOpen without setting isClose, so one call flips a single state.
        // If neither flag is set in the Inspector, the box never changes.
        if(isOpen == true)
        {
            isOpen = false;
            isChange = true;
            Invoke("BoxCLOSE", 0.2f);
        }
        if(isClose == true)
        {
            isClose = false;
            isChange = true;
            Invoke("BoxOPEN", 0.2f);
        }
       
        
    }
    void BoxOPEN()
    {
        isChange = false;
        isOpen = true;
        this.tag = "WeaponBox";
    }
    void BoxCLOSE()
    {
        isChange = false;
        isClose = true;
        this.tag = "Untagged";
    }
    void Animate()
    {
        for(int ani = 0;ani < animators.Length ; ani++)
        {
            animators[ani].SetBool("isOpen", isOpen);
            animators[ani].SetBool("isChange", isChange);
            animators[ani].SetBool("isClose", isClose);
        }
    }

}
