/*
 * Destroys any object carrying one of the five bullet tags, whether it enters, stays in or leaves
 * this trigger.
 */
using UnityEngine;

public class BulletkillerALL : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void OnTriggerEnter2D(Collider2D ifTouch)
	{
		if (ifTouch.tag == "Bullet" || ifTouch.tag == "SP_Bullet" || ifTouch.tag == "Bullet2P" || ifTouch.tag == "SP_Bullet2P" || ifTouch.tag == "E_Bullet") {
			Destroy (ifTouch.gameObject);
		}
	}

	/// <summary>
	/// Stay and exit use the same tag list as enter, so a tag added to one handler must be added to
	/// all three.
	/// </summary>
	void OnTriggerStay2D(Collider2D ifStay)
	{
		if (ifStay.tag == "Bullet" || ifStay.tag == "SP_Bullet" || ifStay.tag == "Bullet2P" || ifStay.tag == "SP_Bullet2P" || ifStay.tag == "E_Bullet") {
			Destroy (ifStay.gameObject);
		}
	}

	void OnTriggerExit2D(Collider2D ifExit)
	{
		if (ifExit.tag == "Bullet" || ifExit.tag == "SP_Bullet" || ifExit.tag == "Bullet2P" || ifExit.tag == "SP_Bullet2P" || ifExit.tag == "E_Bullet") {
			Destroy (ifExit.gameObject);
		}
	}
}
