using UnityEngine;

public class WallMonsterBullet_BoomPoint : MonoBehaviour
{
    private Transform playerPosition;
    // Start is called before the first frame update
    void Start()
    {
        // Snaps to player 1's position once at spawn and does not follow afterwards.
        playerPosition = FindObjectOfType<Player>().transform;
        transform.position = playerPosition.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
