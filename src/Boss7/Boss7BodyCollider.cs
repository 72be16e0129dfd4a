/*
 * When the boss is at start-action stage 2 and this collider meets the path point named
 * StepTwoLine, starts the boss's ready roar, enables the boss-zone music and destroys the marker
 * so it fires only once.
 */
using UnityEngine;
using UnityEngine.UI;
using XInputDotNetPure;

public class Boss7BodyCollider : MonoBehaviour
{
    public GameObject boss7;

    void Start()
    {

    }//Start

    void Update()
    {

    }//Update

    void OnTriggerEnter2D(Collider2D ifTouch) 
    {
        if (boss7.GetComponent<Boss7>().isStartAction == 2 && ifTouch.tag == "PathPoint" && ifTouch.name == "StepTwoLine")
        {
            boss7.GetComponent<Boss7>().StartReadyRoar();
            FindObjectOfType<BossZone_Music>().GetComponent<AudioSource>().enabled = true;
            Destroy(ifTouch.gameObject);

        }
    }//OnTriggerEnter2D    
}//class
