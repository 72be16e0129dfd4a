using UnityEngine;

public class ContinueAnimationController : MonoBehaviour
{
	private Animator[] animators;
	private int status;
	
	// Use this for initialization
	private void Start ()
	{
		animators = GetComponentsInChildren<Animator> ();
		// Read once at start, so a later change to continuePoint never reaches the animators.
		status = FindObjectOfType<DontDestroyPlayerSelected> ().continuePoint;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		Animate ();
	}
	
	private void Animate ()
	{
		for (int a=0; a<animators.Length; a++) {
			// Every child animator gets the same Status value each frame.
			animators [a].SetInteger ("Status", status);
		}
	}
} // End of class
