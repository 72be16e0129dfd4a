/*
 * Each frame copies the assigned Boss7's mainActionStatus into the CancelAnimation integer of
 * every child Animator, so the tail animation tracks the boss's current action.
 */
using UnityEngine;

public class Boss7TailAnimation : MonoBehaviour {

	private Animator[] animators;
	public GameObject Boss7;
	private int cancelAnimation;

	void Start () {
		animators = GetComponentsInChildren<Animator>();
	}

	void Update () {
		cancelAnimation = Boss7.GetComponent<Boss7>().mainActionStatus;
		Animate();
	}

	//---------------------Animate--------------------------
	void Animate () {
		for(int numberLoop = 0; numberLoop < animators.Length; numberLoop++){
			animators[numberLoop].SetInteger("CancelAnimation", cancelAnimation);
		}
	}
}
