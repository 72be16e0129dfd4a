/*
 * Arms a timed sequence when a player or the boss start line enters this trigger. It then switches
 * on the objects in turnON one at a time, last entry first, and destroys itself once all are
 * handled. OnTriggerEnter2D sets isON only once, guarded by firstTime. Update then counts time and
 * sets isON on each StoneDown or StoneDownAttack component, chosen by object name.
 */
using UnityEngine;

public class StoneDown_Trigger : MonoBehaviour {
    public GameObject[] turnON;
    public GameObject fallingDownStoneSound;
    public bool isON;

    private int countAmount;

    private float countDownDelay;
    public float countDownTime;
    private bool firstTime;

    // Use this for initialization
    void Start () {
        firstTime = true;
        countAmount = turnON.Length;
        // Starting the timer at the interval makes the first object switch on in the first active
        // frame. With three entries and 0.5, they fire at about 0, 0.5 and 1.0 s.
        countDownDelay = countDownTime;
    }
	
	// Update is called once per frame
	void Update () {
        if (isON)
        {
            countDownDelay += Time.deltaTime;
            if (countDownDelay > countDownTime && countAmount >0)
            {
                countAmount--;
                // Entries with other names are skipped, but each still uses up its slot and its
                // interval.
                if (turnON[countAmount].name == "StoneDown" || turnON[countAmount].name == "StoneDownB" || turnON[countAmount].name == "StoneDownC")
                {
                    turnON[countAmount].GetComponent<StoneDown>().isON = true;
                }
                else if (turnON[countAmount].name == "StoneDownAttack" || turnON[countAmount].name == "StoneDownAttackB" || turnON[countAmount].name == "StoneDownAttackC")
                {
                    turnON[countAmount].GetComponent<StoneDownAttack>().isON = true;
                }
                countDownDelay = 0.0f;
            }
            else if(countAmount <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // With two players present and Player alive, the touching player arms this only if the
        // other player is already to the right of it.
        if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0)
        {
            if ((ifTouch.name == "Player" && firstTime && FindObjectOfType<Player2P>().transform.position.x > transform.position.x) || (ifTouch.name == "Player2P"
            && firstTime && FindObjectOfType<Player>().transform.position.x > transform.position.x) || (ifTouch.name == "Boss7StartLine" && firstTime))
            {
                Instantiate(fallingDownStoneSound);
                firstTime = false;
                isON = true;
            }
        }
        else
        {
            if (ifTouch.name == "Player" && firstTime || ifTouch.name == "Player2P" && firstTime
            || ifTouch.name == "Boss7StartLine" && firstTime)
            {
                Instantiate(fallingDownStoneSound);
                firstTime = false;
                isON = true;
            }
        }
    }

}
