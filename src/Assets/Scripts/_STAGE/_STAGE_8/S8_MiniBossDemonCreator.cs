/*
 * Spawns demon at this object's position and rotation each time the isON timer passes
 * countCreateTime.
 */
using UnityEngine;

public class S8_MiniBossDemonCreator : MonoBehaviour {

    public GameObject demon;

    public bool isON;
    public float countCreateDelay;
    public float countCreateTime;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (isON)
        {
            countCreateDelay += Time.deltaTime;

            if (countCreateDelay > countCreateTime)
            {
                // Resetting to 0 drops the overshoot: with countCreateTime 2 and 0.5-second
                // frames, a spawn comes every fifth frame.
                countCreateDelay = 0;
                Instantiate(demon, transform.position, transform.rotation);
            }
        }
	}
}
