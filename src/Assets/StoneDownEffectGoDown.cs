/*
 * A landing debris effect: one upward push at Start, then a fall under the same growing per-frame
 * gravity as the stones, until a "BulletKiller" trigger removes it.
 */
using UnityEngine;

public class StoneDownEffectGoDown : MonoBehaviour {

	private Rigidbody2D mybody;
	public float moveSpeed;
	public float gravity;
	private float vsp;

	// Use this for initialization
	void Start () {
		mybody = GetComponent<Rigidbody2D>();
		mybody.AddRelativeForce (Vector3.up * moveSpeed, ForceMode2D.Force);
	}
	
	// Update is called once per frame
	void Update () {
		vsp -= gravity * Time.deltaTime;
		mybody.velocity = new Vector2 (mybody.velocity.x, mybody.velocity.y + vsp);
	}

	void OnTriggerEnter2D(Collider2D ifTouch){
		if (ifTouch.tag == "BulletKiller") {
			Destroy (this.gameObject);
		}
	}
}
