/*
 * Mirrors whether Boss8 is in its actionStatus 7 move onto this effect. Each frame it sets its own
 * actionStatus to 1 while the boss's is 7 and to 0 otherwise, then writes it to every child
 * Animator. With boss8 unassigned, the last value is kept and still written.
 */
using UnityEngine;
using XInputDotNetPure;

public class Boss8_Effect : MonoBehaviour
{
    //Boss8_M: 生成於Boss8正後方.

    private Animator[] animators;


    //定義Boss8的GameObject之組件.
    public GameObject boss8;

    //物件狀態.
    public int actionStatus;


    // Use this for initialization
    void Start ()
    {
        animators = GetComponentsInChildren<Animator>();
    }
	
	
	void Update ()
    {

        //Boss8的GameObject先被定義，方法才能影響到在此GameObject內的Boss8的Script.
        if (boss8 != null)
        {
            //物件狀態切換為01：假如Boss8的招式是(技7)時，Effect開啟.
            if (boss8.GetComponent<Boss8>().actionStatus == 7)
            {
                // Decided afresh every frame, so the effect switches off in the same frame the
                // boss leaves status 7.
                actionStatus = 1;
            }

            //物件狀態切換為00：假如Boss8不是招式(技7)，Effect關閉.
            else
            {
                actionStatus = 0;
            }

            //Animator且更新 -> END.
            Animate();
        }

        //Animator且更新 -> END.
        Animate();
    }



    //動畫.
    private void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetInteger("ActionStatus", actionStatus);
        }
    }
}
