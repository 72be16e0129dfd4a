using UnityEngine;

public class StoneDownFixedJumpProblem : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Players are matched by exact object name, so a renamed player does not get jumped reset.
    /// </summary>
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.name == "Player")
        {
            FindObjectOfType<Player>().jumped = false;
        }
        if (ifTouch.name == "Player2P")
        {
            FindObjectOfType<Player2P>().jumped = false;
        }
    }
}
