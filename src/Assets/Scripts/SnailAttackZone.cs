/*
 * Acts as the hit box for a Snail. Player shots that touch this object lower the linked snail's HP
 * and give the owning player 10 points while that player is alive. Update keeps this object's tag
 * in step with the snail's health each frame. Because every hit check requires the Enemy tag, the
 * zone stops taking damage once HP reaches zero.
 */
using UnityEngine;

public class SnailAttackZone : MonoBehaviour 
{
    public GameObject snail;

	void Start () 
    {	
	}
	void Update () 
    {
        // Reading HP each frame requires snail to stay assigned to an object that has a Snail
        // component.
        if (snail.GetComponent<Snail>().HP <= 0)
        {
            tag = "Untagged";
        }
        else if (snail.GetComponent<Snail>().HP > 0)
        {
            tag = "Enemy";
        }
	}
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            // Damage goes to the Snail on the linked object, not to this one. The amount comes
            // from the instance FindObjectOfType returns.
            snail.GetComponent<Snail>().HP -= FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 10;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            snail.GetComponent<Snail>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 10;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            snail.GetComponent<Snail>().HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 10;
            }
        }

        // The second player's shots follow the same pattern as the first player's but credit
        // Player2P.
        if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            snail.GetComponent<Snail>().HP -= FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 10;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            snail.GetComponent<Snail>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 10;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            snail.GetComponent<Snail>().HP -= FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 10;
            }
        }
    }
}
