/*
 * Opens a set of follow-up trigger colliders, once, when a player reaches this trigger. When a
 * Player2P exists and both players have life above zero, triggers named FollowX_*_L or FollowX_*_R
 * fire only for the player furthest left or right respectively, while the FollowY names fire for
 * either player. Otherwise any player fires it. The firstTime flag latches after the first opening
 * so later touches do nothing, and OnTriggerStay2D repeats the same checks so a player already
 * inside can fire it once the position test becomes true.
 */
using UnityEngine;

public class S8_OpenNextTrigger : MonoBehaviour {

	/// <summary>
	/// Each collider here is enabled and switched to trigger mode when this one fires; an empty
	/// array just sets the latch.
	/// </summary>
	public BoxCollider2D[] openNextTrigger;
	/// <summary>
	/// One-shot latch: set true only in Start and cleared by the first opening.
	/// </summary>
	bool firstTime;
	// Use this for initialization
	void Start () {
		firstTime = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D ifTouch){
		// The Length test comes first, so the Player2P lookups run only when one exists. If any
		// part fails, including a player at zero life or the latch already cleared, control drops
		// to the single-player branch below.
		if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player> ().life > 0 && FindObjectOfType<Player2P> ().life > 0 && firstTime == true) {
			if (this.name == "FollowX_ON_L" || this.name == "FollowX_OFF_L") {
				if (ifTouch.name == "Player") {
					// Example: with Player at x=3 and Player2P at x=7 on FollowX_ON_L, Player
					// touching opens the colliders, but Player2P touching would not, since 7 < 3
					// is false.
					if (FindObjectOfType<Player> ().transform.position.x < FindObjectOfType<Player2P> ().transform.position.x) {
						firstTime = false;
						for (var i = 0; i <openNextTrigger.Length ; i++) {
							openNextTrigger [i].GetComponent<BoxCollider2D> ().enabled = true;
							openNextTrigger [i].GetComponent<BoxCollider2D> ().isTrigger = true;
						}
					}
				}

				if (ifTouch.name == "Player2P") {
					if (FindObjectOfType<Player2P> ().transform.position.x < FindObjectOfType<Player> ().transform.position.x) {
						firstTime = false;
						for (var i = 0; i <openNextTrigger.Length ; i++) {
							openNextTrigger [i].GetComponent<BoxCollider2D> ().enabled = true;
							openNextTrigger [i].GetComponent<BoxCollider2D> ().isTrigger = true;
						}
					}
				}
			}

			else if (this.name == "FollowX_ON_R" || this.name == "FollowX_OFF_R") {
				if (ifTouch.name == "Player") {
					if (FindObjectOfType<Player> ().transform.position.x > FindObjectOfType<Player2P> ().transform.position.x) {
						firstTime = false;
						for (var i = 0; i <openNextTrigger.Length ; i++) {
							openNextTrigger [i].GetComponent<BoxCollider2D> ().enabled = true;
							openNextTrigger [i].GetComponent<BoxCollider2D> ().isTrigger = true;
						}
					}
				}

				if (ifTouch.name == "Player2P") {
					if (FindObjectOfType<Player2P> ().transform.position.x > FindObjectOfType<Player> ().transform.position.x) {
						firstTime = false;
						for (var i = 0; i <openNextTrigger.Length ; i++) {
							openNextTrigger [i].GetComponent<BoxCollider2D> ().enabled = true;
							openNextTrigger [i].GetComponent<BoxCollider2D> ().isTrigger = true;
						}
					}
				}
			}

			else if (this.name == "FollowY_ON_U" || this.name == "FollowY_ON_D"|| this.name == "FollowY_ON_D") {
				if (ifTouch.name == "Player" && firstTime == true || ifTouch.name == "Player2P" && firstTime == true) {
					firstTime = false;
					for (var i = 0; i <openNextTrigger.Length ; i++) {
						openNextTrigger [i].GetComponent<BoxCollider2D> ().enabled = true;
						openNextTrigger [i].GetComponent<BoxCollider2D> ().isTrigger = true;
					}
				}

			}
		}

