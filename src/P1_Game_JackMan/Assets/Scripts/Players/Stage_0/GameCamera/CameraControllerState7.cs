/*
 * Moves the attached camera each frame by writing new X and Y values back while keeping its own Z.
 * The player-following steps only ever raise X. With two living players the camera advances only
 * when both are ahead of it, and then only to the rearmost one. Otherwise it follows Player 1 when
 * ahead, or else Player 2. Y follows upward, and also downward when isY_UPandDown is set. With
 * autoRunLeftFinalLine set, X is finally capped at Boss7StartLine.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraControllerState7 : MonoBehaviour
{
    public BoxCollider2D cameraBounds;
    public bool isFollowing;
    public bool isFollowingY;
    public bool isY_UPandDown;
    public bool autoRunLeft;
    public bool autoRunRight;

    public bool autoRunUp;
    public bool autoRunDown;

    public bool autoRunLeftFinalLine;
    // Kill The Enemy Bullet
    public GameObject LeftBorder;
    public GameObject BulletKillerLeft;
    public GameObject BulletKillerRight;
    public GameObject BulletKillerTop;
    public GameObject BulletKillerDown;




    private Transform player;
    private Transform player2P;
    //
    public Transform Boss7StartLine;
    private Vector2 min;
    private Vector2 max;




    void Start()
    {
        // Find the player in the scene (At this state player is exist)

        if (FindObjectsOfType<Player>().Length >= 1)
        {

            // Cached once here; Update reads player and player2P every frame without looking them
            // up again.
            player = FindObjectOfType<Player>().transform;
        }

        if (FindObjectsOfType<Player2P>().Length >= 1)
        {

            player2P = FindObjectOfType<Player2P>().transform;
        }


        // Garabage Collector
        System.GC.Collect();

    }

    void Update()
    {
        min = cameraBounds.bounds.min;
        max = cameraBounds.bounds.max;

        float X = transform.position.x;
        float Y = transform.position.y;

        // 2P Mode
        //Find which player is nearest to the camera,and follow its logic
        if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life>0 && FindObjectOfType<Player2P>().life > 0)
        {
            // Two-player mode applies only while a Player2P exists and both players have life
            // above zero; if either has died, the single-player branch below takes over.
            if (isFollowing)
            {

                // Example: camera at X=10, Player at 14, Player2P at 12. Both are ahead and Player
                // is further, so X becomes 12, the trailing player. If either player is at or
                // behind the camera, X stays put.
                if (//Compare 1P with 2P
                (player.position.x > player2P.position.x) &&
                    //Block The Auto Run Wrong
                    (player.position.x > X) &&
                    (player2P.position.x > X)
                   )
                {
                    X = player2P.position.x;
                }
                if (//Compare 2P with 1P
                (player2P.position.x > player.position.x) &&
                    //Block The Auto Run Wrong
                    (player.position.x > X) &&
                    (player2P.position.x > X)
                   )
                {
                    X = player.transform.position.x;
                }
            }
        }
        else if (isFollowing)
        {
            // Player 2 is only considered when Player 1 is not ahead of the camera.
            if (player.position.x > X)
            {
                X = player.position.x;
            }else if(FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (player2P.position.x > X)
                {
                    X = player2P.position.x;
                }
            }
        }





        // Y
        if (isFollowingY)
        {
            if (player.position.y > Y)
            {
                Y = player.position.y;
            }


            // Y and Down
            if (isY_UPandDown)
            {
                if (player.position.y < Y)
                {
                    Y = player.position.y;
                }
            }

        }





        if (autoRunLeftFinalLine)
        {
            // This runs after the following steps so the cap wins: with the line at 50 and a
            // followed X of 53, the camera is held at 50.
            if(Boss7StartLine.position.x < X)
            {
                X = Boss7StartLine.position.x;
            }
        }


        transform.position = new Vector3(X,Y,transform.position.z);
    }
}
