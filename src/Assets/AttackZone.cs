/*
 * Turns trigger hits on this zone into damage to an EnemyCar and score for the shooter. Each
 * projectile tag maps to a damage value read from the first matching state component in the scene
 * (BulletState, SP_BulletState, BoomState or their 2P versions), not from the collider itself.
 * Player 1 or player 2 gains 10 points per hit while that player's life is above 0. A collider
 * tagged Enemykiller or named CarKiller instead destroys an EnemyCar outright.
 */
using UnityEngine;

public class AttackZone : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if(ifTouch.tag == "Enemykiller" || ifTouch.name == "CarKiller")
        {
            // The car removed is the first EnemyCar that FindObjectOfType returns; nothing here
            // ties it to this zone's own object.
            Destroy(FindObjectOfType<EnemyCar>().gameObject);
        }
        // The Length check makes sure a BulletState exists before its BulletAtk is read.
        if(ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            FindObjectOfType<EnemyCar>().HP -= FindObjectOfType<BulletState>().BulletAtk;
            // Score goes to player 1 only while a Player exists and its life is above 0; a hit
            // from a dead player still damages the car.
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0) {
                FindObjectOfType<Player>().score += 10;
            }
        }
        if (ifTouch.tag == "SP_Bullet")
        {
            FindObjectOfType<EnemyCar>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0) {
                FindObjectOfType<Player>().score += 10;
            }
        }
        if (ifTouch.tag == "BOOM")
        {
            FindObjectOfType<EnemyCar>().HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0) {
                FindObjectOfType<Player>().score += 10;
            }
        }

        // The 2P branches mirror the three above but read the 2P state components and credit
        // Player2P.
        if (ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            FindObjectOfType<EnemyCar>().HP -= FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0) {
                FindObjectOfType<Player2P>().score += 10;
            }
        }
        if (ifTouch.tag == "SP_Bullet2P")
        {
            FindObjectOfType<EnemyCar>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0) {
                FindObjectOfType<Player2P>().score += 10;
            }
        }
        if (ifTouch.tag == "BOOM2P")
        {
            FindObjectOfType<EnemyCar>().HP -= FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0) {
                FindObjectOfType<Player2P>().score += 10;
            }
        }
    }
}
