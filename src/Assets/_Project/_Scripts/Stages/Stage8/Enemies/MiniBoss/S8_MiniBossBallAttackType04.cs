/*
 * Drives a mini-boss ball that drifts vertically while its vertical speed decays toward zero.
 * After countStartMoveTime seconds it switches actionStatus from 0 to 1 and travels left at a
 * constant speed. Each frame it copies actionStatus to every child Animator, and an active
 * mini-boss in crazy mode doubles the leftward speed at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class S8_MiniBossBallAttackType04 : MonoBehaviour
{
	Rigidbody2D mybody;
	[HideInInspector]Animator[] animators;
	public int actionStatus;
	public float moveSpeed, startMoveSpeed;
	float countStartMoveDelay;
	public float countStartMoveTime;
	// Use this for initialization
	void Start()
	{
		mybody = GetComponent<Rigidbody2D> ();
		animators = GetComponentsInChildren<Animator> ();
		countStartMoveDelay = 0f;
		if (FindObjectsOfType<S8_MiniBoss>().Length >= 1) {
			if (FindObjectOfType<S8_MiniBoss>().crazyMode == true) {
				moveSpeed *= 2f;
			}
		}
	}
	// Update is called once per frame
	void Update()
	{
		if (actionStatus == 0) {
			// 先上下飄動 再往左邊移動
			if (startMoveSpeed > 0) {
				// Decays by one unit per second toward zero from either sign, so a start value of
				// 1.5 reaches about zero after 1.5 s.
				startMoveSpeed -= Time.deltaTime;
			} else if (startMoveSpeed < 0) {
				startMoveSpeed += Time.deltaTime;
			}
			mybody.velocity = new Vector2 (0f, startMoveSpeed);
			countStartMoveDelay += Time.deltaTime;
			if (countStartMoveDelay > countStartMoveTime) {
				countStartMoveDelay = 0f;
				actionStatus = 1;
			}
		} else if (actionStatus == 1) {
			mybody.velocity = new Vector2 (-moveSpeed, 0f);
		}
		Animate ();
	}
	void Animate()
	{
		for (int i = 0; i < animators.Length; i++) {
			animators [i].SetInteger ("ActionStatus", actionStatus);
		}
	}
}