		else {
			// This branch is also reached when firstTime is already false, so the latch is tested
			// again here to keep the opening one-shot.
			if (ifTouch.name == "Player" && firstTime == true || ifTouch.name == "Player2P" && firstTime == true) {
				firstTime = false;
				for (var i = 0; i <openNextTrigger.Length ; i++) {
					openNextTrigger [i].GetComponent<BoxCollider2D> ().enabled = true;
					openNextTrigger [i].GetComponent<BoxCollider2D> ().isTrigger = true;
				}
			}
		}
	}

	/// <summary>
	/// Repeats OnTriggerEnter2D's checks on every physics step while a collider stays inside. A
	/// side trigger entered by the wrong player can therefore still fire once the x comparison
	/// turns in that player's favour.
	/// </summary>
	void OnTriggerStay2D(Collider2D ifStay){
		if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player> ().life > 0 && FindObjectOfType<Player2P> ().life > 0 && firstTime == true) {
		 	if (this.name == "FollowX_ON_L" || this.name == "FollowX_OFF_L") {
				if (ifStay.name == "Player") {
					if (FindObjectOfType<Player> ().transform.position.x < FindObjectOfType<Player2P> ().transform.position.x) {
						firstTime = false;
						for (var i = 0; i <openNextTrigger.Length ; i++) {
							openNextTrigger [i].GetComponent<BoxCollider2D> ().enabled = true;
							openNextTrigger [i].GetComponent<BoxCollider2D> ().isTrigger = true;
						}
					}
				}

				if (ifStay.name == "Player2P") {
					if (FindObjectOfType<Player2P> ().transform.position.x < FindObjectOfType<Player> ().transform.position.x) {
						firstTime = false;
						for (var i = 0; i <openNextTrigger.Length ; i++) {
							openNextTrigger [i].GetComponent<BoxCollider2D> ().enabled = true;
							openNextTrigger [i].GetComponent<BoxCollider2D> ().isTrigger = true;
						}
					}
				}
			}

			else if (this.name == "FollowX_ON_R" || this.name == "FollowX_OFF_R") {
				if (ifStay.name == "Player") {
					if (FindObjectOfType<Player> ().transform.position.x > FindObjectOfType<Player2P> ().transform.position.x) {
						firstTime = false;
						for (var i = 0; i <openNextTrigger.Length ; i++) {
							openNextTrigger [i].GetComponent<BoxCollider2D> ().enabled = true;
							openNextTrigger [i].GetComponent<BoxCollider2D> ().isTrigger = true;
						}
					}
				}

				if (ifStay.name == "Player2P") {
					if (FindObjectOfType<Player2P> ().transform.position.x > FindObjectOfType<Player> ().transform.position.x) {
						firstTime = false;
						for (var i = 0; i <openNextTrigger.Length ; i++) {
							openNextTrigger [i].GetComponent<BoxCollider2D> ().enabled = true;
							openNextTrigger [i].GetComponent<BoxCollider2D> ().isTrigger = true;
						}
					}
				}
			}

			else if (this.name == "FollowY_ON_U" || this.name == "FollowY_ON_D" || this.name == "FollowY_ON_D") {
				if (ifStay.name == "Player" && firstTime == true || ifStay.name == "Player2P" && firstTime == true) {
					firstTime = false;
					for (var i = 0; i <openNextTrigger.Length ; i++) {
						openNextTrigger [i].GetComponent<BoxCollider2D> ().enabled = true;
						openNextTrigger [i].GetComponent<BoxCollider2D> ().isTrigger = true;
					}
				}

			}
		}
		 
		else {
			// Matches on GameObject name, not tag, so only objects named exactly Player or
			// Player2P open anything.
			if (ifStay.name == "Player" && firstTime == true || ifStay.name == "Player2P" && firstTime == true) {
				firstTime = false;
				for (var i = 0; i <openNextTrigger.Length ; i++) {
					openNextTrigger [i].GetComponent<BoxCollider2D> ().enabled = true;
					openNextTrigger [i].GetComponent<BoxCollider2D> ().isTrigger = true;
				}
			}
		}
	}
}
