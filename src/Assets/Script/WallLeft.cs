/*
 * Pushes a player sideways while it touches this wall. On entering, and on every physics step
 * while touching, the player's transform moves 0.25 units along its own positive x axis.
 * Transforms are cached in Start, so only players present then are pushed.
 */
using UnityEngine;

public class WallLeft : MonoBehaviour {

    private Transform playerMove;
    private Transform player2PMove;
    private float wallOfSpeed;

    // Use this for initialization
    void Start () {
        if(FindObjectsOfType<Player>().Length >= 1)
        {
            playerMove = FindObjectOfType<Player>().transform;
        }
        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            player2PMove = FindObjectOfType<Player2P>().transform;
        }
        // The distance is applied per trigger callback, not per second, so the total push depends
        // on the physics step rate.
        wallOfSpeed = 0.25f;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.name == "Player")
        {
            playerMove.Translate(wallOfSpeed, 0, 0);
        }
        if(ifTouch.name == "Player2P")
        {
            player2PMove.Translate(wallOfSpeed, 0, 0);
        }
    }

    void OnTriggerStay2D(Collider2D ifStay)
    {
        if (ifStay.name == "Player")
        {
            playerMove.Translate(wallOfSpeed, 0, 0);
        }
        if (ifStay.name== "Player2P")
        {
            player2PMove.Translate(wallOfSpeed, 0, 0);
        }
    }
}
