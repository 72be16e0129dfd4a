/*
 * Takes player hits for Boss3. On each trigger entry it matches the other collider's tag and
 * subtracts that weapon's attack value from the HP of the Boss3 found in the scene. The matching
 * player then gets 3 points if still alive. Tags without "2P" credit Player, and tags ending in
 * "2P" credit Player2P. The attack value comes from whichever state object of that weapon type
 * FindObjectOfType returns, not from the collider that hit.
 */
using UnityEngine;

public class Boss3AttackZone : MonoBehaviour
{

    void Start()
    {

    }


    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.tag == "Bullet")
        {
            // Only the two plain bullet tags check that a state object exists; the SP and BOOM
            // branches assume theirs does.
            if (FindObjectsOfType<BulletState>().Length >= 1)
            {
                FindObjectOfType<Boss3>().HP -= FindObjectOfType<BulletState>().BulletAtk;
                if (FindObjectsOfType<Player>().Length >= 1)
                {
                    if (FindObjectOfType<Player>().life > 0)
                    {
                        FindObjectOfType<Player>().score += 3;
                    }
                }

            }
        }

        if (ifTouch.tag == "SP_Bullet")
        {
            FindObjectOfType<Boss3>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 3;
                }
            }
        }

        if (ifTouch.tag == "BOOM")
        {
            FindObjectOfType<Boss3>().HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 3;
                }
            }
        }

        if (ifTouch.tag == "Bullet2P")
        {
            if (FindObjectsOfType<BulletState2P>().Length >= 1)
            {
                FindObjectOfType<Boss3>().HP -= FindObjectOfType<BulletState2P>().BulletAtk;
                if (FindObjectsOfType<Player2P>().Length >= 1)
                {
                    if (FindObjectOfType<Player2P>().life > 0)
                    {
                        FindObjectOfType<Player2P>().score += 3;
                    }
                }
            }
        }

        if (ifTouch.tag == "SP_Bullet2P")
        {
            FindObjectOfType<Boss3>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 3;
                }
            }
        }

        if (ifTouch.tag == "BOOM2P")
        {
            FindObjectOfType<Boss3>().HP -= FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 3;
                }
            }
        }
    }
}
