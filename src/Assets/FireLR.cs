/*
 * Drives a fire trap that flares when the player's position lies inside playerSensor. Update
 * accumulates time and, once more than BurnTime has passed, spawns fireSound, sets isBurn and
 * schedules FireOFF to clear it after 0.45 or 0.85 seconds. Every frame, Animate copies isBurn to
 * the "isBurn" bool of every child Animator.
 */
using UnityEngine;

public class FireLR : MonoBehaviour {
	
	public GameObject FireGroupDeath;
	
	public Transform groupFilp;
	
	public GameObject fireSound;
	
	Animator[] animators;
	
	public BoxCollider2D playerSensor;
	bool scanDone;
	
	public bool isBurn;
	public bool isShortFire;
	
	float countBurnDelay;
	public float BurnTime;

	// Use this for initialization
	void Start () {
		
		animators = GetComponentsInChildren<Animator>();
		
		if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1) {
			BurnTime = BurnTime;
		}
		else if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1) {
			BurnTime += 1f;
		}
		else if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1) {
			BurnTime += 2f;
		}
		
		// Starting the timer at BurnTime lets the first flare happen as soon as the player is
		// detected.
		countBurnDelay = BurnTime;
	}
	
	// Update is called once per frame
	void Update () {
		
		countBurnDelay += Time.deltaTime;
		
		scanDone = playerSensor.OverlapPoint (FindObjectOfType<Player> ().transform.position);
		
		if (countBurnDelay > BurnTime && scanDone) {
			
			Instantiate (fireSound);
			
			isBurn = true;
			countBurnDelay = 0;
			
			if (isShortFire) {
				Invoke ("FireOFF", 0.45f);
			}
			else {
				Invoke ("FireOFF", 0.85f);
			}
			
		}
		

		
		Animate ();
	}
	
	void FireOFF () {
		
		isBurn = false;
	}
		
	void Animate () {
		for (int i = 0; i < animators.Length; i++) {
			animators [i].SetBool ("isBurn", isBurn);
		}
	}
	
	
	/// <summary>
	/// An "EnemiesKiller" contact destroys the whole FireGroupDeath object.
	/// </summary>
	void OnTriggerEnter2D (Collider2D ifTouch) {
		if (ifTouch.tag == "EnemiesKiller") {
			Destroy (FireGroupDeath.gameObject);
		}
	}
}
