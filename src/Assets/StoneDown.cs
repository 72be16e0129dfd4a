/*
 * A falling stone block. While isON, it pushes itself and its groupMove body downward every frame.
 * It stops and becomes "Solid" when it lands on a solid object. Players touching its sides are
 * nudged back.
 */
using UnityEngine;

public class StoneDown : MonoBehaviour {

	private Rigidbody2D mybody;
	public Rigidbody2D groupMove;

	public bool isON;
	public float moveSpeed;
	private float originMoveSpeed;

	public GameObject stoneDownEffect;

	private CameraShakeForStage7 cameraShake;

	// Use this for initialization
	void Start () {
		mybody = GetComponent<Rigidbody2D> ();
		cameraShake = FindObjectOfType<CameraShakeForStage7> ();
		originMoveSpeed = moveSpeed;
	}
	
	// Update is called once per frame
	void Update () {
		if (isON) {
			mybody.AddRelativeForce (Vector2.down * moveSpeed, ForceMode2D.Force);
			groupMove.AddRelativeForce (Vector2.down * moveSpeed, ForceMode2D.Force);
		} 
	}

	void OnTriggerEnter2D(Collider2D ifTouch){
		// Retagging to "Solid" makes this condition fail from then on, so the landing runs once.
		// It also lets later falling stones land on this one. Only the block named "StoneDownC"
		// shakes the camera, so a group lands with a single shake.
		if (ifTouch.tag == "Solid" && this.tag == "EnemyAttack" && ifTouch.name != "StoneDownAttackTop") {
			if (this.name == "StoneDownC") {
				cameraShake.ShakeCameraFunction (0.4f, 0.7f);
			}
			if(stoneDownEffect!=null){
				Instantiate (stoneDownEffect, this.transform.position, this.transform.rotation);
			}
			moveSpeed = 0;
			isON = false;
			mybody.velocity = new Vector3 (0, 0, 0);
			groupMove.velocity = new Vector3 (0, 0, 0);
			this.tag = "Solid";
		}
	}

	void OnTriggerStay2D(Collider2D ifStay){
		// OnTriggerStay2D runs every physics step while overlapping. Each matching step moves the
		// player 0.18 units in the direction set by its facing, except on the object named "Top".
		if (ifStay.name == "Player" && this.name != "Top") {
			if (FindObjectOfType<Player> ().transform.localScale.x > 0 && FindObjectOfType<Player> ().KeyRight < -0.5f) {
				FindObjectOfType<Player> ().transform.Translate (-0.18f, 0, 0);
			} else if (FindObjectOfType<Player> ().transform.localScale.x < 0 && FindObjectOfType<Player> ().KeyLeft > 0.5f) {
				FindObjectOfType<Player> ().transform.Translate (0.18f, 0, 0);
			}
		}
		if (ifStay.name == "Player2P" && this.name != "Top") {
			if (FindObjectOfType<Player2P> ().transform.localScale.x > 0 && FindObjectOfType<Player2P> ().KeyRight < -0.5f) {
				FindObjectOfType<Player2P> ().transform.Translate (-0.18f, 0, 0);
			} else if (FindObjectOfType<Player2P> ().transform.localScale.x < 0 && FindObjectOfType<Player2P> ().KeyLeft > 0.5f) {
				FindObjectOfType<Player2P> ().transform.Translate (0.18f, 0, 0);
			}
		}
	}
}
