/*
 * Moves camera trigger objects with their player and, when one touches a marker collider, switches
 * follow flags on the stage's CameraControllerState8 and destroys the marker so it acts once. The
 * object's own name decides which player it tracks. With two players and Player alive, horizontal
 * markers are split by position: the trigger of the player further left handles left-follow, and
 * the one further right handles right-follow. Vertical markers act for either trigger. Otherwise
 * every marker acts on contact.
 */
using UnityEngine;

public class S8_CameraChange : MonoBehaviour
{
    /// <summary>
    /// Cached once at Start; stays null when that player is absent.
    /// </summary>
    Transform playerPosition;
    Transform player2PPosition;

    // Start is called before the first frame update
    void Start()
    {
        if (FindObjectsOfType<Player>().Length >= 1)
            playerPosition = FindObjectOfType<Player>().transform;

        if (FindObjectsOfType<Player2P>().Length >= 1)
            player2PPosition = FindObjectOfType<Player2P>().transform;
    }

    // Update is called once per frame
    void Update()
    {
        // The name check lets one object follow Player and another, named with the 2P suffix,
        // follow Player2P.
        if (FindObjectsOfType<Player>().Length >= 1 && this.name == "ChangeCameraTrigger(FollowPlayer)")
            transform.position = playerPosition.position;
        
        if (FindObjectsOfType<Player2P>().Length >= 1 && this.name == "ChangeCameraTrigger(FollowPlayer)2P")
            transform.position = player2PPosition.position;
    }
    
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Two-player path, taken only while Player's life is above zero; otherwise the
        // single-player rules below run.
        if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0)
        {
            // True only for the trigger of the player further left: Player at x 10 and Player2P at
            // x 4 let only Player2P's trigger through. Equal x passes neither this block nor the
            // next.
            if ((ifTouch.tag == "CameraFollowX" && this.name == "ChangeCameraTrigger(FollowPlayer)2P" && playerPosition.position.x > player2PPosition.position.x) ||
                (ifTouch.tag == "CameraFollowX" && this.name == "ChangeCameraTrigger(FollowPlayer)" && player2PPosition.position.x > playerPosition.position.x))
            {
                if (ifTouch.name == "FollowX_ON_L")
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingL = true;
                    // Destroying the marker stops it from toggling the flag again on a later
                    // contact.
                    Destroy(ifTouch.gameObject);
                }

                // FollowX_OFF_Step2 acts only once either player's forStage8UsePositionPoint is
                // above zero; until then that marker stays in place.
                if (ifTouch.name == "FollowX_OFF" || (ifTouch.name == "FollowX_OFF_Step2" && FindObjectOfType<Player>().forStage8UsePositionPoint > 0) || (ifTouch.name == "FollowX_OFF_Step2" && FindObjectOfType<Player2P>().forStage8UsePositionPoint > 0))
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingL = false;
                    FindObjectOfType<CameraControllerState8>().isFollowingR = false;
                    Destroy(ifTouch.gameObject);
                }
            }
            // Mirror of the test above: the trigger of the player further right handles
            // right-follow markers.
            if ((ifTouch.tag == "CameraFollowX" && this.name == "ChangeCameraTrigger(FollowPlayer)2P" && playerPosition.position.x < player2PPosition.position.x) ||
                (ifTouch.tag == "CameraFollowX" && this.name == "ChangeCameraTrigger(FollowPlayer)" && player2PPosition.position.x < playerPosition.position.x))
            {
                if (ifTouch.name == "FollowX_ON_R")
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingR = true;
                    Destroy(ifTouch.gameObject);
                }

                if (ifTouch.name == "FollowX_OFF" || (ifTouch.name == "FollowX_OFF_Step2" && FindObjectOfType<Player>().forStage8UsePositionPoint > 0) || (ifTouch.name == "FollowX_OFF_Step2" && FindObjectOfType<Player2P>().forStage8UsePositionPoint > 0))
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingL = false;
                    FindObjectOfType<CameraControllerState8>().isFollowingR = false;
                    Destroy(ifTouch.gameObject);
                }
            }

            // Vertical markers are not filtered by position, so either player's trigger can switch
            // them.
            if (ifTouch.tag == "CameraFollowY")
            {
                if (ifTouch.name == "FollowY_ON_U")
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingYU = true;
                    Destroy(ifTouch.gameObject);
                }
                if (ifTouch.name == "FollowY_ON_D")
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingYD = true;
                    Destroy(ifTouch.gameObject);
                }
                if (ifTouch.name == "FollowY_OFF")
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingYU = false;
                    FindObjectOfType<CameraControllerState8>().isFollowingYD = false;
                    Destroy(ifTouch.gameObject);
                }
            }
        }
        else
        {
            // Here both ON markers act for whichever trigger touches them.
            if (ifTouch.tag == "CameraFollowX")
            {
                if (ifTouch.name == "FollowX_ON_L")
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingL = true;
                    Destroy(ifTouch.gameObject);
                }
                if (ifTouch.name == "FollowX_ON_R")
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingR = true;
                    Destroy(ifTouch.gameObject);
                }
                // Player2P's step value is checked only when a Player2P exists.
                if (ifTouch.name == "FollowX_OFF" || (ifTouch.name == "FollowX_OFF_Step2" && FindObjectOfType<Player>().forStage8UsePositionPoint > 0 || (ifTouch.name == "FollowX_OFF_Step2" && FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().forStage8UsePositionPoint > 0)))
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingL = false;
                    FindObjectOfType<CameraControllerState8>().isFollowingR = false;
                    Destroy(ifTouch.gameObject);
                }
            }

            if (ifTouch.tag == "CameraFollowY")
            {
                if (ifTouch.name == "FollowY_ON_U")
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingYU = true;
                    Destroy(ifTouch.gameObject);
                }
                if (ifTouch.name == "FollowY_ON_D")
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingYD = true;
                    Destroy(ifTouch.gameObject);
                }
                // OFF clears both vertical directions at once.
                if (ifTouch.name == "FollowY_OFF")
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingYU = false;
                    FindObjectOfType<CameraControllerState8>().isFollowingYD = false;
                    Destroy(ifTouch.gameObject);
                }
            }
        }
    }
}
