/*
 * A falling stone enemy whose hit points depend on the difficulty and the selected player count,
 * read from DontDestroyPlayerSelected. It rests for two seconds after Start, then ChangeStatus
 * switches it on so it falls under its own growing gravity and bounces off "OneWay" surfaces.
 * Player shots, special shots and bombs lower HP and give their owner points. Update destroys the
 * stone once HP reaches zero.
 */
using UnityEngine;

public class Stone : MonoBehaviour {

	private Rigidbody2D myBody;
	private CircleCollider2D myCircle2D;
	/// <summary>
	/// Set once in Start from the difficulty table. If no DontDestroyPlayerSelected exists, or the
	/// difficulty is outside 0–3, HP stays at its default 0 and the first Update removes the stone.
	/// </summary>
	private int HP;
	public GameObject stoneDeath;

	public bool isRun;
	private bool rotate;
	private bool touchGround;

	public float gravity;
	/// <summary>
	/// Extra vertical speed that grows more negative every frame while running, and is reset to 0
	/// on each bounce.
	/// </summary>
	private float vsp;
	public float Rebound;

	/// <summary>
	/// All Animators on this object and its children, so the whole sprite group gets the same
	/// flags.
	/// </summary>
	private Animator[] animators;

	// Use this for initialization
	void Start () {
		// Each difficulty gives two HP values: selected 0 gets the lower one. For example,
		// difficulty 1 with selected 0 gives HP 6.
		if(FindObjectsOfType (typeof(DontDestroyPlayerSelected)).Length > 0){
			if (FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 2) {
				if (FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {
					HP = 8;
				} else {
					HP = 10;
				}
			} else if (FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 1) {
				if (FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {
					HP = 6;
				} else {
					HP = 7;
				}
			} else if (FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 0) {
				if (FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {
					HP = 5;
				} else {
					HP = 6;
				}
			} else if (FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 3) {
				HP = 12;
			}
		}
		// Components are cached before the 2‑second Invoke because ChangeStatus writes to both
		// myBody and myCircle2D.
		myCircle2D = GetComponent<CircleCollider2D> ();
		animators = GetComponentsInChildren<Animator>();
		myBody = GetComponent<Rigidbody2D> ();
		rotate = false;
		touchGround = false;
		Invoke ("ChangeStatus", 2.0f);
	}
	
	// Update is called once per frame
	void Update () {
		// Destroy only takes effect at the end of the frame, so the movement and animation below
		// still run once. The kill bonus of 2 goes to each player that is still alive.
		if (HP <= 0) {
			if(stoneDeath!=null){
				Instantiate (stoneDeath, this.transform.position, this.transform.rotation);
			}
			if (FindObjectsOfType (typeof(Player)).Length > 0) {
				if (FindObjectOfType<Player> ().life > 0) {
					FindObjectOfType<Player> ().score += 2;
				}
			}

			if (FindObjectsOfType (typeof(Player2P)).Length > 0) {
				if (FindObjectOfType<Player2P> ().life > 0) {
					FindObjectOfType<Player2P> ().score += 2;
				}
			}

			Destroy (this.gameObject);
		}

		if (isRun) {
			// vsp is added on top of the current velocity rather than replacing it, so the fall
			// speeds up faster each frame. For example, with gravity 10 and 0.02 s frames, −0.2,
			// −0.4, −0.6 … are added in turn.
			GetGravity ();
			myBody.velocity = new Vector2 (myBody.velocity.x, myBody.velocity.y + vsp);
		}
		Animate ();
	}

	void GetGravity(){
		vsp -= gravity * Time.deltaTime;
	}

	/// <summary>
	/// Called once, two seconds after Start. It turns on physics and makes the collider a trigger,
	/// so contacts reach OnTriggerEnter2D instead of blocking.
	/// </summary>
	void ChangeStatus(){
		isRun = true;
		rotate = true;
		myBody.simulated = true;
		myCircle2D.isTrigger = true;
	}

	void AfterRebound(){
		touchGround = false;
	}

	void Animate(){
		for (int i = 0; i < animators.Length; i++) {
			animators [i].SetBool ("isRun", isRun);
			animators [i].SetBool ("Rotate", rotate);
		}
	}

	void OnTriggerEnter2D(Collider2D ifTouch){
		// Contacts are ignored until ChangeStatus has set isRun.
		if (isRun) {
			if (ifTouch.tag == "OneWay" && !touchGround) {
				vsp = 0;
				// Clearing the velocity first makes every bounce reach the same upward speed,
				// Rebound, however fast the stone was falling. touchGround blocks another bounce
				// for 1.2 s until AfterRebound clears it.
				myBody.velocity = new Vector2 (0, 0);
				myBody.velocity = new Vector2 (myBody.velocity.x, myBody.velocity.y + Rebound);
				touchGround = true;
				Invoke ("AfterRebound", 1.2f);
			}

			if (ifTouch.tag == "Bullet" && FindObjectsOfType (typeof(BulletState)).Length > 0) {
				// Damage is read from whichever BulletState FindObjectOfType returns, not from the
				// collider that hit.
				HP -= FindObjectOfType<BulletState> ().BulletAtk;
				if (FindObjectsOfType (typeof(Player)).Length > 0) {
					if (FindObjectOfType<Player> ().life > 0) {
						FindObjectOfType<Player> ().score += 1;
					}
				}
			}

			if (ifTouch.tag == "SP_Bullet") {
				HP -= FindObjectOfType<SP_BulletState> ().BulletAtk;
				if (FindObjectsOfType (typeof(Player)).Length > 0) {
					if (FindObjectOfType<Player> ().life > 0) {
						FindObjectOfType<Player> ().score += 1;
					}
				}
			}

			if (ifTouch.tag == "BOOM") {
				HP -= FindObjectOfType<BoomState> ().boomATK;
				if (FindObjectsOfType (typeof(Player)).Length > 0) {
					if (FindObjectOfType<Player> ().life > 0) {
						FindObjectOfType<Player> ().score += 1;
					}
				}
			}

			if (ifTouch.tag == "Bullet2P" && FindObjectsOfType (typeof(BulletState2P)).Length > 0) {
				HP -= FindObjectOfType<BulletState2P> ().BulletAtk;
				if (FindObjectsOfType (typeof(Player2P)).Length > 0) {
					if (FindObjectOfType<Player2P> ().life > 0) {
						FindObjectOfType<Player2P> ().score += 1;
					}
				}
			}

			if (ifTouch.tag == "SP_Bullet2P") {
				HP -= FindObjectOfType<SP_BulletState2P> ().BulletAtk;
				if (FindObjectsOfType (typeof(Player2P)).Length > 0) {
					if (FindObjectOfType<Player2P> ().life > 0) {
						FindObjectOfType<Player2P> ().score += 1;
					}
				}
			}

			if (ifTouch.tag == "BOOM2P") {
				HP -= FindObjectOfType<BoomState2P> ().boomATK;
				if (FindObjectsOfType (typeof(Player2P)).Length > 0) {
					if (FindObjectOfType<Player2P> ().life > 0) {
						FindObjectOfType<Player2P> ().score += 1;
					}
				}
			}
		}
	}
}
