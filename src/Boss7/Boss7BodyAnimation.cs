/*
 * Each frame, copies the boss's body animation state into every Animator under this object. It
 * also tags this object "Enemy" only while the boss is switched on and not dead, and "EnemyAttack"
 * otherwise. Player projectiles hurt the boss only while the tag is "Enemy". The damage comes from
 * the attack value on whichever instance of that projectile's state type FindObjectOfType returns,
 * not from the collider that touched. Each hit takes that amount off both HP and roarHP on the
 * Boss7 component.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss7BodyAnimation : MonoBehaviour
{
    /// <summary>
    /// Gathered once in Start, so Animators added under this object later are never driven.
    /// </summary>
    private Animator[] animators;
    public GameObject Boss7;

    private int actionStatus;
    private int cancelAnimation;

    void Start()
    {
        animators = GetComponentsInChildren<Animator>();

    }//Start

    void Update()
    {
        // Read again every frame, so the Animators follow the boss's current state rather than a
        // cached one.
        actionStatus = Boss7.GetComponent<Boss7>().animationBodyStatus;
        cancelAnimation = Boss7.GetComponent<Boss7>().mainActionStatus;

        // Every damage branch in OnTriggerEnter2D needs the "Enemy" tag, so a boss that is off or
        // dead takes no hits.
        if (Boss7.GetComponent<Boss7>().isON && !Boss7.GetComponent<Boss7>().isDeath)
        {
            this.tag = "Enemy";
        }
        else 
        {
            this.tag = "EnemyAttack";
        }
        Animate();
    }//Update

    void Animate()
    {
        for (int a = 0; a < animators.Length; a++ )
        {
            // Both integer parameters go to every Animator, so each child controller sees the same
            // pair of values.
            animators[a].SetInteger("ActionStatus", actionStatus);          
            animators[a].SetInteger("CancelAnimation", cancelAnimation);          
        }             
    }//Animate

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // The count check keeps FindObjectOfType from returning null when no BulletState exists.
        if (this.tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            // Worked example: with BulletAtk 2, HP 100 and roarHP 30, one hit leaves HP 98 and
            // roarHP 28.
            Boss7.GetComponent<Boss7>().HP -= FindObjectOfType<BulletState>().BulletAtk;
            Boss7.GetComponent<Boss7>().roarHP -= FindObjectOfType<BulletState>().BulletAtk;
            // The player's score rises by one per hit, whatever the damage, and only while a
            // Player exists with life above zero.
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }//Single bullet hit
        else if (this.tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            Boss7.GetComponent<Boss7>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            Boss7.GetComponent<Boss7>().roarHP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }//SP bullet hit 
        else if (this.tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            Boss7.GetComponent<Boss7>().HP -= FindObjectOfType<BoomState>().boomATK;
            Boss7.GetComponent<Boss7>().roarHP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }//Boom hit

        else if (this.tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            // The 2P branches mirror the 1P ones but read the 2P projectile state types and credit
            // Player2P's score.
            Boss7.GetComponent<Boss7>().HP -= FindObjectOfType<BulletState2P>().BulletAtk;
            Boss7.GetComponent<Boss7>().roarHP -= FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }//Single bullet hit
        else if (this.tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            Boss7.GetComponent<Boss7>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            Boss7.GetComponent<Boss7>().roarHP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }//SP bullet hit 
        else if (this.tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            Boss7.GetComponent<Boss7>().HP -= FindObjectOfType<BoomState2P>().boomATK;
            Boss7.GetComponent<Boss7>().roarHP -= FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }//Boom hit
    }//OnTriggerEnter2D 
}//class
