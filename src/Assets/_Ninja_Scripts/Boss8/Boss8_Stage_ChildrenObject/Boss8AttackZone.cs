/*
 * Lets the boss's hit zone take damage from player shots and keep score. Each frame while the
 * Boss8 on the referenced object is on, Update picks this object's tag from the boss's
 * lightningStep and curseStep, and OnTriggerEnter2D deals damage only while that tag is "Enemy".
 * Each of the six shot kinds, three per player, subtracts an attack value from Boss8.HP. It also
 * subtracts it from curseShieldHP while actionStatus is 7 and curseStep is 1, and gives the
 * matching living player 3 points. The attack value comes from the first component of that shot
 * type found in the scene, not from the collider that touched the zone.
 */
using UnityEngine;

public class Boss8AttackZone : MonoBehaviour {

    private CapsuleCollider2D myCapsule;

    // Declare = Boss8的GameObject.
    public GameObject boss8;

    void Start () {
        //定義此物件身上的組件 Capsule Collider 2D.
        myCapsule = GetComponent<CapsuleCollider2D>();
    }
	
	void Update () {
		// Nothing changes while the boss is off, so the zone keeps whatever tag it had last.
		if (boss8.GetComponent<Boss8>().isON == true)
        {
            //判斷將要執行的技能或招式是哪種，藉由此種判斷切換"Tag"。
            if (boss8.GetComponent<Boss8>().lightningStep != 0 || (boss8.GetComponent<Boss8>().curseStep > 1 && boss8.GetComponent<Boss8>().curseStep != 5))
            {
                // Reached when lightningStep is nonzero, or when curseStep is above 1 but not 5;
                // for example, lightningStep 0 with curseStep 3 lands here. While the zone has
                // this tag, every hit block below is skipped.
                this.tag = "EnemyAttack";
            }
            else
            {
                // Covers lightningStep 0 with curseStep at most 1 or exactly 5, the only states in
                // which shots hurt the boss.
                this.tag = "Enemy";
            }
        }
    }



    //************************

    //碰撞事件——此物件的Trigger被碰觸時，感知到碰撞的物件是什麼.
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        //假如碰撞感知到的是玩家的子彈.
        if (this.tag == "Enemy" && (ifTouch.tag == "Bullet" && FindObjectsOfType(typeof(BulletState)).Length >= 1))
        {
            //傷害邏輯.
            boss8.GetComponent<Boss8>().HP -= FindObjectOfType<BulletState>().BulletAtk;

            //假如判定到Boss8的招式是(技7)，而且也感知到(狀態2)時，護盾HP與子彈攻擊力相關.
            if (boss8.GetComponent<Boss8>().actionStatus == 7 && boss8.GetComponent<Boss8>().curseStep == 1)
            {
                // Body and shield lose the same amount, so a BulletAtk of 2 takes 2 from HP and 2
                // from curseShieldHP.
                boss8.GetComponent<Boss8>().curseShieldHP -= FindObjectOfType<BulletState>().BulletAtk;
            }

            //計分邏輯.
            if (FindObjectsOfType(typeof(Player)).Length >= 1 && (FindObjectOfType<Player>().life > 0))
            {
                // The Length test runs first, so FindObjectOfType<Player> is read only when a
                // Player exists. A player with life 0 or less earns nothing, and the award is a
                // flat 3 whatever the damage.
                FindObjectOfType<Player>().score += 3;
            }
        }



        //假如碰撞感知到的是玩家的強化子彈.
        if (this.tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            //傷害邏輯.
            boss8.GetComponent<Boss8>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk;

            //假如判定到Boss8的招式是(技7)，而且也感知到(狀態2)時，護盾HP與強化子彈攻擊力相關.
            if (boss8.GetComponent<Boss8>().actionStatus == 7 && boss8.GetComponent<Boss8>().curseStep == 1)
            {
                boss8.GetComponent<Boss8>().curseShieldHP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            }

            //計分邏輯.
            if (FindObjectsOfType(typeof(Player)).Length >= 1 && (FindObjectOfType<Player>().life > 0))
            {
                FindObjectOfType<Player>().score += 3;
            }
        }



