/*
 * Pushes players back inward while they overlap a border trigger: an object named LeftBorder moves
 * them right and one named RightBorder moves them left, 0.1 units per physics step of overlap.
 */
using UnityEngine;

public class Boss7ZoneWall : MonoBehaviour {

	private Rigidbody2D mybody;
	private Rigidbody2D player1PBody;
	private Rigidbody2D player2PBody;
	private Transform player1PPosition;
	private Transform player2PPosition;
	private float wallOfSpeed;



	void Start () {
		mybody = GetComponent<Rigidbody2D>();

		if(FindObjectsOfType<Player>().Length >= 1){
			player1PPosition = FindObjectOfType<Player>().transform;
			player1PBody = FindObjectOfType<Player>().GetComponent<Rigidbody2D>();
		}

		if(FindObjectsOfType<Player2P>().Length >= 1){
			player2PPosition = FindObjectOfType<Player2P>().transform;
			player2PBody = FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>();
		}

		wallOfSpeed = 0.1f;
	}
	

	void Update () {
	}

	void OnTriggerStay2D(Collider2D ifStay){
		if(name == "LeftBorder"){
			// Players are matched by GameObject name and moved through the transforms cached in
			// Start, so a player created after Start has no cached transform.
			if(ifStay.name == "Player"){
				player1PPosition.Translate(wallOfSpeed,0,0);
			}
			if(ifStay.name == "Player2P"){
				player2PPosition.Translate(wallOfSpeed,0,0);
			}
		}
		if(name == "RightBorder"){
			if(ifStay.name == "Player"){
				player1PPosition.Translate(-wallOfSpeed,0,0);
			}
			if(ifStay.name == "Player2P"){
				player2PPosition.Translate(-wallOfSpeed,0,0);
			}		
		}
	}
}
