/*
 * Applies boss damage and score when player attacks enter this trigger. OnTriggerEnter2D matches
 * the colliding object's tag against six attack kinds, three for 1P and three for 2P. Each match
 * plays the hit sound and subtracts an attack value from the HP of the Boss6 on the boss6 object.
 * It then adds 10 to the matching player's score if that player exists and still has life left.
 */
using UnityEngine;

public class Boss6_AttackZone : MonoBehaviour
{
    /// <summary>
    /// Object whose Boss6 component loses HP; the damage lands there, not on this zone.
    /// </summary>
    public GameObject boss6;
    // 攻擊音效
    public GameObject attackBossSound;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Every branch needs this object tagged Enemy, and the collider's tag picks the branch; the
    /// six tags differ, so at most one branch runs per contact.
    /// </summary>
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        //玩家子弹和怪
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            // 攻擊音效
            Instantiate(attackBossSound);
            // The damage is read from whichever BulletState FindObjectOfType returns first in the
            // scene, not from the collider that hit, so with several bullets alive each hit uses
            // that first one's BulletAtk.
            boss6.GetComponent<Boss6>().HP -= FindObjectOfType<BulletState>().BulletAtk;

            // Score goes to the 1P Player only while its life is above zero; the 2P branches below
            // credit Player2P the same way.
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                // 玩家1P增加10分
                FindObjectOfType<Player>().score += 10;
            }
        }

        //玩家超级子弹和怪
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            // 攻擊音效
            Instantiate(attackBossSound);
            boss6.GetComponent<Boss6>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk;

            if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                // 玩家1P增加10分
                FindObjectOfType<Player>().score += 10;
            }
        }

        //玩家炸弹和怪
        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            // 攻擊音效
            Instantiate(attackBossSound);
            boss6.GetComponent<Boss6>().HP -= FindObjectOfType<BoomState>().boomATK;

            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                // 玩家1P增加10分
                FindObjectOfType<Player>().score += 10;
            }
        }

        //玩家2子弹和怪
        if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            // 攻擊音效
            Instantiate(attackBossSound);
            boss6.GetComponent<Boss6>().HP -= FindObjectOfType<BulletState2P>().BulletAtk;

            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                // 玩家2P增加10分
                FindObjectOfType<Player2P>().score += 10;
            }
        }

        //玩家超级子弹和怪
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            // 攻擊音效
            Instantiate(attackBossSound);
            boss6.GetComponent<Boss6>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;

            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                // 玩家2P增加10分
                FindObjectOfType<Player2P>().score += 10;
            }
        }

        //玩家炸弹和怪
        if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            // 攻擊音效
            Instantiate(attackBossSound);
            boss6.GetComponent<Boss6>().HP -= FindObjectOfType<BoomState2P>().boomATK;

            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                // 玩家2P增加10分
                FindObjectOfType<Player2P>().score += 10;
            }
        }
    }
}
