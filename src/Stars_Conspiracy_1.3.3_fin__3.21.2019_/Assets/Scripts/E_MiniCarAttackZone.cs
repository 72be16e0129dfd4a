/*
 * Hitbox that forwards player hits to the linked MiniCar's E_MiniCar HP, giving 1 point per hit to
 * the owning player if that player is alive.
 */
using UnityEngine;

public class E_MiniCarAttackZone : MonoBehaviour
{
    public GameObject MiniCar;

    void Start()
    {
    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Damage is taken from whichever BulletState FindObjectOfType returns, not from the
        // colliding object. The 1P and 2P plain bullet tags check that such a state exists first;
        // the other tags do not.
        if (ifTouch.tag == "Bullet")
        {
            if (FindObjectsOfType(type: typeof(BulletState)).Length >= 1)
            {
                // GetComponent runs on each hit, so MiniCar must carry an E_MiniCar. HP may go
                // below 0, and E_MiniCar.Update handles death on its next frame.
                MiniCar.GetComponent<E_MiniCar>().HP -= FindObjectOfType<BulletState>().BulletAtk;

                if (FindObjectsOfType(type: typeof(Player)).Length >= 1&& FindObjectOfType<Player>().life>0)//1P在的情況下
                    FindObjectOfType<Player>().score += 1;
            }


        }
        if (ifTouch.tag == "SP_Bullet")
        {
            MiniCar.GetComponent<E_MiniCar>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk;

            if (FindObjectsOfType(type: typeof(Player)).Length >= 1 && FindObjectOfType<Player>().life > 0)//1P在的情況下
                FindObjectOfType<Player>().score += 1;
        }

        // BOOM hits subtract boomATK from BoomState instead of BulletAtk.
        if (ifTouch.tag == "BOOM")
        {
            MiniCar.GetComponent<E_MiniCar>().HP -= FindObjectOfType<BoomState>().boomATK;

            if (FindObjectsOfType(type: typeof(Player)).Length >= 1 && FindObjectOfType<Player>().life > 0)//1P在的情況下
                FindObjectOfType<Player>().score += 1;
        }

        // The 2P tags mirror the 1P ones but credit Player2P.
        if (ifTouch.tag == "Bullet2P")
        {
            if (FindObjectsOfType(type: typeof(BulletState2P)).Length >= 1)
            {
                MiniCar.GetComponent<E_MiniCar>().HP -= FindObjectOfType<BulletState2P>().BulletAtk;

                if (FindObjectsOfType(type: typeof(Player2P)).Length >= 1 && FindObjectOfType<Player2P>().life > 0)//2P在的情況下
                    FindObjectOfType<Player2P>().score += 1;
            }


        }
        if (ifTouch.tag == "SP_Bullet2P")
        {
            MiniCar.GetComponent<E_MiniCar>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;

            if (FindObjectsOfType(type: typeof(Player2P)).Length >= 1 && FindObjectOfType<Player2P>().life > 0)//2P在的情況下
                FindObjectOfType<Player2P>().score += 1;
        }

        if (ifTouch.tag == "BOOM2P")
        {
            MiniCar.GetComponent<E_MiniCar>().HP -= FindObjectOfType<BoomState2P>().boomATK;

            if (FindObjectsOfType(type: typeof(Player2P)).Length >= 1 && FindObjectOfType<Player2P>().life > 0)//2P在的情況下
                FindObjectOfType<Player2P>().score += 1;
        }
    }
}
