/*
 * Passes hits from its own trigger collider on to the linked AlienS. Each hit subtracts the
 * projectile's attack from that enemy's HP and pays 1 point to the player who owns the projectile.
 * Update clears the zone's Enemy tag once the enemy's HP reaches 0. Every damage branch requires
 * that tag, so hits stop counting while the explosion countdown runs.
 */
using UnityEngine;

public class AlienS_AttackZone : MonoBehaviour
{
    public GameObject alienS;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Untagging is permanent, because nothing here restores the Enemy tag. Later hits neither
        // lower HP further nor award points.
        if (alienS.GetComponent<AlienS>().HP <= 0)
        {
            tag = "Untagged";
        }
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Attack values come from the first instance FindObjectOfType finds for each projectile
        // type, not from ifTouch. HP can drop below 0, and AlienS treats that the same as 0.
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType(typeof(BulletState)).Length >= 1)
        {
            alienS.GetComponent<AlienS>().HP = alienS.GetComponent<AlienS>().HP - FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType(typeof(Player)).Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 1;
                }
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            alienS.GetComponent<AlienS>().HP = alienS.GetComponent<AlienS>().HP - FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType(typeof(Player)).Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 1;
                }
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            alienS.GetComponent<AlienS>().HP = alienS.GetComponent<AlienS>().HP - FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType(typeof(Player)).Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 1;
                }
            }
        }
        // Projectiles tagged 2P credit Player2P instead of Player.
        if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType(typeof(BulletState2P)).Length >= 1)
        {
            alienS.GetComponent<AlienS>().HP = alienS.GetComponent<AlienS>().HP - FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 1;
                }
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            alienS.GetComponent<AlienS>().HP = alienS.GetComponent<AlienS>().HP - FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 1;
                }
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            alienS.GetComponent<AlienS>().HP = alienS.GetComponent<AlienS>().HP - FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 1;
                }
            }
        }
    }
}
