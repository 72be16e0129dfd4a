/*
 * Drives a ground boss that, once isON is set, picks a random action each time countActionTime
 * elapses (idle, attack, jump or run) and adds its own fall speed on top of the Rigidbody2D. Start
 * sets HP and moveSpeed from the difficulty selector. Update first checks for death and two HP
 * thresholds, then advances the timers. It calls TouchingWall and GetGravity to refresh the
 * contact flags, and then lets the running, jumped and attacking flags choose movement and shots.
 * Each action branch clears the other two flags, and Animate copies the flags to every child
 * Animator at the end of each frame.
 */
using UnityEngine;

public class Boss4 : MonoBehaviour
{
	//**宣告
	private Rigidbody2D myBody;
	private CapsuleCollider2D myCapsule2D;
	public GameObject BossDeath;
	public GameObject Finish_Music;
	public GameObject Bullet;
	public Transform shootPoint;
	public Transform groundSensor;
	public BoxCollider2D groundLRSensor;
	public BoxCollider2D wallSensor;

	/// <summary>
	/// Filled once in Start from all child objects; Animate writes to every entry each frame.
	/// </summary>
	private Animator[] animators;
	/// <summary>
	/// Set by the code as 0 idle, 1 run, 2 jump and 3 attack, and sent to the animators as
	/// ActionStatus.
	/// </summary>
	public int actionStatus;

	public float HP;
	private float originHP;
	/// <summary>
	/// Starts at 2, drops to 1 below 60% of originHP and to 0 below 30%; it only ever decreases.
	/// </summary>
	private int HP_Status;

	//**消除子彈
	private GameObject[] E_BulletKillerList;

	//**角色控制
	public float moveSpeed;
	public float jumpHeight;

	//**物理
	public float gravity;
	/// <summary>
	/// Accumulated fall speed, made more negative by GetGravity each airborne frame, added to
	/// velocity.y while in the air and reset to 0 on landing.
	/// </summary>
	private float vsp;

	public LayerMask wall; //牆圖層
	public LayerMask ground; //地板圖層
	private bool touchingWallL;
	private bool touchingWallR;
	private bool onGround; //是否在地板上
	private bool onGroundL; //是否在左角落
	private bool onGroundR; //是否在右角落

	public bool crazyMode;
	public bool isON;
	public bool running;
	public bool jumped;
	public bool attacking;

	//**控制時間
	private float countActionDelay;
	private float countJumpDelay;
	private float countRunDelay;
	private float countAttackDelay;
	private float countAfterDelay;
	private float countAfterJumpDelay;
	public float countActionTime;
	public float countJumpTime;
	public float countRunTime;
	public float countAttackTime;

	// Use this for initialization
	void Start()
	{
		//**設定數值
		myBody = GetComponent<Rigidbody2D>(); //定義位子在Rigidbody2D
		myCapsule2D = GetComponent<CapsuleCollider2D>();
		animators = GetComponentsInChildren<Animator>(); //找尋子物件動畫控制器

		// With no DontDestroyPlayerSelected in the scene, the Inspector values of HP and moveSpeed
		// are kept. Difficulties 0 to 2 split further on selected == 0, while 3 has a single
		// setting.
		if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
		{
			if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
			{
				if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
				{
					HP = 1050;
					moveSpeed = 4.8f;
				}
				else
				{
					HP = 1200;
					moveSpeed = 5.5f;
				}
			}
			else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
			{
				if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
				{
					HP = 750;
					moveSpeed = 4.3f;
				}
				else
				{
					HP = 840;
					moveSpeed = 4.9f;
				}
			}
			else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
			{
				if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
				{
					HP = 600;
					moveSpeed = 3.9f;
				}
				else
				{
					HP = 630;
					moveSpeed = 4.5f;
				}
			}
			else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
			{
				HP = 1400;
				moveSpeed = 6.5f;
			}
		}

		// Taken after the table so the thresholds follow the chosen HP; for example, 750 gives 450
		// for the first step and 225 for the second.
		originHP = HP;
		HP_Status = 2;
	}

