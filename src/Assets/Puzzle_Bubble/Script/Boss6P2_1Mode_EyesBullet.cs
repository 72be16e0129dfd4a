using UnityEngine;

public class Boss6P2_1Mode_EyesBullet : MonoBehaviour {

	private Rigidbody2D mybody;
	private bool changeCrazyChance;

	public bool isStop;
	public float moveSpeed;
	public float moveDownSpeed;
	private float countChangeDelay;
	public float countChangeTime;

	// Use this for initialization
	void Start () {
		mybody = GetComponent<Rigidbody2D> ();
		changeCrazyChance = true;
	}
	
	// Update is called once per frame
	void Update () {
		// The bullet lives only while a Boss6P2_1Mode exists in the scene; otherwise it destroys
		// itself.
		if (FindObjectsOfType<Boss6P2_1Mode> ().Length >= 1) {
			if (FindObjectOfType<Boss6P2_1Mode> ().crazyMode && changeCrazyChance == true) {
				// Clearing the flag makes the 0.8 cut happen once, not every frame of crazy mode.
				changeCrazyChance = false;
				moveSpeed -= 0.8f;
			}
		} else {
			Destroy (gameObject);
		}

		countChangeDelay += Time.deltaTime;
		// Each countChangeTime seconds the bullet flips between moving and halted.
		if (countChangeDelay > countChangeTime) {
			if (isStop == false) {
				isStop = true;
			} else {
				isStop = false;
			}
			countChangeDelay = 0;
		}
		if (isStop == false) {
			// With moveSpeed 3, velocity is (-3, -moveDownSpeed), so it moves left and down.
			mybody.velocity = new Vector2 (-moveSpeed, -moveDownSpeed);
		} else {
			mybody.velocity = new Vector2 (0, 0);
		}
	}
}
