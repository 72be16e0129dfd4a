/*
 * Turns player hits on the boss's attack zone into damage on the Boss6P2_1Mode held in
 * boss6P2_1Mode, and gives 5 points to the shooting player if that player is alive. Hits only
 * count while this object's tag is "Enemy", which Boss6P2_1Mode sets during an eye burst and
 * clears in CloseEyesNow.
 */
using UnityEngine;

public class Boss6P2_1Mode_AttackZone : MonoBehaviour {
	//攻擊區本身
	public GameObject boss6P2_1Mode;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The damage comes from whichever state object FindObjectOfType returns for that tag, not from
	/// the touching collider itself. Only the Bullet and Bullet2P branches first check that such an
	/// object exists. A collider has a single tag, so at most one branch applies per contact.
	/// </summary>
	void OnTriggerEnter2D(Collider2D ifTouch){//碰到物體時
		if(tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType (typeof(BulletState)).Length > 0){//如果有自然彈
			boss6P2_1Mode.GetComponent<Boss6P2_1Mode>().HP -= FindObjectOfType<BulletState>().BulletAtk;//boss6P2_1Mode的生命扣除道具數值
			if(FindObjectsOfType (typeof(Player)).Length > 0 &&
			   FindObjectOfType<Player>().life > 0){//如果場景上有第一個玩家且玩家生命值>0
				FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 5;//加分
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet"){//如果有自然彈
			boss6P2_1Mode.GetComponent<Boss6P2_1Mode>().HP -= FindObjectOfType<SP_BulletState>().BulletAtk;//boss6P2_1Mode的生命扣除道具數值
			if(FindObjectsOfType (typeof(Player)).Length > 0 &&
			   FindObjectOfType<Player>().life > 0){//如果場景上有第一個玩家且玩家生命值>0
				FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 5;//加分
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "BOOM"){//如果有自然彈
			boss6P2_1Mode.GetComponent<Boss6P2_1Mode>().HP -= FindObjectOfType<BoomState>().boomATK;//boss6P2_1Mode的生命扣除道具數值
			if(FindObjectsOfType (typeof(Player)).Length > 0 &&
			   FindObjectOfType<Player>().life > 0){//如果場景上有第一個玩家且玩家生命值>0
				FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 5;//加分
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType (typeof(BulletState2P)).Length > 0){//如果有自然彈
			boss6P2_1Mode.GetComponent<Boss6P2_1Mode>().HP -= FindObjectOfType<BulletState2P>().BulletAtk;//boss6P2_1Mode的生命扣除道具數值
			if(FindObjectsOfType (typeof(Player2P)).Length > 0 &&
			   FindObjectOfType<Player2P>().life > 0){//如果場景上有第二個玩家且玩家生命值>0
				FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 5;//加分
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet2P"){//如果有自然彈
			boss6P2_1Mode.GetComponent<Boss6P2_1Mode>().HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;//boss6P2_1Mode的生命扣除道具數值
			if(FindObjectsOfType (typeof(Player2P)).Length > 0 &&
			   FindObjectOfType<Player2P>().life > 0){//如果場景上有第二個玩家且玩家生命值>0
				FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 5;//加分
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "BOOM2P"){//如果有自然彈
			boss6P2_1Mode.GetComponent<Boss6P2_1Mode>().HP -= FindObjectOfType<BoomState2P>().boomATK;//boss6P2_1Mode的生命扣除道具數值
			if(FindObjectsOfType (typeof(Player2P)).Length > 0 &&
			   FindObjectOfType<Player2P>().life > 0){//如果場景上有第二個玩家且玩家生命值>0
				FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 5;//加分
			}
		}
	}
}
