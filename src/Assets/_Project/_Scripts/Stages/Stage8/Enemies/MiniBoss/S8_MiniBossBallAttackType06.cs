/*
 * Launches a small ball once with an impulse along its own up direction, doubled in crazy mode,
 * and destroys it once no camera renders it.
 */
using UnityEngine;

public class S8_MiniBossBallAttackType06 : MonoBehaviour
{
	Rigidbody2D mybody;
	public float moveSpeed;
	// Use this for initialization
	void Start()
	{
		mybody = GetComponent<Rigidbody2D> ();
		if (FindObjectsOfType<S8_MiniBoss>().Length >= 1) {
			if (FindObjectOfType<S8_MiniBoss>().crazyMode == true) {
				moveSpeed *= 2f;
			}
		}
		mybody.AddRelativeForce (Vector2.up * moveSpeed, ForceMode2D.Impulse);
	}
	// Update is called once per frame
	void Update ()
	{
	}
	void OnBecameInvisible()
	{
		Destroy (this.gameObject);
	}
}
