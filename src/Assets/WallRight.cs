/*
 * Pushes players sideways while they overlap this trigger. On enter and on each stay callback, the
 * player is matched by collider name and its cached transform is moved by wallOfSpeed along local
 * x.
 */
using UnityEngine;

public class WallRight : MonoBehaviour {
	
	private Transform playerMove;
	private Transform player2PMove;
	private float wallOfSpeed;
	// Use this for initialization
	void Start () {
		if (FindObjectsOfType (typeof(Player)as System.Type).Length >= 1) {
			playerMove = FindObjectOfType (typeof(Player) as System.Type).transform;
				}
		if (FindObjectsOfType (typeof(Player2P)as System.Type).Length >= 1) {
			player2PMove = FindObjectOfType (typeof(Player2P) as System.Type).transform;
				}
		// A negative value, so each contact callback shifts the player 0.25 units toward negative
		// local x.
		wallOfSpeed = -0.25F;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D (Collider2D ifTouch){
		if (ifTouch.name == "Player") {
			playerMove.Translate (wallOfSpeed, 0F, 0F);
		}
		if (ifTouch.name == "Player2P") {
			player2PMove.Translate (wallOfSpeed, 0F, 0F);
		}
		
	}
	void OnTriggerStay2D (Collider2D ifStay){
		if (ifStay.name == "Player") {
			playerMove.Translate (wallOfSpeed, 0F, 0F);
		}
		if (ifStay.name == "Player2P") {
			player2PMove.Translate (wallOfSpeed, 0F, 0F);
		}
	}
	
}
