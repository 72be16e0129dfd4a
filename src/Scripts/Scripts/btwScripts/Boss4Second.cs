/*
 * Drives a second boss part that patrols between PointL and PointR and spawns BossBullet at
 * intervals while it moves. Start picks HP and countAttackTime from the difficulty selector.
 * Update removes this part when the main Boss4's HP reaches zero, then handles its own death and a
 * one-time half-HP phase change. Reaching a point swaps isLeft and isRight and starts a
 * three-second pause (delayStatus), during which the action timer is held at zero. Shots are timed
 * by countAttackDelay, which advances only after countActionDelay has passed countActionTime.
 */
using UnityEngine;

public class Boss4Second : MonoBehaviour
{
	//**宣告
	private Rigidbody2D mybody;
	private CircleCollider2D myCircle2D;
	private Animator[] animators;
	public GameObject BossDeath;
	public GameObject BossBullet;
	public Transform PointL;
	public Transform PointR;
	public CircleCollider2D pointSensor;

	private bool scanDoneL;
	private bool scanDoneR;

	//**角色控制
	public float moveSpeed;
	public float HP;
	private float originHP;

	//**攻擊模式提升速度
	public bool crazyMode;
	private int HPstatus;

	//**開關
	public bool isON;
	public bool isLeft;
	public bool isRight;

	//**計時器
	private bool delayStatus;
	private float countDelayStatus;
	private float countActionDelay;
	private float countAttackDelay;
	public float countActionTime;
	public float countAttackTime;
	// Use this for initialization
	void Start() 
	{
		//**設定數值
		mybody = GetComponent<Rigidbody2D>();
		myCircle2D = GetComponent<CircleCollider2D>();
		animators = GetComponentsInChildren<Animator>(); //找尋子物件動畫控制器

		// With no selector, the Inspector values of HP and countAttackTime are kept. Difficulty 3
		// is tested by a separate if after the 0 to 2 chain.
		if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
		{
			if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
			{
				if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
				{
					HP = 300;
					countAttackTime = 0.8f;
				}
				else
				{
					HP = 350;
					countAttackTime = 0.7f;
				}
			}
			else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
			{
				if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
				{
					HP = 200;
					countAttackTime = 0.85f;
				}
				else
				{
					HP = 240;
					countAttackTime = 0.79f;
				}
			}
			else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
			{
				if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
				{
					HP = 80;
					countAttackTime = 1;
				}
				else
				{
					HP = 115;
					countAttackTime = 0.86f;
				}

			}
			if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
			{
				HP = 500;
				countAttackTime = 0.58f;
			}
		}
		delayStatus = false;
		// Taken after the table, so the half-HP threshold follows the chosen value; for example,
		// 200 triggers below 100.
		originHP = HP;
		HPstatus = 1;
		countDelayStatus = 0;
	}
	
