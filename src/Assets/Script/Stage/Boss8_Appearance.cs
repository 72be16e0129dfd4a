/*
 * While isON is set, moves the object straight down at moveSpeed and spawns appearanceEffect about
 * every 0.12 seconds; touching Boss8_FinalLine destroys both objects.
 */
using UnityEngine;

public class Boss8_Appearance : MonoBehaviour {
	private Rigidbody2D mybody;
	public GameObject appearanceEffect;
	public bool isON;
	public float moveSpeed;
	private float countEffectDelay;
	// Use this for initialization
	void Start () {
		mybody = GetComponent<Rigidbody2D>();
		countEffectDelay = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(isON){
			countEffectDelay += Time.deltaTime;
			if(countEffectDelay > 0.12f){
				// Resetting to zero drops any leftover time, so spawns land slightly over 0.12
				// seconds apart.
				countEffectDelay = 0f;
				Instantiate(appearanceEffect , transform.position , transform.rotation);
			}
			mybody.velocity = new Vector2(0 , -moveSpeed);
		}
	}
	void OnTriggerEnter2D(Collider2D ifTouch){
		if(ifTouch.name == "Boss8_FinalLine"){
			Destroy(ifTouch.gameObject);
			Destroy(gameObject);
		}
	}
}
