/*
 * Starts the mini-boss encounter, once, when a player enters this trigger. It switches on every
 * S8_MiniBossStart object together with the S8_MiniBossDemonCreator at the same index, and turns
 * on the SuperWeaponCreator. It also replaces the background music with the mini-boss music when
 * those objects exist. It then destroys itself so it cannot fire again. The activation block
 * appears three times below, once for each way of entering, so the copies have to be kept
 * identical.
 */
using UnityEngine;

public class S8_MiniBossTriggerOn : MonoBehaviour {

    /// <summary>
    /// s8_MiniBossDemonCreator is indexed with the s8_MiniBossStart loop counter, so it needs at
    /// least as many entries.
    /// </summary>
    public GameObject[] s8_MiniBossStart;
    public GameObject[] s8_MiniBossDemonCreator;
    public GameObject superWeaponCreatorOn;

    void Start () {
		
	}

    void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // With a second player present and both players alive, only the lower player (smaller y)
        // fires the trigger. A touch by the higher player does nothing, and the trigger stays in
        // place.
        if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0)
        {
            if(ifTouch.name == "Player")
            {
                if(FindObjectOfType<Player>().transform.position.y < FindObjectOfType<Player2P>().transform.position.y)
                {
                    for (int i = 0; i < s8_MiniBossStart.Length; i++)   //檢查有幾個剛啟動魔人
                    {
                        // Besides isON, the sprite and a trigger collider are switched on so the
                        // halves are visible and can detect each other.
                        s8_MiniBossStart[i].GetComponent<S8_MiniBossStart>().isON = true;
                        s8_MiniBossStart[i].GetComponent<SpriteRenderer>().enabled = true;
                        s8_MiniBossStart[i].GetComponent<BoxCollider2D>().enabled = true;
                        s8_MiniBossStart[i].GetComponent<BoxCollider2D>().isTrigger = true;
                        s8_MiniBossDemonCreator[i].GetComponent<S8_MiniBossDemonCreator>().isON = true;
                    }
                    superWeaponCreatorOn.GetComponent<SuperWeaponCreator>().isON = true;
                    // Each music object is checked for first, so a scene without BG_music or
                    // MiniBossZoneMusic simply skips that step.
                    if (FindObjectsOfType<BG_music>().Length >= 1)
                    {
                        FindObjectOfType<BG_music>().GetComponent<AudioSource>().enabled = false;
                    }
                    if (FindObjectsOfType<MiniBossZoneMusic>().Length >= 1)
                    {
                        FindObjectOfType<MiniBossZoneMusic>().GetComponent<AudioSource>().enabled = true;
                    }
                    Destroy(gameObject);
                }
            }
            if (ifTouch.name == "Player2P")
            {
                if (FindObjectOfType<Player2P>().transform.position.y < FindObjectOfType<Player>().transform.position.y)
                {
                    for (int i = 0; i < s8_MiniBossStart.Length; i++)   //檢查有幾個剛啟動魔人
                    {
                        s8_MiniBossStart[i].GetComponent<S8_MiniBossStart>().isON = true;
                        s8_MiniBossStart[i].GetComponent<SpriteRenderer>().enabled = true;
                        s8_MiniBossStart[i].GetComponent<BoxCollider2D>().enabled = true;
                        s8_MiniBossStart[i].GetComponent<BoxCollider2D>().isTrigger = true;
                        s8_MiniBossDemonCreator[i].GetComponent<S8_MiniBossDemonCreator>().isON = true;
                    }
                    superWeaponCreatorOn.GetComponent<SuperWeaponCreator>().isON = true;
                    if (FindObjectsOfType<BG_music>().Length >= 1)
                    {
                        FindObjectOfType<BG_music>().GetComponent<AudioSource>().enabled = false;
                    }
                    if (FindObjectsOfType<MiniBossZoneMusic>().Length >= 1)
                    {
                        FindObjectOfType<MiniBossZoneMusic>().GetComponent<AudioSource>().enabled = true;
                    }
                    Destroy(gameObject);
                }
            }
        }
        else if (ifTouch.name == "Player" || ifTouch.name == "Player2P")
        {
            for (int i = 0; i < s8_MiniBossStart.Length; i++)   //檢查有幾個剛啟動魔人
            {
                s8_MiniBossStart[i].GetComponent<S8_MiniBossStart>().isON = true;
                s8_MiniBossStart[i].GetComponent<SpriteRenderer>().enabled = true;
                s8_MiniBossStart[i].GetComponent<BoxCollider2D>().enabled = true;
                s8_MiniBossStart[i].GetComponent<BoxCollider2D>().isTrigger = true;
                s8_MiniBossDemonCreator[i].GetComponent<S8_MiniBossDemonCreator>().isON = true;
            }
            superWeaponCreatorOn.GetComponent<SuperWeaponCreator>().isON = true;
            if (FindObjectsOfType<BG_music>().Length >= 1)
            {
                FindObjectOfType<BG_music>().GetComponent<AudioSource>().enabled = false;
            }
            if (FindObjectsOfType<MiniBossZoneMusic>().Length >= 1)
            {
                FindObjectOfType<MiniBossZoneMusic>().GetComponent<AudioSource>().enabled = true;
            }
            Destroy(gameObject);
        }
    }
}
