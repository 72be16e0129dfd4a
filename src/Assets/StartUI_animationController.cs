/*
 * Copies StartController's cursor row, difficulty and control type into every child Animator each
 * frame, together with the isON flag that StartController sets when this player choice is
 * confirmed.
 */
using UnityEngine;

public class StartUI_animationController : MonoBehaviour {

	private Animator[] animators;
	private StartController startController;
	public bool isON;
	private int selected;
	private int difficultyStatus;
	private int controlType;

	// Use this for initialization
	void Start () {
		// Found once in Start. Update reads startController every frame.
		animators = GetComponentsInChildren<Animator>();
		if (FindObjectsOfType (typeof(StartController)).Length > 0) {
			startController = FindObjectOfType<StartController> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		selected = startController.startPosition;
		difficultyStatus = startController.difficultyStatus;
		controlType = startController.controlType;
		Animate ();
	}

	void Animate(){
		for (int i = 0; i < animators.Length; i++) {
			animators [i].SetBool ("isON", isON);
			animators [i].SetInteger ("Selected", selected);
			animators [i].SetInteger ("DifficultyStatus", difficultyStatus);
			animators [i].SetInteger ("ControlType", controlType);
		}
	}
}