	// Update is called once per frame
	void Update()
	{
		//**死亡
		if (HP <= 0)
		{
			// The death path spawns the effect, gives 20000 points to each player still alive,
			// stops both players shooting, mutes the music, clears the right wall, enemy bullets
			// and borders, spawns Finish_Music, and finally destroys the boss.
			if (BossDeath != null)
			{
				Instantiate(BossDeath, transform.position, transform.rotation);
			}

			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
			{
				FindObjectOfType<Player>().score += 20000;
			}

			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
			{
				FindObjectOfType<Player2P>().score += 20000;
			}

			//**死亡後不可再開槍射撃
			if (FindObjectsOfType<Player>().Length >= 1)
			{
				FindObjectOfType<Player>().isDeath = true;
			}
			if (FindObjectsOfType<Player2P>().Length >= 1)
			{
				FindObjectOfType<Player2P>().isDeath2P = true;
			}

			//**關閉背景音樂、Boss登場背景音
			FindObjectOfType<BG_music>().BG_Audio.volume = 0;
			FindObjectOfType<BossZone_Music>().BG_Audio.volume = 0;

			//**死亡後右方克星消除
			Destroy(FindObjectOfType<WallRight>().gameObject);
			//**死亡後敵方子彈消除
			E_BulletKillerList = GameObject.FindGameObjectsWithTag("E_Bullet");
			foreach (var list in E_BulletKillerList)
			{
				Destroy(list);
			}
			//**死亡後邊界消除
			var borderKillerList = GameObject.FindGameObjectsWithTag("Border");
			foreach (var list in borderKillerList)
			{
				Destroy(list);
			}

			//**生成終結點
			Instantiate(Finish_Music, transform.position, transform.rotation);

			Destroy(gameObject);
		}
		//**狂暴狀態第一次
		else if (HP <= originHP * 0.6 && HP_Status == 2)
		{
			// Because the thresholds form an else-if chain, only one step happens per frame. A hit
			// from above 60% to below 30% moves HP_Status from 2 to 1 this frame and from 1 to 0
			// on the next.
			HP_Status -= 1;
		}
		//**狂暴狀態第二次
		else if (HP <= originHP * 0.3 && HP_Status == 1)
		{
			HP_Status -= 1;

			//**提升速度
			crazyMode = true;
			// Doubling keeps the sign that TouchingWall gives moveSpeed, so the current direction
			// is kept.
			moveSpeed *= 2;
			jumpHeight -= 2;
			if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
			{
				if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
				{
					// The action interval shrinks only when a selector exists: by 0.6 s on
					// difficulty 2 and by 0.4 s otherwise.
					countActionTime -= 0.6f;
				}
				else
				{
					countActionTime -= 0.4f;
				}
			}
		}

		//**等待出場動作完畢
		if (isON)
		{
			//**增加時間來停止物理起作用
			countActionDelay += Time.deltaTime;
			countJumpDelay += Time.deltaTime;
			countRunDelay += Time.deltaTime;
			countAttackDelay += Time.deltaTime;

			//**偵測範圍
			TouchingWall();
			// Both must run before the decision below, which reads onGround and jumped as
			// GetGravity just set them.
			GetGravity();

			//**執行行動時間到了
			if (countActionDelay > countActionTime)
			{
				//**如果在地板上，沒有運行中也沒有跳躍
				if (onGround == true && running == false && jumped == false)
				{
					actionStatus = 0;
				}
				//**如果不在地板上被攻擊後
				if (onGround == false && vsp != 0 && jumped == true)
				{
					// While airborne, RandomAction is skipped, and setting countActionDelay to
					// half of countActionTime brings the next decision after half the usual wait.
					countActionDelay = countActionTime / 2; //重置為一半時間
					countJumpDelay = 0; //重置跳躍時間
					countAttackDelay = 0; //重置攻擊時間
				}
				else if (running == true) //跑動僅在冷卻結束後再次改變
				{
					// RandomAction is not called while running, so countActionDelay stays above
					// countActionTime and the run branch below reapplies velocity every frame
					// until TouchingWall clears running.
					countRunDelay = 0;
				}
				else
				{
					// Random.Range with int arguments excludes the upper bound, so the roll is 0
					// to 7.
					RandomAction(Random.Range(0, 8)); //行動隨機選擇 (含靜止
				}

				//**如果正在攻擊中
				if (attacking == true)
				{
					actionStatus = 3;
					Instantiate(Bullet, shootPoint.position, shootPoint.rotation); //創造子彈
					// Crazy mode spawns a second bullet at the same point, so each volley has two
					// bullets.
					if (crazyMode)
					{
						Instantiate(Bullet, shootPoint.position, shootPoint.rotation); //創造子彈
					}
					countAttackDelay = 0; //重置攻擊時間
					jumped = false;
					running = false;
				}
				//**如果正在跳躍中
				if (jumped == true)
				{
					actionStatus = 2;
					// jumped is also set by GetGravity while falling. Because countJumpDelay is
					// reset here, the upward impulse is added only once the jump cooldown has
					// elapsed, not on every tick in the air.
					if (countJumpDelay > countJumpTime) //等待跳躍CD完畢後
					{
						myBody.velocity = new Vector2(myBody.velocity.x, myBody.velocity.y + jumpHeight); //物理.
					}
					countJumpDelay = 0; //重置跳躍時間
					countRunDelay = 0; //跳太高後容易飛太遠，跑動降速設為0.
					attacking = false;
					running = false;
				}
				//**如果正在跑動
				if (running == true)
				{
					actionStatus = 1;
					// The sign of moveSpeed, negated at each wall contact, decides which way the
					// boss runs.
					myBody.velocity = new Vector2(-moveSpeed, myBody.velocity.y);
					countJumpDelay = 0; //沒跳過無影響，重置跳躍時間
					attacking = false;
					jumped = false;
				}
			}
		}

		//**射擊後動作停止
		if (attacking == true)
		{
			// Half a second after a shot, the pose returns to idle; this runs even while isON is
			// false.
			countAfterDelay += Time.deltaTime;
			if (countAfterDelay > 0.5f)
			{
				actionStatus = 0;
				attacking = false;
				countAfterDelay = 0;
			}

		}
		//**當在空中
		if (onGround == false)
		{
			countAfterJumpDelay += Time.deltaTime; //半秒內不會觸發無碰撞

			//**半秒後觸發予以減重
			if (countAfterJumpDelay > 0.5f)
			{
				// Every half second in the air, the corner sensor becomes a trigger, which lets
				// GetGravity test against GroundL and GroundR.
				countAfterJumpDelay = 0;
				groundLRSensor.isTrigger = true;
			}

			// For example, with gravity 20 and 0.02 s frames, vsp is -0.4 and then -0.8, so
			// velocity.y loses 0.4 and then 0.8 more, and the fall speeds up each frame.
			myBody.velocity = new Vector2(myBody.velocity.x, myBody.velocity.y + vsp); //落下力度
		}

		Animate();
	}


