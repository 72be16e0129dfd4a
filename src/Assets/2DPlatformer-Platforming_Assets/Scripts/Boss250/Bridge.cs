/*
 * Waits for a Player-tagged collider to touch its trigger, then after a short delay spawns the
 * boom prefab at three fixed points and destroys its own object.
 */
using UnityEngine;

public class Bridge : MonoBehaviour {

	public GameObject boom;

	public Transform boomPoint01;
	public Transform boomPoint02;
	public Transform boomPoint03;

	private float countStart;

	bool isOFF;
	void Start () {
		countStart = 0.0f;
		isOFF = true;
	}
	
	void Update () {
		if (isOFF != true) {
			countStart += Time.deltaTime;
		}
		Boom();

	}

	void OnTriggerEnter2D(Collider2D ifTouch)
	{
		if (ifTouch.tag == "Player") 
		{
			isOFF = false;
		}
	}






	void Boom()
	{
		// This fires once the timer passes 0.4 seconds after contact; because the object is
		// destroyed here, it fires a single time.
		if (countStart > 0.4f) {
			Instantiate (boom, boomPoint01.position, transform.rotation);
			Instantiate (boom, boomPoint02.position, transform.rotation);
			Instantiate (boom, boomPoint03.position, transform.rotation);
			countStart = 0.0f;
			Destroy (gameObject);
		}
	}
}
