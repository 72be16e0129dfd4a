/*
 * On the first touch by an object named Player or Player2P, starts activating the FlyStone objects
 * in turnON one at a time, from the last entry to the first, every countDownTime seconds. It
 * destroys itself once all of them are on.
 */
using UnityEngine;

public class FlyStone_Trigger : MonoBehaviour
{
   public GameObject[] turnON;
    public bool isON;
    int countAmount;
    float countDownDelay;
    public float countDownTime;
    bool firstTime;
    // Start is called before the first frame update
    void Start()
    {
        firstTime = true;
        countAmount = turnON.Length;
        // Starting at countDownTime makes the first stone launch on the first active frame. With 3
        // stones and 1 second, they launch at about 0, 1 and 2 seconds.
        countDownDelay = countDownTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (isON)
        {
            countDownDelay = countDownDelay + Time.deltaTime;
            if (countDownDelay > countDownTime && countAmount > 0)
            {

                countAmount--;
                turnON[countAmount].GetComponent<FlyStone>().isON = true;
                countDownDelay = 0;
            }
            else if (countAmount <= 0)
            {
                Destroy(this.gameObject);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.name == "Player" && firstTime || ifTouch.name == "Player2P" && firstTime)
        {
            firstTime = false;
            isON = true;
        } 
    }
}
