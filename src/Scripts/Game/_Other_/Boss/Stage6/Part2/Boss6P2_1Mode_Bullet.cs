/*
 * Drives one bullet fired by the boss. Start randomizes its speed and jump height and kicks the
 * body up and to the left with impulses; after one second GoDownNow stops it, and Update then
 * pulls it down with growing speed. Player hits lower its HP through OnTriggerEnter2D. Once its
 * own HP or the boss's HP is at or below zero, Update destroys it with an effect and gives each
 * living player 1 point.
 */
using UnityEngine;

public class Boss6P2_1Mode_Bullet : MonoBehaviour {
	//2D剛體
	Rigidbody2D mybody;
	//子彈死亡特效
	public GameObject bulletDeath;
	//boss6P2_1Mode
	public GameObject boss6P2_1Mode;

	//移動速度
	public float moveSpeed;
	//跳躍高度
	public float jumpHeight;
	//重力
	public float gravity;
	//垂直方向速度及跳躍速度
	private float vsp;
	//生命
	public int HP;
	//是否會掉落
	public bool nowDown;

	// Use this for initialization
	void Start () {
		mybody = GetComponent<Rigidbody2D> ();
		// Relies on a Boss6P2_1Mode existing at spawn; the reference is kept so Update can read
		// the boss's HP.
		boss6P2_1Mode = FindObjectOfType<Boss6P2_1Mode> ().gameObject;
		if (FindObjectsOfType (typeof(DontDestroyPlayerSelected)).Length >= 1) {//如果場景上有DontDestroyPlayerSelected
			// On every difficulty except 2 the bullet has one less HP; for example, a prefab HP of
			// 2 becomes 1.
			if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus != 2) {//如果不是瘋狂
				HP -= 1;//生命-1
			}
		}
		// Randomizes before the impulses so they use the adjusted values.
		RamdomMoveAndJumpValue ();
		// Relative force follows the bullet's rotation, which it takes from the shoot point.
		mybody.AddRelativeForce(Vector2.up * jumpHeight, ForceMode2D.Impulse);//給予剛體往上的力量,使用衝擊力模式
		mybody.AddRelativeForce(Vector2.left * moveSpeed, ForceMode2D.Impulse);//給予剛體往左的力量,使用衝擊力模式
		Invoke ("GoDownNow", 1);//1秒後開始掉落
	}
	
	// Update is called once per frame
	void Update () {
		// Checking the boss's HP as well clears the bullets when the boss falls.
		if (HP <= 0 || boss6P2_1Mode.GetComponent<Boss6P2_1Mode> ().HP <= 0) {//如果生命為0
			if(bulletDeath != null){//如果死亡特效物件不為空
				Instantiate(bulletDeath, transform.position, transform.rotation);//產生死亡特效
			}
			// Each living player gets 1 point per destroyed bullet.
			if ( FindObjectsOfType (typeof(Player)).Length >= 1) {//如果場景上有第一個玩家
				if(FindObjectOfType<Player>().life > 0){//如果生命大於0
					FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 1;//加分
				}
			}
			if ( FindObjectsOfType (typeof(Player2P)).Length >= 1) {//如果場景上有第二個玩家
				if(FindObjectOfType<Player2P>().life > 0){//如果生命大於0
					FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 1;//加分
				}
			}
			Destroy(gameObject);//刪除自身
		}
		// vsp stays 0 until GoDownNow. After that it shrinks every frame and is also added to the
		// velocity every frame, so the fall speeds up faster and faster. With gravity 10 and
		// deltaTime 0.02, vsp goes -0.2, -0.4, -0.6 and the y velocity goes 0, -0.2, -0.6, -1.2.
		if (nowDown == true) {//真正往下
			vsp -= gravity * Time.deltaTime;//垂直方向速度-=重力*Time.deltaTime;
		}else{//先往上
			vsp = 0f;//垂直方向速度歸0
		}
		// The x velocity is kept; after GoDownNow it is 0, so the bullet falls straight down.
		mybody.velocity = new Vector2(mybody.velocity.x,mybody.velocity.y + vsp);//剛體速度=剛體速度x*跳躍速度
	}

	void RamdomMoveAndJumpValue (){
		// Each integer Range roll gives 0 to 19, and the two rolls are independent.
		RamdomMoveSpeed (Random.Range (0, 20));
		RamdomJumpHeight (Random.Range (0, 20));
	}

	/// <summary>
	/// Example with a moveSpeed of 6: case 0 leaves 6, case 3 gives 12, case 7 gives 6 + 3 + 3 =
	/// 12, case 13 gives 6 + 2 + 5 = 13, and case 17 gives 6 + 1.5 + 3 = 10.5.
	/// </summary>
	void RamdomMoveSpeed(int randomNumber){
		switch (randomNumber) {
		case 0:
			moveSpeed = moveSpeed;
			break;
		case 1:
			moveSpeed += 2f;
			break;
		case 2:
			moveSpeed += 4f;
			break;
		case 3:
			moveSpeed += 6f;
			break;
		case 4:
			moveSpeed += 8f;
			break;
		case 5:
			moveSpeed += moveSpeed / 2;
			break;
		case 6:
			moveSpeed += moveSpeed / 2 + 1f;
			break;
		case 7:
			moveSpeed += moveSpeed / 2 + 3f;
			break;
		case 8:
			moveSpeed += moveSpeed / 2 + 5f;
			break;
		case 9:
			moveSpeed += moveSpeed / 2 + 7f;
			break;
		case 10:
			moveSpeed += moveSpeed / 2 + 9f;
			break;
		case 11:
			moveSpeed += moveSpeed / 3 + 1f;
			break;
		case 12:
			moveSpeed += moveSpeed / 3 + 3f;
			break;
		case 13:
			moveSpeed += moveSpeed / 3 + 5f;
			break;
		case 14:
			moveSpeed += moveSpeed / 3 + 7f;
			break;
		case 15:
			moveSpeed += moveSpeed / 3 + 9f;
			break;
		case 16:
			moveSpeed += moveSpeed / 4 + 1f;
			break;
		case 17:
			moveSpeed += moveSpeed / 4 + 3f;
			break;
		case 18:
			moveSpeed += moveSpeed / 4 + 5f;
			break;
		case 19:
			moveSpeed += moveSpeed / 4 + 7f;
			break;
		case 20:
			moveSpeed += moveSpeed / 4 + 9f;
			break;
		}
	}

	/// <summary>
	/// Uses the same table as moveSpeed; for example, a jumpHeight of 4 with case 9 gives 4 + 2 + 7
	/// = 13.
	/// </summary>
	void RamdomJumpHeight(int randomNumber){
		switch (randomNumber) {
		case 0:
			jumpHeight = jumpHeight;
			break;
		case 1:
			jumpHeight += 2f;
			break;
		case 2:
			jumpHeight += 4f;
			break;
		case 3:
			jumpHeight += 6f;
			break;
		case 4:
			jumpHeight += 8f;
			break;
		case 5:
			jumpHeight += jumpHeight / 2;
			break;
		case 6:
			jumpHeight += jumpHeight / 2 + 1f;
			break;
		case 7:
			jumpHeight += jumpHeight / 2 + 3f;
			break;
		case 8:
			jumpHeight += jumpHeight / 2 + 5f;
			break;
		case 9:
			jumpHeight += jumpHeight / 2 + 7f;
			break;
		case 10:
			jumpHeight += jumpHeight / 2 + 9f;
			break;
		case 11:
			jumpHeight += jumpHeight / 3 + 1f;
			break;
		case 12:
			jumpHeight += jumpHeight / 3 + 3f;
			break;
		case 13:
			jumpHeight += jumpHeight / 3 + 5f;
			break;
		case 14:
			jumpHeight += jumpHeight / 3 + 7f;
			break;
		case 15:
			jumpHeight += jumpHeight / 3 + 9f;
			break;
		case 16:
			jumpHeight += jumpHeight / 4 + 1f;
			break;
		case 17:
			jumpHeight += jumpHeight / 4 + 3f;
			break;
		case 18:
			jumpHeight += jumpHeight / 4 + 5f;
			break;
		case 19:
			jumpHeight += jumpHeight / 4 + 7f;
			break;
		case 20:
			jumpHeight += jumpHeight / 4 + 9f;
			break;
		}
	}

	//開始往下
	void GoDownNow(){
		// Zeroing the velocity cancels both start impulses, so the fall starts from rest.
		mybody.velocity = new Vector2 (0, 0);//剛體速度為0
		nowDown = true;//開始往下
	}

	/// <summary>
	/// Hits only count while this bullet is tagged "Enemy". Damage is read from whichever state
	/// object is found for the tag, and the matching player gets 1 point if alive.
	/// </summary>
	void OnTriggerEnter2D(Collider2D ifTouch){//碰到物體時
		if(tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType (typeof(BulletState)).Length > 0){//如果有自然彈
			HP -= FindObjectOfType<BulletState>().BulletAtk;//生命扣除道具數值
			if(FindObjectsOfType (typeof(Player)).Length > 0 &&
			   FindObjectOfType<Player>().life > 0){//如果場景上有第一個玩家且玩家生命值>0
				FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 1;//加分
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet"){//如果有自然彈
			HP -= FindObjectOfType<SP_BulletState>().BulletAtk;//生命扣除道具數值
			if(FindObjectsOfType (typeof(Player)).Length > 0 &&
			   FindObjectOfType<Player>().life > 0){//如果場景上有第一個玩家且玩家生命值>0
				FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 1;//加分
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "BOOM"){//如果有自然彈
			HP -= FindObjectOfType<BoomState>().boomATK;//生命扣除道具數值
			if(FindObjectsOfType (typeof(Player)).Length > 0 &&
			   FindObjectOfType<Player>().life > 0){//如果場景上有第一個玩家且玩家生命值>0
				FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 1;//加分
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType (typeof(BulletState2P)).Length > 0){//如果有自然彈
			HP -= FindObjectOfType<BulletState2P>().BulletAtk;//生命扣除道具數值
			if(FindObjectsOfType (typeof(Player2P)).Length > 0 &&
			   FindObjectOfType<Player2P>().life > 0){//如果場景上有第二個玩家且玩家生命值>0
				FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 1;//加分
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet2P"){//如果有自然彈
			HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;//生命扣除道具數值
			if(FindObjectsOfType (typeof(Player2P)).Length > 0 &&
			   FindObjectOfType<Player2P>().life > 0){//如果場景上有第二個玩家且玩家生命值>0
				FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 1;//加分
			}
		}
		if(tag == "Enemy" && ifTouch.tag == "BOOM2P"){//如果有自然彈
			HP -= FindObjectOfType<BoomState2P>().boomATK;//生命扣除道具數值
			if(FindObjectsOfType (typeof(Player2P)).Length > 0 &&
			   FindObjectOfType<Player2P>().life > 0){//如果場景上有第二個玩家且玩家生命值>0
				FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 1;//加分
			}
		}
	}
}
