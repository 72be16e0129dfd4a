/*
 * Passes hits on a separate trigger to the linked s6_MiniBoss2. Once the boss is on, this object
 * takes the Enemy tag, and only then do the bullets, special bullets and bombs of either player
 * reduce the boss's HP. Each such hit also adds 10 to the matching player's score while that
 * player is alive. The zone also reverses the boss's patrol at PathPoint triggers, the same way
 * the boss's own trigger does.
 */
using UnityEngine;

public class s6_MiniBoss2AttackZone : MonoBehaviour
{
    private Rigidbody2D mybody;

    public GameObject miniBoss2;

    // Use this for initialization
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Hits count only once the tag is Enemy. Update sets the tag when the boss turns on and
        // never changes it back.
        if (miniBoss2.GetComponent<s6_MiniBoss2>().isON)
        {
            tag = "Enemy";
        }
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // PathPoint handling does not check the tag, so patrol turns happen before and after
        // activation.
        if (ifTouch.tag == "PathPoint")
        {
            if (miniBoss2.GetComponent<s6_MiniBoss2>().isLeft)
            {
                miniBoss2.GetComponent<s6_MiniBoss2>().isLeft = false;
            }
            else
            {
                miniBoss2.GetComponent<s6_MiniBoss2>().isLeft = true;
            }

            miniBoss2.GetComponent<s6_MiniBoss2>().ResetLRDelay();
        }
        //-----------------------------------
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            // Damage comes from whatever BulletState instance FindObjectOfType returns, not from
            // the collider that touched, so every hit of that type uses one shared attack value.
            // The boss's own Update handles HP reaching zero.
            miniBoss2.GetComponent<s6_MiniBoss2>().HP = miniBoss2.GetComponent<s6_MiniBoss2>().HP - FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 10;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            miniBoss2.GetComponent<s6_MiniBoss2>().HP = miniBoss2.GetComponent<s6_MiniBoss2>().HP - FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 10;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            miniBoss2.GetComponent<s6_MiniBoss2>().HP = miniBoss2.GetComponent<s6_MiniBoss2>().HP - FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 10;
            }
        }
        //-----------------------------------
        if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            // The second player's hits mirror the first player's, crediting score to Player2P.
            miniBoss2.GetComponent<s6_MiniBoss2>().HP = miniBoss2.GetComponent<s6_MiniBoss2>().HP - FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 10;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            miniBoss2.GetComponent<s6_MiniBoss2>().HP = miniBoss2.GetComponent<s6_MiniBoss2>().HP - FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 10;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            miniBoss2.GetComponent<s6_MiniBoss2>().HP = miniBoss2.GetComponent<s6_MiniBoss2>().HP - FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 10;
            }
        }
    }
}
