/*
 * Each frame, while at least one S8_MiniBoss exists, this zone turns its capsule collider on as a
 * trigger or off, based on that boss's ballAttackStatus, isON and isDeath. While the zone is open,
 * player projectiles that enter it subtract an attack value from the HP of the boss in s8_MiniBoss
 * and add 2 to the firing player's score. Hits count only while this object's own tag is "Enemy".
 * The damage comes from whichever projectile-state component FindObjectOfType returns, not from
 * the collider that touched the zone.
 */
using UnityEngine;

public class S8_MiniBossAttackZone : MonoBehaviour
{
    /// <summary>
    /// Set in Start. Update always sets enabled and isTrigger together, so trigger hits can only
    /// register while the zone is open.
    /// </summary>
    private CapsuleCollider2D myCapsule;
    /// <summary>
    /// Damage is written through this reference, while Update reads state from whichever
    /// S8_MiniBoss FindObjectOfType returns.
    /// </summary>
    public GameObject s8_MiniBoss;

    // Use this for initialization
    
    void Start()
    {
        myCapsule = GetComponent<CapsuleCollider2D>(); 
    }

    // Update is called once per frame

    void Update()
    {
        // With no boss in the scene, the collider keeps whatever state it had last.
        if(FindObjectsOfType<S8_MiniBoss>().Length >= 1)
        {
            // Statuses 3, 4, 5, 7 and 8, an off boss or a dead boss close the zone. Any other
            // status, such as 0 or 6, opens it only when isON is true and isDeath is false.
            if (FindObjectOfType<S8_MiniBoss>().ballAttackStatus == 3 || FindObjectOfType<S8_MiniBoss>().ballAttackStatus == 4 || FindObjectOfType<S8_MiniBoss>().ballAttackStatus == 5 || FindObjectOfType<S8_MiniBoss>().ballAttackStatus == 7 || FindObjectOfType<S8_MiniBoss>().ballAttackStatus == 8 || FindObjectOfType<S8_MiniBoss>().isON == false || FindObjectOfType<S8_MiniBoss>().isDeath == true)
            {
                myCapsule.enabled = false;
                myCapsule.isTrigger = false;
            }
            else
            {
                myCapsule.enabled = true;
                myCapsule.isTrigger = true;
            }
        }
    }

    // collider pass

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Each branch matches one tag. The 1P tags credit Player and the 2P tags credit Player2P.
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            s8_MiniBoss.GetComponent<S8_MiniBoss>().HP -= FindObjectOfType<BulletState>().BulletAtk;

            // Each hit scores a flat 2, whatever the damage, and only while the player has life
            // above zero.
            if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 2;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            s8_MiniBoss.GetComponent<S8_MiniBoss>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk;

            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 2;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            s8_MiniBoss.GetComponent<S8_MiniBoss>().HP -= FindObjectOfType<BoomState>().boomATK;

            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 2;
            }
        }

        // The 2P branches mirror the 1P ones but read the 2P state components.
        if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            s8_MiniBoss.GetComponent<S8_MiniBoss>().HP -= FindObjectOfType<BulletState2P>().BulletAtk;

            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 2;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            s8_MiniBoss.GetComponent<S8_MiniBoss>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;

            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 2;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            s8_MiniBoss.GetComponent<S8_MiniBoss>().HP -= FindObjectOfType<BoomState2P>().boomATK;

            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 2;
            }
        }
    }
}
