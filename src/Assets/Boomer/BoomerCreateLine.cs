/*
 * Waits until an object tagged MainCamera enters its trigger, then spawns one boomer per frame at
 * each create point, last point first. Once every point has been used, it activates each
 * openStoneCreator object and removes itself.
 */
using UnityEngine;

public class BoomerCreateLine : MonoBehaviour {

    public GameObject boomer;
    public Transform[] boomerCreatePoint;
    public GameObject[] openStoneCreator;
    public bool isON;
    int createTime;

	// Use this for initialization
	void Start () {
        // The counter doubles as the next index, decremented before use. With three points,
        // successive frames spawn at indices 2, 1 and 0.
        createTime = boomerCreatePoint.Length;
	}
	
	// Update is called once per frame
	void Update () {
        if(isON)
        {
            if(createTime > 0)
            {
                createTime--;
                Instantiate(boomer, boomerCreatePoint[createTime].position, boomerCreatePoint[createTime].rotation);
            }
            else if(createTime <= 0)
            {
                //openStoneCrateor ON
                for (int a = 0; a < openStoneCreator.Length; a++)
                {
                    openStoneCreator[a].active = true;
                }
                Destroy(gameObject);
            }
        }
	}

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if(ifTouch.tag == "MainCamera" && !isON)
        {
            isON = true;
        }
    }
}
