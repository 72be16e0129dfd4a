/*
 * Moves camera trigger objects with their player and sets follow flags on the stage's
 * CameraControllerState6 when they overlap marker colliders. Markers are never destroyed, and the
 * same rules run on entry and on every physics step while the overlap lasts, so a marker keeps
 * reasserting its flag while a trigger rests on it. With two players and Player alive, horizontal
 * markers are honoured only by the trigger of the player further left. Vertical markers, and every
 * marker in single-player play, act for any trigger.
 */
using UnityEngine;

public class S6_CameraChange : MonoBehaviour
{
    /// <summary>
    /// Set once at Start; null if that player is missing.
    /// </summary>
    Transform playerPosition;
    Transform player2PPosition;

    void Start()
    {
        if (FindObjectsOfType<Player>().Length >= 1)
            playerPosition = FindObjectOfType<Player>().transform;

        if (FindObjectsOfType<Player2P>().Length >= 1)
            player2PPosition = FindObjectOfType<Player2P>().transform;
    }

    void Update()
    {
        // The object's name picks which player it tracks each frame.
        if (FindObjectsOfType<Player>().Length >= 1 && this.name == "ChangeCameraTrigger(FollowPlayer)")
            transform.position = playerPosition.position;
        
        if (FindObjectsOfType<Player2P>().Length >= 1 && this.name == "ChangeCameraTrigger(FollowPlayer)2P")
            transform.position = player2PPosition.position;
    }
    
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Two-player rules apply while a Player2P exists and Player has life left.
        if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0)
        {
            // Passes only for the trigger of the player further left: Player at x 8 and Player2P
            // at x 3 let only Player2P's trigger change horizontal following. Equal x passes
            // neither.
            if ((ifTouch.tag == "CameraFollowX" && this.name == "ChangeCameraTrigger(FollowPlayer)2P" && playerPosition.position.x > player2PPosition.position.x) ||
                (ifTouch.tag == "CameraFollowX" && this.name == "ChangeCameraTrigger(FollowPlayer)" && player2PPosition.position.x > playerPosition.position.x))
            {
                // FollowX_ON and FollowX_OFF both sit behind the same position test, so here the
                // right-hand player cannot change horizontal following.
                if (ifTouch.name == "FollowX_ON")
                    FindObjectOfType<CameraControllerState6>().isFollowing = true;

                if (ifTouch.name == "FollowX_OFF")
                    FindObjectOfType<CameraControllerState6>().isFollowing = false;
            }

            if (ifTouch.tag == "CameraFollowY")
            {
                // Plain FollowY markers change only vertical following and leave up-and-down mode
                // as it is.
                if (ifTouch.name == "FollowY_ON")
                    FindObjectOfType<CameraControllerState6>().isFollowingY = true;

                if (ifTouch.name == "FollowY_OFF")
                    FindObjectOfType<CameraControllerState6>().isFollowingY = false;

                // Turning on up-and-down mode also turns on vertical following, and switching it
                // off clears both.
                if (ifTouch.name == "ChangeUPandDownON")
                {
                    FindObjectOfType<CameraControllerState6>().isFollowingY = true;
                    FindObjectOfType<CameraControllerState6>().isY_UPandDown = true;
                }

                if (ifTouch.name == "ChangeUPandDownOFF")
                {
                    FindObjectOfType<CameraControllerState6>().isFollowingY = false;
                    FindObjectOfType<CameraControllerState6>().isY_UPandDown = false;
                }
            }
        }
            else
            {
                // With one player, or Player out of life, any trigger can change horizontal
                // following.
                if (ifTouch.tag == "CameraFollowX")
                {
                    if (ifTouch.name == "FollowX_ON")
                        FindObjectOfType<CameraControllerState6>().isFollowing = true;

                    if (ifTouch.name == "FollowX_OFF")
                        FindObjectOfType<CameraControllerState6>().isFollowing = false;
                }

                if (ifTouch.tag == "CameraFollowY")
                {

                    if (ifTouch.name == "FollowY_ON")
                        FindObjectOfType<CameraControllerState6>().isFollowingY = true;

                    if (ifTouch.name == "FollowY_OFF")
                        FindObjectOfType<CameraControllerState6>().isFollowingY = false;

                    if (ifTouch.name == "ChangeUPandDownON")
                    {
                        FindObjectOfType<CameraControllerState6>().isFollowingY = true;
                        FindObjectOfType<CameraControllerState6>().isY_UPandDown = true;
                    }

                    if (ifTouch.name == "ChangeUPandDownOFF")
                    {
                        FindObjectOfType<CameraControllerState6>().isFollowingY = false;
                        FindObjectOfType<CameraControllerState6>().isY_UPandDown = false;
                    }
                }
            }
    }

    /// <summary>
    /// Repeats the entry rules on each physics step while overlapping, so a flag switched elsewhere
    /// is set back while a trigger stays on a marker.
    /// </summary>
    void OnTriggerStay2D(Collider2D ifTouch)
    {
        if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0)
        {
            // Positions are read fresh on each step, so when the players swap sides the other
            // trigger takes over horizontal markers.
            if ((ifTouch.tag == "CameraFollowX" && this.name == "ChangeCameraTrigger(FollowPlayer)2P" && playerPosition.position.x > player2PPosition.position.x) ||
                (ifTouch.tag == "CameraFollowX" && this.name == "ChangeCameraTrigger(FollowPlayer)" && player2PPosition.position.x > playerPosition.position.x))
            {   
                if (ifTouch.name == "FollowX_ON")
                    FindObjectOfType<CameraControllerState6>().isFollowing = true;

                if (ifTouch.name == "FollowX_OFF")
                    FindObjectOfType<CameraControllerState6>().isFollowing = false;
            }

            if (ifTouch.tag == "CameraFollowY")
            {
                if (ifTouch.name == "FollowY_ON")
                    FindObjectOfType<CameraControllerState6>().isFollowingY = true;

                if (ifTouch.name == "FollowY_OFF")
                    FindObjectOfType<CameraControllerState6>().isFollowingY = false;

                // Keeps up-and-down mode and vertical following on together while the overlap
                // lasts.
                if (ifTouch.name == "ChangeUPandDownON")
                {
                    FindObjectOfType<CameraControllerState6>().isFollowingY = true;
                    FindObjectOfType<CameraControllerState6>().isY_UPandDown = true;
                }

                if (ifTouch.name == "ChangeUPandDownOFF")
                {
                    FindObjectOfType<CameraControllerState6>().isFollowingY = false;
                    FindObjectOfType<CameraControllerState6>().isY_UPandDown = false;
                }
            }
        }
            else
            {
                // Single-player handling matches OnTriggerEnter2D.
                if (ifTouch.tag == "CameraFollowX")
                {
                    if (ifTouch.name == "FollowX_ON")
                        FindObjectOfType<CameraControllerState6>().isFollowing = true;

                    if (ifTouch.name == "FollowX_OFF")
                        FindObjectOfType<CameraControllerState6>().isFollowing = false;
                }

                if (ifTouch.tag == "CameraFollowY")
                {
                    
                    if (ifTouch.name == "FollowY_ON")
                        FindObjectOfType<CameraControllerState6>().isFollowingY = true;

                    if (ifTouch.name == "FollowY_OFF")
                        FindObjectOfType<CameraControllerState6>().isFollowingY = false;

                    if (ifTouch.name == "ChangeUPandDownON")
                    {
                        FindObjectOfType<CameraControllerState6>().isFollowingY = true;
                        FindObjectOfType<CameraControllerState6>().isY_UPandDown = true;
                    }

                    // OFF clears both vertical flags on each step it is overlapped.
                    if (ifTouch.name == "ChangeUPandDownOFF")
                    {
                        FindObjectOfType<CameraControllerState6>().isFollowingY = false;
                        FindObjectOfType<CameraControllerState6>().isY_UPandDown = false;
                    }
                }
            }
    }
}
