/*
 * Picks one of three thunder looks at spawn and sends it to every child Animator's ThunderType
 * parameter each frame.
 */
using UnityEngine;

public class Boss7_ThunderAnimation : MonoBehaviour {

	private Animator[] animators;
	private int thunderType;

	void Start () {
		animators = GetComponentsInChildren<Animator>();

		// The upper bound is excluded, so 0, 1 and 2 are drawn, each stored unchanged as
		// thunderType.
		RandomType(Random.Range(0,3));
	}

	void Update () {
		Animate();
	}

	//---------------------Function-----------------------
	void RandomType(int randomNumber){
		if(randomNumber == 0){
			thunderType = 0;
		}
		else if(randomNumber == 1){
			thunderType = 1;
		}
		else if(randomNumber == 2){
			thunderType = 2;
		}
	}

	//---------------------Animate--------------------------
	void Animate () {
		for(int numberLoop = 0; numberLoop < animators.Length; numberLoop++){
			animators[numberLoop].SetInteger("ThunderType", thunderType);
		}
	}
}
