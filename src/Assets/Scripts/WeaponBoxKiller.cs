/*
 * Destroys any object named exactly WeaponBox that enters this trigger.
 */
using UnityEngine;

public class WeaponBoxKiller : MonoBehaviour {
	
	void Start () {
	
	}
	
	
	void Update () {
		
	}
	
	void OnTriggerEnter2D(Collider2D ifTouch){
		if(ifTouch.name == "WeaponBox"){
			Destroy(ifTouch.gameObject);
		}
		
	}
}
