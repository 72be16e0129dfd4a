/*
 * A one-time trigger line that starts the second mini-boss fight. It stops the camera following,
 * switches the boss on at move 1, enables the super-weapon creator, pins the camera through
 * CameraShakeComeBack and swaps the background music for the mini-boss track. Once the boss's HP
 * drops to zero, it destroys the super-weapon creator and then itself.
 */
using UnityEngine;

public class s6_MiniBoss2_Line : MonoBehaviour
{
    public GameObject miniBoss2;
    public GameObject superWeaponCreator;
    public GameObject miniBoss2Music;
    public GameObject comeBackTarget;
    public Boss6P2_2Mode_ZoneWall zoneWallFunctionL;
    public Boss6P2_2Mode_ZoneWall zoneWallFunctionR;
    /// <summary>
    /// chance stays true until the fight starts, so any later touch does nothing.
    /// </summary>
    private bool chance;

    void Start()
    {
        chance = true;
    }

    void Update()
    {
        // The boss's HP is polled every frame; at zero or below, both the creator and this line
        // are removed.
        if (miniBoss2.GetComponent<s6_MiniBoss2>().HP <= 0)
        {
            Destroy(superWeaponCreator.gameObject);
            Destroy(this.gameObject);
        }  
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // When a second player exists and both players are alive, the touching player must be left
        // of the other, so the fight waits until the player further left reaches the line.
        if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0)
        {
            if ((ifTouch.name == "Player" && chance && ifTouch.transform.position.x < FindObjectOfType<Player2P>().transform.position.x)
                || (ifTouch.name == "Player2P" && chance && ifTouch.transform.position.x < FindObjectOfType<Player>().transform.position.x))
            {
                // miniBoss2Music is only checked for null; the audio sources that get switched are
                // found by type.
                if (miniBoss2Music != null)
                {
                    FindObjectOfType<BG_music2>().GetComponent<AudioSource>().enabled = false;
                    FindObjectOfType<MiniBossZoneMusic>().GetComponent<AudioSource>().enabled = true;
                }
                FindObjectOfType<CameraControllerState6>().isFollowing = false;
                miniBoss2.GetComponent<s6_MiniBoss2>().isON = true;
                miniBoss2.GetComponent<s6_MiniBoss2>().nowMove = 1;
                superWeaponCreator.GetComponent<SuperWeaponCreator>().isON = true;
                comeBackTarget.GetComponent<CameraShakeComeBack>().StayOnePointForStage6MiniBoss2();
                chance = false;
            }
        }
        else
        {
            // Otherwise (a single player, or a dead player), any touch by an object named Player
            // or Player2P starts the fight.
            if (ifTouch.name == "Player" && chance || ifTouch.name == "Player2P" && chance)
            {
                if (miniBoss2Music != null)
                {
                    FindObjectOfType<BG_music2>().GetComponent<AudioSource>().enabled = false;
                    FindObjectOfType<MiniBossZoneMusic>().GetComponent<AudioSource>().enabled = true;
                }
                FindObjectOfType<CameraControllerState6>().isFollowing = false;
                miniBoss2.GetComponent<s6_MiniBoss2>().isON = true;
                miniBoss2.GetComponent<s6_MiniBoss2>().nowMove = 1;
                superWeaponCreator.GetComponent<SuperWeaponCreator>().isON = true;
                comeBackTarget.GetComponent<CameraShakeComeBack>().StayOnePointForStage6MiniBoss2();
                chance = false;
            }
        }
    }
}
