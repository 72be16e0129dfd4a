/*
 * Moves a water body that rises at upSpeed while isON and always follows startLineBody's
 * horizontal velocity. The two optional stop points are carried sideways with it but keep their
 * own vertical speed.
 */
using UnityEngine;

public class WaterAttack : MonoBehaviour {

	private Rigidbody2D mybody;
	public GameObject startLineBody;
	public GameObject stopPoint1;
	public GameObject stopPoint2;
	public bool isON;
	public float upSpeed;

	void Start () {
		mybody = GetComponent<Rigidbody2D>();
	}
	

	void Update () {
		if(isON){
			mybody.velocity = new Vector2(startLineBody.GetComponent<Rigidbody2D>().velocity.x, upSpeed);
		}
		else{
			mybody.velocity = new Vector2(0, 0);
		}

		// This overrides x in both branches, so with isON off the water only stops rising.
		mybody.velocity = new Vector2(startLineBody.GetComponent<Rigidbody2D>().velocity.x, mybody.velocity.y);

		if(stopPoint1 != null){
			stopPoint1.GetComponent<Rigidbody2D>().velocity = new Vector2(mybody.velocity.x, stopPoint1.GetComponent<Rigidbody2D>().velocity.y);
		}
		if(stopPoint2 != null){
			stopPoint2.GetComponent<Rigidbody2D>().velocity = new Vector2(mybody.velocity.x, stopPoint2.GetComponent<Rigidbody2D>().velocity.y);
		}
	}

	//---------If touch------------
	void OnTriggerEnter2D(Collider2D ifTouch){
		// Reaching either path point switches rising off and removes that point; only another
		// script setting isON restarts it.
		if(ifTouch.name == "WaterPathPoint1"){
			isON = false;
			Destroy(ifTouch.gameObject);
		}

		else if(ifTouch.name == "WaterPathPoint2"){
			isON = false;
			Destroy(ifTouch.gameObject);
		}
	}
}
