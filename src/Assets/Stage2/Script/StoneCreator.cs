/*
 * Spawns a stone prefab at its own position on a fixed interval once the camera's trigger enters
 * it, and removes itself when it meets the object named "EnemyCreatorOnOFF_Down". The interval and
 * a head start come from the difficulty and the selected player count.
 */
using UnityEngine;

public class StoneCreator : MonoBehaviour {

	public bool isON;
	public GameObject importStone;
	/// <summary>
	/// The timer starts at a head start instead of 0. For example, difficulty 2 with selected 0
	/// starts at 6 against 7.4, so the first stone appears about 1.4 s after activation and then
	/// every 7.4 s.
	/// </summary>
	private float countDelay;
	public float countStoneTime;
	private bool canOpen;
	// Use this for initialization
	void Start () {
		if(FindObjectsOfType (typeof(DontDestroyPlayerSelected)).Length > 0){
			if (FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 2) {
				if (FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {
					countDelay = 6f;
					countStoneTime = 7.4f;
				} else {
					countDelay = 5f;
					countStoneTime = 6.9f;
				}
			} else if (FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 1) {
				if (FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {
					countDelay = 5.5f;
					countStoneTime = 8.7f;
				} else {
					countDelay = 6f;
					countStoneTime = 8f;
				}
			} else if (FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 0) {
				if (FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {
					countDelay = 7f;
					countStoneTime = 10.1f;
				} else {
					countDelay = 7.2f;
					countStoneTime = 8.3f;
				}
			} else if (FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 3) {
				countDelay = 3f;
				countStoneTime = 6.5f;
			}
		}
		// canOpen lets the camera switch the spawner on only once.
		canOpen = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (isON) {
			countDelay += Time.deltaTime;
			if (countDelay > countStoneTime) {
				countDelay = 0;
				Instantiate (importStone, this.transform.position, this.transform.rotation);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D ifTouch){
		if (!isON && ifTouch.tag == "MainCamera" && canOpen) {
			isON = true;
			canOpen = false;
		}
		// Only an active spawner can be removed this way.
		if (isON && ifTouch.name == "EnemyCreatorOnOFF_Down") {
			Destroy (this.gameObject);
		}
	}
}