	//**隨機靜止、跳躍、衝刺、攻擊
	private void RandomAction(int randomNumber)
	{
		// Rolls 4 to 7 attack, 0 to 1 jump and 2 to 3 run, each only if its own cooldown has
		// passed; otherwise no flag changes. countActionDelay is reset either way, so a 5 with
		// countAttackDelay 0.4 and countAttackTime 1 just waits a full interval for the next roll.
		if (randomNumber > 3 && randomNumber != 8
			//**CD結束
			&& countAttackDelay > countAttackTime) 
		{
			attacking = true;
		}
		else if (randomNumber < 2
			//**CD結束
			&& countJumpDelay > countJumpTime)
		{
			jumped = true;
		}
		else if (randomNumber == 2 && countRunDelay > countRunTime
			|| randomNumber == 3 && countRunDelay > countRunTime)
		{
			running = true;
		}
		else if (randomNumber == 8)
		{
			actionStatus = 0;
			attacking = false;
			jumped = false;
			running = false;
		}
		//**重置時間
		countActionDelay = 0;
	}

	//**碰牆偵測
	void TouchingWall()
	{
		touchingWallL = Physics2D.OverlapCircle(wallSensor.transform.position, 0.01f, wall);
		touchingWallR = Physics2D.OverlapCircle(wallSensor.transform.position, 0.01f, wall);

		//**碰牆轉向
		if (touchingWallL == true || touchingWallR == true)
		{
			// Negating x mirrors the boss and its children, and y and z scale are forced to 1.
			// moveSpeed is negated too so the next run heads the other way, and velocity is zeroed
			// on the contact frame.
			transform.localScale = new Vector3(-transform.localScale.x, 1f, 1f); //圖片反轉越過碰牆
			running = false;
			moveSpeed *= -1; //回轉變換向量速度
			myBody.velocity = new Vector2(0, 0); //剛碰牆的瞬間不作用，歸零速度.
		}
	}

