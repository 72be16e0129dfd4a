/*
 * Fades a white-tinted overlay sprite that follows the CameraControllerState6 camera. goBlack
 * raises its alpha from 0 to 1 and goWhite lowers it from 1 to 0, at changeSpeed per second. A
 * fade runs while isStopChange is false. Once the counter passes 1, it resets, sets isStopChange
 * and clears both direction flags.
 */
using UnityEngine;

public class BlackColorUse : MonoBehaviour {
	
	private SpriteRenderer myColor;
	private Transform followCameraPosition;
	
	public bool isBlack;
	
	public float changeSpeed;
	public bool isStopChange;
	public bool goBlack;
	public bool goWhite;
	
	private float countChangeValue;
	
	
	// Use this for initialization
	void Start () {
	
		myColor = GetComponent<SpriteRenderer> ();
		followCameraPosition = FindObjectOfType <CameraControllerState6> ().transform;
		
		if(isBlack == true) {
			
			myColor.color = new Color(1f, 1f, 1f, 1f);
			
		}
		else {
			
			myColor.color = new Color(1f, 1f, 1f, 0f);
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// x and y track the camera, while z stays fixed at 1.
		transform.position = new Vector3(followCameraPosition.position.x, followCameraPosition.position.y, 1f);
		
		if(isStopChange == false) {
			
			// With changeSpeed 0.5 a fade takes about two seconds. If both flags are set, goWhite
			// is applied last and wins.
			countChangeValue += changeSpeed * Time.deltaTime;
			
			if(goBlack == true) {
				
				myColor.color = new Color(1f, 1f, 1f, countChangeValue);
				
			}
			
			if(goWhite == true) {
				
				myColor.color = new Color(1f, 1f, 1f, 1f - countChangeValue);
				
			}
			
			if(countChangeValue > 1f) {
				
				countChangeValue = 0;
				isStopChange = true;
				goBlack = false;
				goWhite = false;
				
			}
			
		}
		
	}
	
}
