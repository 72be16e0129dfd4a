/*
 * Turns the boss's face into a hit zone that forwards player damage to the Boss6P2_2Mode object.
 * Update sets this object's tag each frame: Enemy while the boss has actionStatus 2 and a
 * hideAttackState other than 2, Untagged at all other times. OnTriggerEnter2D only counts hits
 * while the tag is Enemy, so the face can be struck only in that window. Each counted hit
 * subtracts an attack value from the boss's HP and gives one point to the matching player if that
 * player is alive.
 */
using UnityEngine;

public class Boss6P2_2ModeFaceAttackZone : MonoBehaviour {
    public GameObject boss6P2_2Mode;
	void Start () {
		
	}
	
	void Update () {
        // Because the tag is rewritten every frame, anything else that sets this object's tag is
        // overwritten on the next Update.
        if (boss6P2_2Mode.GetComponent<Boss6P2_2Mode>().actionStatus == 2 && boss6P2_2Mode.GetComponent<Boss6P2_2Mode>().hideAttackState != 2)
        {
            tag = "Enemy";
        }
        else
        {
            tag = "Untagged";
        }
    }
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Attack values come from a state object found in the scene by FindObjectOfType rather
        // than from the collider that touched. Only the Bullet and Bullet2P branches first confirm
        // that such an object exists.
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            boss6P2_2Mode.GetComponent<Boss6P2_2Mode>().HP -= FindObjectOfType<BulletState>().BulletAtk;
            // The score goes up only if a Player exists with life above zero. The boss loses HP
            // either way.
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            boss6P2_2Mode.GetComponent<Boss6P2_2Mode>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            boss6P2_2Mode.GetComponent<Boss6P2_2Mode>().HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }
        //2P
        if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            // The 2P branches mirror the 1P ones, reading BulletState2P, SP_BulletState2P or
            // BoomState2P and scoring Player2P.
            boss6P2_2Mode.GetComponent<Boss6P2_2Mode>().HP -= FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            boss6P2_2Mode.GetComponent<Boss6P2_2Mode>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            boss6P2_2Mode.GetComponent<Boss6P2_2Mode>().HP -= FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }
    }
}