	//**地板偵測
	private void GetGravity()
	{
		//代表地板的透明圖(GroundSensor)是否碰到Ground圖層
		onGround = Physics2D.OverlapCircle(groundSensor.position, 0.01f, ground);

		// isTrigger on groundLRSensor works as a switch. The GroundL and GroundR corner checks run
		// only while it is set; Update sets it after half a second airborne, and a landing clears
		// it.
		if (groundLRSensor.isTrigger == true)
		{
			onGroundL = groundLRSensor.OverlapPoint(FindObjectOfType<GroundL>().transform.position);
			onGroundR = groundLRSensor.OverlapPoint(FindObjectOfType<GroundR>().transform.position);
		}
		else
		{
			onGroundL = false;
			onGroundR = false;
		}
		
		//**碰到右上左角落地，回復跳躍 (因為有左右兩個碰撞角落
		if (onGround == true || (jumped == true && onGroundL == true) || (jumped == true && onGroundR == true))
		{
			// A landing on the floor, or on a corner while jumped, clears the switch, the fall
			// speed, the vertical velocity and the jump flag.
			groundLRSensor.isTrigger = false;
			vsp = 0;
			myBody.velocity = new Vector2(myBody.velocity.x, 0); //跳太高下降太快，歸零
			jumped = false;
		}
		//*沒有碰到，亦或空中
		else
		{
			
			// Any frame without contact counts as jumped, so falling off an edge is treated like a
			// jump by the decision logic.
			vsp -= gravity * Time.deltaTime; //物理重力下降
			jumped = true;
		}
	}

	//**對應動畫控制器
	private void Animate()
	{
		//**多數子物件動畫設定
		for (int i = 0; i < animators.Length; i++)
		{
			animators[i].SetBool("isON", isON);
			animators[i].SetBool("Running", running);
			animators[i].SetBool("Jumped", jumped);
			animators[i].SetBool("Attacking", attacking);
			animators[i].SetBool("onGround", onGround);
			animators[i].SetInteger("HPstatus", HP_Status);
			animators[i].SetInteger("ActionStatus", actionStatus);
		}
	}

	/// <summary>
	/// Since &amp;&amp; binds tighter than ||, a OneWay contact counts as landing even before isON
	/// is set, while a Solid contact needs isON.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D ifTouch)
	{
		//**碰到任何固定物時停止跳躍撞牆
		if (isON == true && ifTouch.tag == "Solid" || ifTouch.tag == "OneWay")
		{
			jumped = false;
			onGround = true;
			vsp = 0;
		}
	}
}
