/*
 * Starts camera following the first time a collider named Player or Player2P enters. It sets the
 * follow flag on whichever CameraControllerState4 to CameraControllerState8 objects are present;
 * the State8 one uses isFollowingL.
 */
using UnityEngine;

public class StageFourFixedStartCameraProblem : MonoBehaviour
{
	// Use this for initialization
	private void Start ()
	{
	
	}
	
	// Update is called once per frame
	private void Update ()
	{
	
	}
	
	private void  OnTriggerEnter2D (Collider2D ifTouch)
	{
		if (ifTouch.name == "Player" || ifTouch.name == "Player2P") {
			if (FindObjectsOfType<CameraControllerState4> ().Length >= 1) {
				FindObjectOfType<CameraControllerState4> ().isFollowing = true;
			}
			if (FindObjectsOfType<CameraControllerState5> ().Length >= 1) {
				FindObjectOfType<CameraControllerState5> ().isFollowing = true;
			}
			if (FindObjectsOfType<CameraControllerState6> ().Length >= 1) {
				FindObjectOfType<CameraControllerState6> ().isFollowing = true;
			}
			if (FindObjectsOfType<CameraControllerState7> ().Length >= 1) {
				FindObjectOfType<CameraControllerState7> ().isFollowing = true;
			}
			if (FindObjectsOfType<CameraControllerState8> ().Length >= 1) {
				FindObjectOfType<CameraControllerState8> ().isFollowingL = true;
			}
			// Destroying itself makes this a one-time trigger.
			Destroy (gameObject);
		}
	}
}
