/*
 * Spawns snowBoom copies at its position every countFinish seconds once an EnemyCreatorON trigger
 * switches it on, and removes itself on an off trigger.
 */
using UnityEngine;

public class SnowBoomCreator : MonoBehaviour
{
	public GameObject snowBoom;
	
	public bool isON;
	
	public float countFinish;
	private float countDelay;
	// Use this for initialization
	private void Start ()
	{
		// Starting the count at countFinish makes the first spawn happen on the first active
		// frame.
		countDelay = countFinish;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (isON) {
			countDelay += Time.deltaTime;
			if (countDelay > countFinish) {
				Instantiate (snowBoom, transform.position, transform.rotation);
				countDelay = 0;
			}
		}
	}
	
	private void  OnTriggerStay2D (Collider2D ifTouch)
	{
		if (ifTouch.tag == "EnemyCreatorON") {
			isON = true;
		}
		
		if (ifTouch.tag == "EnemyCreatorOFF" || ifTouch.name == "EnemyCreatorOnOFF_Left") {
			Destroy (gameObject);
		}
	}
} // End of class
