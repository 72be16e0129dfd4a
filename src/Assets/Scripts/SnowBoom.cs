/*
 * Moves a thrown snowball: it launches with one impulse, grows from nothing to full size, and
 * turns into the SnowAction object when it touches ground.
 */
using UnityEngine;

public class SnowBoom : MonoBehaviour
{
	private Rigidbody2D myBody;
	private CircleCollider2D myCircle;
	
	public GameObject SnowAction;
	
	private float scale;
	private float countScaleTime;
	
	public float boomMoveSpeed;
	
	public float vsp;
	public float gravity;
	// Use this for initialization
	private void Start ()
	{
		myBody = GetComponent<Rigidbody2D> ();
		myCircle = GetComponent<CircleCollider2D> ();
		
		// A single push along local right at start; after this only the vertical velocity is
		// changed.
		myBody.AddRelativeForce (Vector2.right * boomMoveSpeed, ForceMode2D.Impulse);
		
		scale = 0;
		countScaleTime = 0;
	}
	
	// Update is called once per frame
	private void Update ()
	{	
		countScaleTime += Time.deltaTime;
		// About every 0.09 s the size grows by 0.05, so full size comes after about 20 steps and
		// is then held at 1.
		if (countScaleTime > 0.09f) {
			scale += 0.05f;
			if (transform.localScale.x < 1) {
				transform.localScale = new Vector3 (scale, scale, scale);
			} else
				transform.localScale = new Vector3 (1, 1, 1);
			countScaleTime = 0;
		}
		
		// While the game is not paused, vsp builds up every frame and is added to the existing y
		// velocity, so the fall speeds up.
		if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
			if (!FindObjectOfType<DontDestroyPlayerSelected> ().isStop) {
				vsp -= gravity * Time.deltaTime;
				myBody.velocity = new Vector2 (myBody.velocity.x, myBody.velocity.y + vsp);
			}
		}
	}
	
	private void  OnTriggerEnter2D (Collider2D ifTouch)
	{
		if (ifTouch.tag == "OneWay" || ifTouch.tag == "Solid") {
			if (SnowAction != null) {
				Instantiate (SnowAction, transform.position, transform.rotation);
			}
			
			Destroy (gameObject);
		}
	}
} // End of class