	// Update is called once per frame
	void Update() 
	{
		// Checked before its own HP, so this part goes away together with the main boss, with an
		// effect but no score.
		if (FindObjectOfType<Boss4>().HP <= 0)
		{
			if (BossDeath != null)
			{
				Instantiate(BossDeath, transform.position, transform.rotation);
			}
			Destroy(gameObject);
		}

		//**血量低於1/2時衝刺回復
		if (HP <= 0)
		{
			//**死亡生成爆炸
			if (BossDeath != null)
			{
				Instantiate(BossDeath, transform.position, transform.rotation);
			}

			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
			{
				// Each player still alive gets 50000 points when this part itself is destroyed.
				FindObjectOfType<Player>().score += 50000;
			}

			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
			{
				FindObjectOfType<Player2P>().score += 50000;
			}

			Destroy(gameObject);
		}
		else if (HP < originHP / 2 && HPstatus == 1)
		{
			// This happens once: HPstatus drops to 0, 50 HP is restored, crazyMode is set and the
			// wait before moving shrinks by 1 s. For example, with originHP 200, an HP of 95
			// becomes 145.
			HPstatus -= 1;
			HP += 50;
			crazyMode = true;
			countActionTime -= 1;
		}

		if (delayStatus == true)
		{
			countDelayStatus += Time.deltaTime;

			//**重置時間
			countActionDelay = 0;
			// Outside crazy mode, the shot timer restarts after every pause. In crazy mode it is
			// not reset, and since it only advances while moving, its partial count carries into
			// the next leg.
			if (crazyMode == false)
			{
				//**初次衝刺攻擊計時器歸零
				countAttackDelay = 0;
			}
			
			if (countDelayStatus > 3)
			{
				delayStatus = false;
				countDelayStatus = 0;
			}
		}


		//**等待出場動作完畢
		if (isON == true && delayStatus == false)
		{
			//**增加時間來停止物理起作用
			countActionDelay += Time.deltaTime;

			//**Boss出場將開始位置設定
			scanDoneL = pointSensor.OverlapPoint(PointL.transform.position);
			scanDoneR = pointSensor.OverlapPoint(PointR.transform.position);

			//**執行行動時間到了
			if (countActionDelay > countActionTime)
			{
				countAttackDelay += Time.deltaTime;

				if (isLeft == true && delayStatus == false)
				{
					mybody.velocity = new Vector2(-moveSpeed, mybody.velocity.y); ; //向左移動
					if (scanDoneL == true)
					{
						mybody.velocity = new Vector2(0, mybody.velocity.y); //剛碰撞到Point歸零移動速度
						isRight = true;
						isLeft = false;
						delayStatus = true;
					}
				}
				// The delayStatus test stops this branch from running in the same frame in which
				// the left branch just reversed direction and started a pause.
				if (isRight == true && delayStatus == false)
				{
					mybody.velocity = new Vector2(moveSpeed, mybody.velocity.y); ; //向右移動
					if (scanDoneR == true)
					{
						mybody.velocity = new Vector2(0, mybody.velocity.y); //剛碰撞到Point歸零移動速度
						isRight = false;
						isLeft = true;
						delayStatus = true;
					}
				}

				//**如果正在攻擊中
				if (countAttackDelay > countAttackTime)
				{
					//**左右衝刺同時發射炸彈
					Instantiate(BossBullet, transform.position, transform.rotation); //創造子彈
					countAttackDelay = 0; //重置攻擊時間
				}
			}
		}

		Animate();
	}

	//**對應動畫控制器
	private void Animate()
	{
		//**多數子物件動畫設定
		for (int i = 0; i < animators.Length; i++)
		{
			// Only HPstatus is sent to the child animators.
			animators[i].SetInteger("HPstatus", HPstatus);
		}
	}

	private void OnTriggerEnter2D(Collider2D ifTouch)
	{
		// The tags are handled as in Boss4AttackZone, but damage goes to this part's own HP, each
		// hit scores 3, and the amount is read from the first matching state component found.
		if (ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
		{
			HP -= FindObjectOfType<BulletState>().BulletAtk; //調撞數值
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
				FindObjectOfType<Player>().score += 3;
		}
		if (ifTouch.tag == "SP_Bullet")
		{
			HP -= FindObjectOfType<SP_BulletState>().BulletAtk; //調撞數值
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
				FindObjectOfType<Player>().score += 3;
		}
		if (ifTouch.tag == "BOOM")
		{
			HP -= FindObjectOfType<BoomState>().boomATK; //調撞數值
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
				FindObjectOfType<Player>().score += 3;
		}

		if (ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
		{
			HP -= FindObjectOfType<BulletState2P>().BulletAtk; //調撞數值
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
				FindObjectOfType<Player2P>().score += 3;
		}
		if (ifTouch.tag == "SP_Bullet2P")
		{
			HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk; //調撞數值
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
				FindObjectOfType<Player2P>().score += 3;
		}
		if (ifTouch.tag == "BOOM2P")
		{
			HP -= FindObjectOfType<BoomState2P>().boomATK; //調撞數值
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
				FindObjectOfType<Player2P>().score += 3;
		}
	}

}
