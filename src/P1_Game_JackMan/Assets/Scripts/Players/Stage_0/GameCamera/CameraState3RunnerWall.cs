/*
 * Acts as a trigger wall that carries players along with the CameraState3Runner. Start caches each
 * present player's Rigidbody2D, Transform and starting moveSpeed, plus the runner's Rigidbody2D,
 * so a CameraState3Runner must exist at that point. A collider counts only if it is tagged Player
 * and named exactly Player or Player2P. Entering and staying apply the same push, and leaving
 * zeroes that player's velocity and restores its moveSpeed. The two players are handled by
 * parallel blocks that differ only in the component and cached fields they use.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraState3RunnerWall : MonoBehaviour
{
    //Player
    Rigidbody2D playerBody;
    Transform playerPosition;

    //Player2P
    Rigidbody2D player2PBody;
    Transform player2PPosition;

    //CameraRunner
    Rigidbody2D cameraRunnerBody;

    //Movement
    float playerOriginMoveSpeed;
    float player2POriginMoveSpeed;
    /// <summary>
    /// Distance added along the player's local X by each Translate call while KeyLeft is held; 0.25
    /// here.
    /// </summary>
    float wallOfSpeed;


    void Start()
    {

        //Player
        if (FindObjectsOfType<Player>().Length >= 1)
        {
            playerBody = FindObjectOfType<Player>().GetComponent<Rigidbody2D>();
            playerPosition = FindObjectOfType<Player>().transform;
            // Saved once so later blocks can restore moveSpeed after overriding it with -3.0.
            playerOriginMoveSpeed = FindObjectOfType<Player>().moveSpeed;
        }

        //Player2P
        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            player2PBody = FindObjectOfType<Player2P>().GetComponent<Rigidbody2D>();
            player2PPosition = FindObjectOfType<Player2P>().transform;
            player2POriginMoveSpeed = FindObjectOfType<Player2P>().moveSpeed;
        }

        //CameraRunnerState3
        cameraRunnerBody = FindObjectOfType<CameraState3Runner>().GetComponent<Rigidbody2D>();


        //WallSpeed
        wallOfSpeed = 0.25f;
    }


    void Update()
    {

    }


    void OnTriggerEnter2D(Collider2D ifTouch)
    {

        //Player1P Detect
        if (ifTouch.tag == "Player" && ifTouch.name == "Player")
        {
            //Want Move Left Direction
            if (FindObjectOfType<Player>().KeyLeft >= 0.5f)
            {
                // While KeyLeft is at least 0.5, moveSpeed becomes -3.0 and the player is shifted
                // 0.25 along its local X on each call.
                FindObjectOfType<Player>().moveSpeed = -3.0f;
                playerPosition.Translate(wallOfSpeed, 0.0f, 0.0f);
            }

            //Stop Move Right
            if (FindObjectOfType<Player>().KeyRight < -0.5f)
            {
                // KeyRight below -0.5 puts moveSpeed back to the value cached in Start.
                FindObjectOfType<Player>().moveSpeed = playerOriginMoveSpeed;
            }

            // Horizontal velocity is replaced by five times the runner's, keeping the vertical
            // part. For example, a runner at 0.6 sets the player's X velocity to 3.0.
            playerBody.velocity = new Vector2(cameraRunnerBody.velocity.x * 5.0f, playerBody.velocity.y);
        }


        //Player2P Detect
        if (ifTouch.tag == "Player" && ifTouch.name == "Player2P")
        {
            //Want Move Left Direction
            if (FindObjectOfType<Player2P>().KeyLeft >= 0.5f)
            {
                FindObjectOfType<Player2P>().moveSpeed = -3.0f;
                player2PPosition.Translate(wallOfSpeed, 0.0f, 0.0f);
            }

            //Stop Move Right
            if (FindObjectOfType<Player2P>().KeyRight < -0.5f)
            {
                FindObjectOfType<Player2P>().moveSpeed = player2POriginMoveSpeed;
            }

            player2PBody.velocity = new Vector2(cameraRunnerBody.velocity.x * 5.0f, player2PBody.velocity.y);
        }

    }


    /// <summary>
    /// Repeats the enter logic on each physics step the player stays inside, so the push lasts for
    /// the whole overlap.
    /// </summary>
    void OnTriggerStay2D(Collider2D ifStay)
    {
        //Player1P Detect
        if (ifStay.tag == "Player" && ifStay.name == "Player")
        {
            //Want Move Left Direction
            if (FindObjectOfType<Player>().KeyLeft >= 0.5f)
            {
                FindObjectOfType<Player>().moveSpeed = -3.0f;
                playerPosition.Translate(wallOfSpeed, 0.0f, 0.0f);
               
            }

            //Stop Move Right
            if (FindObjectOfType<Player>().KeyRight < -0.5f)
            {
                FindObjectOfType<Player>().moveSpeed = playerOriginMoveSpeed;
            }

            playerBody.velocity = new Vector2(cameraRunnerBody.velocity.x * 5.0f, playerBody.velocity.y);
        }


        //Player2P Detect
        if (ifStay.tag == "Player" && ifStay.name == "Player2P")
        {
            //Want Move Left Direction
            if (FindObjectOfType<Player2P>().KeyLeft >= 0.5f)
            {
                FindObjectOfType<Player2P>().moveSpeed = -3.0f;
                player2PPosition.Translate(wallOfSpeed, 0.0f, 0.0f);

            }

            //Stop Move Right
            if (FindObjectOfType<Player2P>().KeyRight < -0.5f)
            {
                FindObjectOfType<Player2P>().moveSpeed = player2POriginMoveSpeed;
            }

            player2PBody.velocity = new Vector2(cameraRunnerBody.velocity.x * 5.0f, player2PBody.velocity.y);
        }

    }


    /// <summary>
    /// Leaving clears the carried velocity and undoes any -3.0 moveSpeed set while inside; the two
    /// names are checked separately, so each player is reset on its own.
    /// </summary>
    void OnTriggerExit2D(Collider2D ifLeave)
    {
        //Player1 Touch
        if(ifLeave.tag=="Player" && ifLeave.name == "Player")
        {
            playerBody.velocity = new Vector2(0, 0);
            FindObjectOfType<Player>().moveSpeed = playerOriginMoveSpeed;
           
        }

        //Player2P Touch
        if (ifLeave.tag == "Player" && ifLeave.name == "Player2P")
        {
            player2PBody.velocity = new Vector2(0, 0);
            FindObjectOfType<Player2P>().moveSpeed = player2POriginMoveSpeed;
           
        }


    }



}
