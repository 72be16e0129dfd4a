/*
 * Spawns the stoneUp prefab at randomly chosen scene anchors on a fixed interval, then destroys
 * itself after a set number of spawns. Start looks up fifteen anchors by name and resets the timer
 * and counter. Each time Update's timer passes countStoneUpTime, RandomStoneUpPoint stores one
 * anchor in finalSelectPoint and Instantiate spawns there, so the picker must run before the spawn
 * call.
 */
using UnityEngine;

public class RoarStoneUpEffect : MonoBehaviour {
    public GameObject stoneUp;
    private Transform stoneUpPoint0;
    private Transform stoneUpPoint1;
    private Transform stoneUpPoint2;
    private Transform stoneUpPoint3;
    private Transform stoneUpPoint4;
    private Transform stoneUpPoint5;
    private Transform stoneUpPoint6;
    private Transform stoneUpPoint7;
    private Transform stoneUpPoint8;
    private Transform stoneUpPoint9;
    private Transform stoneUpPoint10;
    private Transform stoneUpPoint11;
    private Transform stoneUpPoint12;
    private Transform stoneUpPoint13;
    private Transform stoneUpPoint14;

    /// <summary>
    /// Written by RandomStoneUpPoint and read right afterwards in Update; it holds the last anchor
    /// used.
    /// </summary>
    private Transform finalSelectPoint;

    private float countStoneUpDelay;
    /// <summary>
    /// Seconds between spawns; with 0.3, the first stone appears about 0.3 s after Start and the
    /// eleventh about 3.3 s after.
    /// </summary>
    public float countStoneUpTime;
    private int countTime;

    // Use this for initialization
    void Start () {
        // GameObject.Find only returns active objects with that exact name, so all fifteen StoneUP
        // anchors must be active when Start runs, or reading .transform throws.
        stoneUpPoint0 = GameObject.Find("StoneUP0").transform;
        stoneUpPoint1 = GameObject.Find("StoneUP1").transform;
        stoneUpPoint2 = GameObject.Find("StoneUP2").transform;
        stoneUpPoint3 = GameObject.Find("StoneUP3").transform;
        stoneUpPoint4 = GameObject.Find("StoneUP4").transform;
        stoneUpPoint5 = GameObject.Find("StoneUP5").transform;
        stoneUpPoint6 = GameObject.Find("StoneUP6").transform;
        stoneUpPoint7 = GameObject.Find("StoneUP7").transform;
        stoneUpPoint8 = GameObject.Find("StoneUP8").transform;
        stoneUpPoint9 = GameObject.Find("StoneUP9").transform;
        stoneUpPoint10 = GameObject.Find("StoneUP10").transform;
        stoneUpPoint11 = GameObject.Find("StoneUP11").transform;
        stoneUpPoint12 = GameObject.Find("StoneUP12").transform;
        stoneUpPoint13 = GameObject.Find("StoneUP13").transform;
        stoneUpPoint14 = GameObject.Find("StoneUP14").transform;

        countStoneUpDelay = 0f;
        // Eleven spawns happen before this object destroys itself.
        countTime = 11;
    }
	
	// Update is called once per frame
	void Update () {
        countStoneUpDelay += Time.deltaTime;

        // The timer starts at zero, so the first spawn waits a full interval instead of firing on
        // the first frame.
        if (countStoneUpDelay > countStoneUpTime && countTime>0)
        {
            RandomStoneUpPoint(Random.Range(0, 15));
            Instantiate(stoneUp, finalSelectPoint.position, finalSelectPoint.rotation);
            // Resetting to zero drops any overshoot past the interval, so spawns are never closer
            // together than countStoneUpTime.
            countStoneUpDelay = 0f;
            countTime--;
        }
        else if (countTime <= 0)
        {
            // Reached on the frame after the last spawn, because the decrement and this check fall
            // in separate frames.
            Destroy(gameObject);
        }
    }

    void RandomStoneUpPoint(int randomNumber)
    {
        // Integer Random.Range excludes its upper bound, so Update passes 0 to 14 and each value
        // maps to one anchor.
        switch (randomNumber)
        {
            case 0:
                finalSelectPoint = stoneUpPoint0;
                break;
            case 1:
                finalSelectPoint = stoneUpPoint1;
                break;
            case 2:
                finalSelectPoint = stoneUpPoint2;
                break;
            case 3:
                finalSelectPoint = stoneUpPoint3;
                break;
            case 4:
                finalSelectPoint = stoneUpPoint4;
                break;
            case 5:
                finalSelectPoint = stoneUpPoint5;
                break;
            case 6:
                finalSelectPoint = stoneUpPoint6;
                break;
            case 7:
                finalSelectPoint = stoneUpPoint7;
                break;
            case 8:
                finalSelectPoint = stoneUpPoint8;
                break;
            case 9:
                finalSelectPoint = stoneUpPoint9;
                break;
            case 10:
                finalSelectPoint = stoneUpPoint10;
                break;
            case 11:
                finalSelectPoint = stoneUpPoint11;
                break;
            case 12:
                finalSelectPoint = stoneUpPoint12;
                break;
            case 13:
                finalSelectPoint = stoneUpPoint13;
                break;
            case 14:
                finalSelectPoint = stoneUpPoint14;
                break;
        }
    }
}
