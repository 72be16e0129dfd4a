using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each flag follows one direction only. L pulls X right, R pulls X left, YU raises Y, YD lowers Y.
/// </summary>
public class CameraControllerState8 : MonoBehaviour
{
    public BoxCollider2D cameraBounds;
    public bool isFollowingL;
    public bool isFollowingR;
    public bool isFollowingYU;
    public bool isFollowingYD;
    public bool isY_UPandDown;
    public bool autoRunLeft;
    public bool autoRunRight;

    public bool autoRunUp;
    public bool autoRunDown;
    // Kill The Enemy Bullet
    public GameObject LeftBorder;
    public GameObject RightBorder;
    public GameObject BulletKillerLeft;
    public GameObject BulletKillerRight;
    public GameObject BulletKillerTop;
    public GameObject BulletKillerDown;




    private Transform player;
    private Transform player2P;

    //
    public Transform s8_miniBossLine;

    private Vector2 min;
    private Vector2 max;




    void Start()
    {
        // Find the player in the scene (At this state player is exist)

        if (FindObjectsOfType<Player>().Length >= 1)
        {

            player = FindObjectOfType<Player>().transform;
        }

        if (FindObjectsOfType<Player2P>().Length >= 1)
        {

            player2P = FindObjectOfType<Player2P>().transform;
        }


        // Garabage Collector
        System.GC.Collect();

    }


    /// <summary>
    /// Runs in the physics step, not per frame.
    /// </summary>
    void FixedUpdate()
    {
        min = cameraBounds.bounds.min;
        max = cameraBounds.bounds.max;

        float X = transform.position.x;
        float Y = transform.position.y;





        // 2P Mode
        //Find which player is nearest to the camera,and follow its logic
        if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0)
        {
            // With both players alive, X moves right to the rear player, and only when both are
            // ahead of it.
            if (isFollowingL)
            {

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
        else if (isFollowingL)
        {
            // Unlike the two-player branch, 2P is checked after 1P. X ends at the further right of
            // the two. Example: X=10, 1P at 12, 2P at 15 gives 15.
            if (player.position.x > X)
            {
                X = player.position.x;
            }

            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (player2P.position.x > X)
                {
                    X = player2P.position.x;
                }
            }
        }



        // If both L and R are set, this pass starts from the X already moved by the L pass.
        if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0)
        {
            // Mirror of the L pass. X only decreases, to the right-hand player, and only when both
            // are left of the camera. Example: X=10, 1P at 6, 2P at 8 gives X=8.
            if (isFollowingR)
            {

                if (//Compare 1P with 2P
                (player.position.x < player2P.position.x) &&
                    //Block The Auto Run Wrong
                    (player.position.x < X) &&
                    (player2P.position.x < X)
                   )
                {
                    X = player2P.position.x;
                }
                if (//Compare 2P with 1P
                (player2P.position.x < player.position.x) &&
                    //Block The Auto Run Wrong
                    (player.position.x < X) &&
                    (player2P.position.x < X)
                   )
                {
                    X = player.transform.position.x;
                }
            }
        }
        else if (isFollowingR)
        {
            // Both checks run, so X ends at the leftmost player that is left of the camera.
            if (player.position.x < X)
            {
                X = player.position.x;
            }

            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (player2P.position.x < X)
                {
                    X = player2P.position.x;
                }
            }
        }




        // Y
        // Y Follow p1 and p2
        if (isFollowingYU)
        {

            // 2P is followed only once 1P's life reaches zero. Otherwise 1P is followed, even when
            // no 2P exists.
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life <= 0)
            {
                //Find which player is nearest to the camera,and follow its logic
                if (player2P.position.y > Y)
                {
                    Y = player2P.position.y;
                }

            }
            else if (player.position.y > Y)
            {
                Y = player.position.y;
            }

        }


        // Y D Follow p1 and p2
        if (isFollowingYD)
        {


            // Same choice of player as the upward follow, but Y only decreases.
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life <= 0)
            {
                //Find which player is nearest to the camera,and follow its logic
                if (player2P.position.y < Y)
                {
                    Y = player2P.position.y;
                }
            }
            else if (player.position.y < Y)
            {
                Y = player.position.y;
            }
        }




        //Auto Run Speed 
        if (autoRunRight && s8_miniBossLine!=null)
        {
            //X position need to fllw Block2 stop 
            if (s8_miniBossLine.position.x > X)
            {
                // The mini boss line is a floor for X. It is applied last, so it overrides any
                // leftward follow. A missing line skips it.
                X = s8_miniBossLine.position.x;
            }
        }

        // The camera's own z is kept.
        transform.position = new Vector3(X, Y, transform.position.z);
    }
}
