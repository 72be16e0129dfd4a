using UnityEngine;

public class WallMonsterBullet_BoomPoint2P : MonoBehaviour
{
    private Transform player2PPosition;
    // Start is called before the first frame update
    void Start()
    {
        // Snaps to player 2's position once at spawn and does not follow afterwards.
        player2PPosition = FindObjectOfType<Player2P>().transform;
        transform.position = player2PPosition.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