        //假如碰撞感知到的是玩家的BOOM子彈.
        if (this.tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            //傷害邏輯.
            boss8.GetComponent<Boss8>().HP -= FindObjectOfType<BoomState>().boomATK;

            //假如判定到Boss8的招式是(技7)，而且也感知到(狀態2)時，護盾HP與BOOM子彈攻擊力相關.
            if (boss8.GetComponent<Boss8>().actionStatus == 7 && boss8.GetComponent<Boss8>().curseStep == 1)
            {
                // BOOM hits read boomATK from BoomState instead of BulletAtk. The shield and score
                // rules match the other shot kinds.
                boss8.GetComponent<Boss8>().curseShieldHP -= FindObjectOfType<BoomState>().boomATK;
            }

            //計分邏輯.
            if (FindObjectsOfType(typeof(Player)).Length >= 1 && (FindObjectOfType<Player>().life > 0))
            {
                FindObjectOfType<Player>().score += 3;
            }
        }



        /*----------2P----------*/
        //假如碰撞感知到的是玩家2子彈.
        if (this.tag == "Enemy" && (ifTouch.tag == "Bullet2P" && FindObjectsOfType(typeof(BulletState2P)).Length >= 1))
        {
            //傷害邏輯.
            boss8.GetComponent<Boss8>().HP -= FindObjectOfType<BulletState2P>().BulletAtk;

            //假如判定到Boss8的招式是(技7)，而且也感知到(狀態2)時，護盾HP與子彈攻擊力相關.
            if (boss8.GetComponent<Boss8>().actionStatus == 7 && boss8.GetComponent<Boss8>().curseStep == 1)
            {
                boss8.GetComponent<Boss8>().curseShieldHP -= FindObjectOfType<BulletState2P>().BulletAtk;
            }

            //計分邏輯.
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1 && (FindObjectOfType<Player2P>().life > 0))
            {
                // Second-player shots credit Player2P instead of Player, under the same 3-point
                // rule.
                FindObjectOfType<Player2P>().score += 3;
            }
        }



        //假如碰撞感知到的是玩家2的強化子彈.
        if (this.tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            //傷害邏輯.
            boss8.GetComponent<Boss8>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;

            //假如判定到Boss8的招式是(技7)，而且也感知到(狀態2)時，護盾HP與強化子彈攻擊力相關.
            if (boss8.GetComponent<Boss8>().actionStatus == 7 && boss8.GetComponent<Boss8>().curseStep == 1)
            {
                boss8.GetComponent<Boss8>().curseShieldHP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            }

            //計分邏輯.
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1 && (FindObjectOfType<Player2P>().life > 0))
            {
                FindObjectOfType<Player2P>().score += 3;
            }
        }



        //假如碰撞感知到的是玩家2的BOOM子彈.
        if (this.tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            //傷害邏輯.
            boss8.GetComponent<Boss8>().HP -= FindObjectOfType<BoomState2P>().boomATK;

            //假如判定到Boss8的招式是(技7)，而且也感知到(狀態2)時，護盾HP與BOOM子彈攻擊力相關.
            if (boss8.GetComponent<Boss8>().actionStatus == 7 && boss8.GetComponent<Boss8>().curseStep == 1)
            {
                boss8.GetComponent<Boss8>().curseShieldHP -= FindObjectOfType<BoomState2P>().boomATK;
            }

            //計分邏輯.
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1 && (FindObjectOfType<Player2P>().life > 0))
            {
                // The six blocks are separate ifs, but each compares the collider's one tag
                // against a different string, so at most one applies per contact.
                FindObjectOfType<Player2P>().score += 3;
            }
        }
    }
}
