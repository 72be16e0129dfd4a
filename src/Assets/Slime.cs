/*
 * Runs a boss slime's whole life frame by frame. Start sets HP and attack pace from the difficulty
 * and player selection when a selection object exists. Once isON is true, Update drives a state
 * machine on actionStatus: 0 waits, 2 pauses and may heal, 3 and 4 fire single shots, and 5 fires
 * a crazy burst. Below half HP, crazyMode adds the burst to the random picks. At zero HP a timed
 * death sequence spawns effects, eggs and score, then destroys the object. Animate then copies the
 * state to every child Animator.
 */
using UnityEngine;

public class Slime : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator[] animators; //用於讀取本腳本底下的全部動畫

	public GameObject slimeB_Death, slimeB_DeathBigSound;
	public bool isDeath; //代表人物死亡(也是動畫播放時使用的布林值)
	public GameObject slimeEgg; //怪球死亡後召喚的蛋

	public bool isON; //當為假時,表示還沒觸發遊戲的怪物條件
	public int actionStatus; //用來判斷執行哪個動作
	public Transform shootOneAndTwoPoint;  //設定射子彈元件的地點
	public GameObject shootBulletL, shootBulletR;  //實體化子彈,要射左邊時需用L,右邊時則用R
	public Transform[] crazyShootPoint;  //設定爆射模式射子彈元件的地點
	public GameObject shootCrazyBulletL, shootCrazyBulletR;  //實體化子彈,要射左邊時需用L,右邊時則用R
	public float HP;
	/// <summary>
	/// HP as it stands after the difficulty table; half of it is the threshold for crazy mode and
	/// for healing in state 2, e.g. Normal with selected 0 gives 20, so both apply below 10.
	/// </summary>
	private float originHP;

	/// <summary>
	/// This class only ever sets it true, so healing back above half does not leave crazy mode.
	/// </summary>
	public bool crazyMode; //當血量少於特定量時 將進入暴怒模式 激發出更為恐怖的攻擊模式

	//物理模擬(因移動要素而存在,重設前此些東西為必)

	public bool jumped;
	public float gravity;
	private float vsp; //垂直加速度(vertical speed)
	public Transform groundSensor;
	public LayerMask ground;
	private bool onGround;

	//計時器(為控制牽涉時間點的必要設置)

	private float countAttackDelay; //隨機設定時會使用的延遲計時器
	/// <summary>
	/// Seconds that state 0 waits before it draws a new action.
	/// </summary>
	public float countAttackTime; //最後的值會依照難易度等而改變
	private float countChangeDistanceTurnBackDelay; //用以設定一動作結束後過幾秒要轉向(把手放下來的那段時間)
	private float countWryFaceTurnBackDelay; //用以設定一動作結束後過幾秒要轉身(別再動的那段時間)
	public float countWryFaceTurnBackTime;
	private float countFirstShootDelay; //用以設定一動作中,第一輪射子彈的間格
	public float countFirstShootTime; //質起手式會用到這個 所以還是要能夠被設定的
	private float countFirstShootFinishDelay; //用以確定第一輪射子彈的間隔
	private float countSecondShootDelay; //用以設定一動作中,第二輪射子彈的間格
	public float countSecondShootTime;
	private float countSecondShootFinishDelay; //用以確定第二輪射子彈的間隔 (會影響到IDLE動畫的播放間隔)
	private float countCrazyShootDelay; //用以設定暴怒模式下一動作中,爆射子彈的間格
	public float countCrazyShootTime; //質起手式會用到這個 所以還是要能夠被設定的
	private float countCrazyShootFinishDelay; //用以確定暴怒模式下的爆射子彈間隔
	/// <summary>
	/// Shots left in the current crazy burst; Start and the end of state 5 set it to 6.
	/// </summary>
	private int countCrazyBulletTime; 

	//----------死亡動畫部分(開始)-----------

	public Transform[] deathEffectPoint;
	private float countDeathEffectDelay; //第一波死亡效果延遲
	private int countDeathFinishTime; //第二波的死亡效果探到終止

	//----------------------------------

	//多人部分(開始):決定此怪物是優先偵測1P還是2P
	private bool follow1P;
	//多人部分(結束)

	// Use this for initialization
	void Start () {

		mybody = GetComponent<Rigidbody2D>();
		animators = GetComponentsInChildren<Animator>();

		//當通關模式時顯示的數值
		if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1) {
			// Each difficulty has a pair of values, the first for selected 0 and the second for
			// any other selection; without a selection object the inspector values are kept.
			if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2 /* Crazy */) {
				if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
				{
					HP = 40;
					countAttackTime = 4;
				}
				else
				{
					HP = 50;
					countAttackTime = 3.2f;
				}
			} else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1 /* Challenging */) {
				if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
				{
					HP = 30;
					countAttackTime = 4.2f;
				}
				else
				{
					HP = 38;
					countAttackTime = 4;
				}
			} else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0 /* Normal */) {
				if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
				{
					HP = 20;
					countAttackTime = 5;
				}
				else
				{
					HP = 33;
					countAttackTime = 4.3f;
				}
			} else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3 /* Ex文 */) {
				HP = 60;
				countAttackTime = 2.8f;
			}
		}
		
		// Must come after the difficulty table so originHP matches the HP actually used.
		originHP = HP; //保留原本的血量
		vsp = 0; //垂直加速度於連結地面前大小都為零
		countAttackDelay = 0;
		countWryFaceTurnBackDelay = 0;
		countCrazyShootFinishDelay = 0;
		countCrazyBulletTime = 6; //爆射模式下射子彈的次數

		countDeathEffectDelay = 0;
		// 20 effect ticks in all: ten while the count runs down to 10, then ten more in state 7
		// down to 0.
		countDeathFinishTime = 20;

		// Range(0, 4) yields 0 to 3 and values below 2 mean 1P, so each player starts as the
		// target half the time.
		RandomFollowPlayer (Random.Range(0, 4));
	}
	
	// Update is called once per frame
	void Update () {
	
		//死亡動畫部分(開始)

		if (HP <= 0 && isDeath == false) //區分1怪物存活狀態 2.怪物剛死之時與目前動作一 3.其他動作
		{
			tag = "Untagged"; //首先先把怪物身上的標籤刪掉 使其判定讓其失去攻擊力

			isDeath = true;
			// The action chain below has no branch for 6 or 7, so attacks stop while facing and
			// gravity keep running.
			actionStatus = 6;
		}
		else if (HP < originHP/2 && crazyMode == false)
		{
			// These branches are exclusive, so a slime killed before crazy mode spends its next
			// frame here and starts its death timer one frame later.
			crazyMode = true;
		}
		else if (isDeath == true)
		{
			// Each time this timer passes 0.18 s, two random effects spawn and
			// countDeathFinishTime drops by one; at 0 the finish branch runs once and the object
			// is destroyed.
			countDeathEffectDelay += Time.deltaTime;

			if (countDeathEffectDelay > 0.18f && countDeathFinishTime >= 11)
			{
				//死亡效果分散地生成

				RandomDeathEffectPoint(Random.Range(0, 13));
				RandomDeathEffectPoint(Random.Range(0, 13));

				countDeathEffectDelay = 0;
				countDeathFinishTime -= 1;
			}
			else if (countDeathFinishTime <= 0)
			{
				//第二只怪球 直接會有死亡的音效給最後的一聲

				Instantiate (slimeB_DeathBigSound, transform.position, transform.rotation); //遊戲需要撥放的聲效

				Instantiate(slimeEgg, transform.position, transform.rotation); //怪物死亡何召喚額為蛋

				Instantiate(slimeEgg, transform.position, transform.rotation); //怪物死亡何召喚額為蛋

				Instantiate(slimeEgg, transform.position, transform.rotation); //怪物死亡何召喚額為蛋

				Instantiate(slimeEgg, transform.position, transform.rotation); //怪物死亡何召喚額為蛋

				if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
				{
					FindObjectOfType<Player>().score += 2000;
				}

				if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
				{
					FindObjectOfType<Player2P>().score += 2000;
				}

				Destroy(gameObject); //怪物的身軀目前於必須其最終結果消失 所以以整個遊戲物件做為方法對象
			}
			else if (countDeathEffectDelay > 0.18f && countDeathFinishTime < 11) //這邊會緊接著第一波某延遲秒之後讓怪物的影像顯示成死亡前的線圈
			{
				actionStatus = 7; //代表怪物去執行不動球體 漸漸出現隕石亂流的動作

				RandomDeathEffectPoint(Random.Range(0, 13));
				RandomDeathEffectPoint(Random.Range(0, 13));

				countDeathEffectDelay = 0;
				countDeathFinishTime -= 1;
			}
		}

		//死亡動畫部分(結束)

		//多人部分(開始)
		if (FindObjectsOfType<Player2P>().Length >= 1 && follow1P == false && FindObjectOfType<Player2P>().isDeath2P == true)
		{
			// Target falls back to 1P while 2P is dead and to 2P once 1P is dead; without a
			// Player2P object it is always 1P.
			follow1P = true;
		}
		else if (FindObjectsOfType<Player2P>().Length >= 1 && follow1P == true && FindObjectOfType<Player>().isDeath == true)
		{
			follow1P = false;
		}
		else if (FindObjectsOfType<Player2P>().Length <= 0)
		{
			follow1P = true;
		}
		//多人部分(結束)

		if (isON == true) //直到玩家觸發怪物判定 怪物才會開始執行後續非死亡時的動作
		{
			//任務1:實現攻擊模式
			//執行內容:設定一隨機延遲時間 (必須同時兼顧攻擊範圍長短才能判定)

			if (actionStatus == 0) //判定是否進入攻擊範圍且起手式動作已訂定
			{
				countAttackDelay += Time.deltaTime; //基本上所謂計時器的要訣就是一直加時間(或減少)直到時間範圍

				if (countAttackDelay > countAttackTime)
				{
					// Normal picks are 0 or 1, choosing between pause and shooting; crazy picks
					// are 0 to 2, adding the burst as a third equal choice.
					if (crazyMode == false)
					{
						RandomNormalActionType(Random.Range(0, 2)); //執行後一秒內會開始接連著執行非此狀態的洗牌動作
					}
					else if (crazyMode == true)
					{
						RandomCrazyActionType(Random.Range(0, 3));
					}

					countAttackDelay = 0;
				}
			}
			else if (actionStatus == 1) //判斷怪物距離攻擊範圍與不遠處導致反方向
			{
				countChangeDistanceTurnBackDelay += Time.deltaTime;

				if (countChangeDistanceTurnBackDelay > 0.6f)
				{
					transform.localScale = new Vector3 (- transform.localScale.x , transform.localScale.y, transform.localScale.z);
					actionStatus = 0;


					countChangeDistanceTurnBackDelay = 0;
				}
			}
			else if (actionStatus == 2) //判斷怪物低頭暫不動作的時間
			{
				countWryFaceTurnBackDelay += Time.deltaTime;

				// Heals only when under half, e.g. originHP 30 and HP 12 becomes 22.
				if (countWryFaceTurnBackDelay > countWryFaceTurnBackTime)
				{
					if (HP < originHP/2) //意思是當怪物低頭不動時 會開始緩慢恢復血量
					{
						HP += 10;
					}

					actionStatus = 0;


					countWryFaceTurnBackDelay = 0;
				}
			}
			else if (actionStatus == 3) //不只是第一橫排的子彈 第二橫排子彈也會運用此延遲 相差在countFirstShootDelay消失與否 
			{
				// Both timers start together: the first fires one shot after countFirstShootTime,
				// the second moves on to state 4 at 2.4 s.
				countFirstShootDelay += Time.deltaTime;
				countFirstShootFinishDelay += Time.deltaTime;

				if (countFirstShootDelay > countFirstShootTime)
				{
					// Scale x is set positive when the target is to the left, so the L prefab is
					// used then.
					if (transform.localScale.x > 0)
					{
						Instantiate(shootBulletL, shootOneAndTwoPoint.position, shootOneAndTwoPoint.rotation);
					}
					else
					{
						Instantiate(shootBulletR, shootOneAndTwoPoint.position, shootOneAndTwoPoint.rotation);
					}

					// -99 keeps the timer far below the threshold for the rest of the state, so
					// only one bullet fires; the finish branch resets it to 0.
					countFirstShootDelay = 0 - 99; //不再使用此功能存在
				}
				else if (countFirstShootFinishDelay > 2.4f)
				{
					actionStatus = 4;
					
					countFirstShootDelay = 0;
					countFirstShootFinishDelay = 0;
				}
			}
			else if (actionStatus == 4)
			{
				// Same single-shot pattern as state 3; returning to state 0 after 2.5 s makes a
				// shooting action about 4.9 s long.
				countSecondShootDelay += Time.deltaTime;
				countSecondShootFinishDelay += Time.deltaTime;
				
				if (countSecondShootDelay > countSecondShootTime)
				{
					if (transform.localScale.x > 0)
					{
						Instantiate(shootBulletL, shootOneAndTwoPoint.position, shootOneAndTwoPoint.rotation);
					}
					else
					{
						Instantiate(shootBulletR, shootOneAndTwoPoint.position, shootOneAndTwoPoint.rotation);
					}
					
					countSecondShootDelay = 0 - 99;
				}
				else if (countSecondShootFinishDelay > 2.5f)
				{
					actionStatus = 0;
					
					countSecondShootDelay = 0;
					countSecondShootFinishDelay = 0;
				}
			}
			else if (actionStatus == 5) //暴怒狀態的專用射出子彈的條例 不依照前兩種影響
			{
				countCrazyShootDelay += Time.deltaTime;
				countCrazyShootFinishDelay += Time.deltaTime;

				// The delay is not reset after a shot, so once it passes countCrazyShootTime one
				// bullet fires on each of the next six frames.
				if (countCrazyShootDelay > countCrazyShootTime && countCrazyBulletTime > 0)
				{
					if (transform.localScale.x > 0)
					{
						RandomCrazyShootL(Random.Range(0, 9));
					}
					else
					{
						RandomCrazyShootR(Random.Range(0, 9));
					}

					countCrazyBulletTime -= 1;
				}
				else if (countCrazyShootDelay > countCrazyShootTime && countCrazyBulletTime <= 0)
				{
					// Without this, the branch above would keep matching every frame and the
					// finish branch would never run.
					countCrazyShootDelay = 0 - 99;
				}
				else if (countCrazyShootFinishDelay > 2.5f)
				{
					countCrazyShootDelay = 0;
					countCrazyShootFinishDelay = 0;
					countCrazyBulletTime = 6;

					actionStatus = 0;
				}
			}

			//任務2:判斷怪物翻轉方向
			//執行內容:如果怪物座標超過人物X軸座標 或兩者不等 就需轉向

			if (follow1P == true)
			{
				// Scale 0.4 when the target is to the left, -0.4 when it is to the right; equal x
				// keeps the scale as it is. A Player object must exist while 1P is the target.
				if (transform.position.x > FindObjectOfType<Player>().transform.position.x)
				{
					transform.localScale = new Vector3 (0.4f, 0.4f, 1);
				}
				else if (transform.position.x < FindObjectOfType<Player>().transform.position.x)
				{
					transform.localScale = new Vector3 (- 0.4f, 0.4f, 1);
				}
				else if (FindObjectOfType<Player>().life <= 0)
				{
					transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
				}
			}
			else if (follow1P == false)
			{
				if (transform.position.x > FindObjectOfType<Player2P>().transform.position.x)
				{
					transform.localScale = new Vector3 (0.4f, 0.4f, 1);
				}
				else if (transform.position.x < FindObjectOfType<Player2P>().transform.position.x)
				{
					transform.localScale = new Vector3 (- 0.4f, 0.4f, 1);
				}
				else if (FindObjectOfType<Player2P>().life <= 0)
				{
					transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
				}
			}

			//任務3:物理模擬部分
			//目的:固定主人公的物理狀態

			onGround = Physics2D.OverlapCircle (groundSensor.transform.position,0.01f, ground);
			
			if(onGround == true)
			{
				jumped = false;
			}
			
			// Gravity acts only while jumped is true and no ground is found; vsp grows each frame
			// and is added onto the current vertical velocity. Horizontal velocity is always zero.
			if(jumped == true && onGround == false)
			{
				vsp -= gravity*Time.deltaTime;
				mybody.velocity = new Vector2 (0, mybody.velocity.y + vsp);
			}
			else
			{
				vsp = 0;
				mybody.velocity = new Vector2 (0,0);
			}
		}

		Animate (); //播放動畫
	}

	/// <summary>
	/// Any value other than 0 or 1 leaves actionStatus unchanged.
	/// </summary>
	void RandomNormalActionType (int randomNumber)
	{
		switch (randomNumber)
		{
			case 0:
				actionStatus = 2;
				break;

			case 1:
				actionStatus = 3;
				break;
		}
	}

	void RandomCrazyActionType (int randomNumber)
	{
		switch (randomNumber)
		{
			case 0:
				actionStatus = 2;
				break;
				
			case 1:
				actionStatus = 3;
				break;
				
			case 2:
				actionStatus = 5;
				break;
		}
	}

	/// <summary>
	/// Values 0 to 7 index crazyShootPoint, so it needs at least eight entries; 8 uses the regular
	/// point. RandomCrazyShootR mirrors this with the R prefab.
	/// </summary>
	void RandomCrazyShootL (int randomNumber)
	{
		switch (randomNumber)
		{
			case 0:
				Instantiate (shootCrazyBulletL, crazyShootPoint[0].position, crazyShootPoint[0].rotation);
				break;

			case 1:
				Instantiate (shootCrazyBulletL, crazyShootPoint[1].position, crazyShootPoint[1].rotation);
				break;

			case 2:
				Instantiate (shootCrazyBulletL, crazyShootPoint[2].position, crazyShootPoint[2].rotation);
				break;

			case 3:
				Instantiate (shootCrazyBulletL, crazyShootPoint[3].position, crazyShootPoint[3].rotation);
				break;

			case 4:
				Instantiate (shootCrazyBulletL, crazyShootPoint[4].position, crazyShootPoint[4].rotation);
				break;

			case 5:
				Instantiate (shootCrazyBulletL, crazyShootPoint[5].position, crazyShootPoint[5].rotation);
				break;

			case 6:
				Instantiate (shootCrazyBulletL, crazyShootPoint[6].position, crazyShootPoint[6].rotation);
				break;

			case 7:
				Instantiate (shootCrazyBulletL, crazyShootPoint[7].position, crazyShootPoint[7].rotation);
				break;

			case 8:
				Instantiate (shootCrazyBulletL, shootOneAndTwoPoint.position, shootOneAndTwoPoint.rotation);
				break;
		}
	}

	void RandomCrazyShootR (int randomNumber)
	{
		switch (randomNumber)
		{
			case 0:
				Instantiate (shootCrazyBulletR, crazyShootPoint[0].position, crazyShootPoint[0].rotation);
				break;
				
			case 1:
				Instantiate (shootCrazyBulletR, crazyShootPoint[1].position, crazyShootPoint[1].rotation);
				break;
				
			case 2:
				Instantiate (shootCrazyBulletR, crazyShootPoint[2].position, crazyShootPoint[2].rotation);
				break;
				
			case 3:
				Instantiate (shootCrazyBulletR, crazyShootPoint[3].position, crazyShootPoint[3].rotation);
				break;
				
			case 4:
				Instantiate (shootCrazyBulletR, crazyShootPoint[4].position, crazyShootPoint[4].rotation);
				break;
				
			case 5:
				Instantiate (shootCrazyBulletR, crazyShootPoint[5].position, crazyShootPoint[5].rotation);
				break;
				
			case 6:
				Instantiate (shootCrazyBulletR, crazyShootPoint[6].position, crazyShootPoint[6].rotation);
				break;
				
			case 7:
				Instantiate (shootCrazyBulletR, crazyShootPoint[7].position, crazyShootPoint[7].rotation);
				break;
				
			case 8:
				Instantiate (shootCrazyBulletR, shootOneAndTwoPoint.position, shootOneAndTwoPoint.rotation);
				break;
		}
	}

	/// <summary>
	/// Values 0 to 11 index deathEffectPoint, so it needs twelve entries, and 12 uses the slime
	/// itself; the two calls per tick may pick the same spot.
	/// </summary>
	void RandomDeathEffectPoint (int randomEffect) {
		switch (randomEffect)
		{
			case 0:
				Instantiate(slimeB_Death, deathEffectPoint[0].position, deathEffectPoint[0].rotation);
				break;
			
			case 1:
				Instantiate(slimeB_Death, deathEffectPoint[1].position, deathEffectPoint[1].rotation);
				break;
			
			case 2:
				Instantiate(slimeB_Death, deathEffectPoint[2].position, deathEffectPoint[2].rotation);
				break;
			
			case 3:
				Instantiate(slimeB_Death, deathEffectPoint[3].position, deathEffectPoint[3].rotation);
				break;
			
			case 4:
				Instantiate(slimeB_Death, deathEffectPoint[4].position, deathEffectPoint[4].rotation);
				break;
			
			case 5:
				Instantiate(slimeB_Death, deathEffectPoint[5].position, deathEffectPoint[5].rotation);
				break;
			
			case 6:
				Instantiate(slimeB_Death, deathEffectPoint[6].position, deathEffectPoint[6].rotation);
				break;
			
			case 7:
				Instantiate(slimeB_Death, deathEffectPoint[7].position, deathEffectPoint[7].rotation);
				break;
			
			case 8:
				Instantiate(slimeB_Death, deathEffectPoint[8].position, deathEffectPoint[8].rotation);
				break;
			
			case 9:
				Instantiate(slimeB_Death, deathEffectPoint[9].position, deathEffectPoint[9].rotation);
				break;
			
			case 10:
				Instantiate(slimeB_Death, deathEffectPoint[10].position, deathEffectPoint[10].rotation);
				break;
			
			case 11:
				Instantiate(slimeB_Death, deathEffectPoint[11].position, deathEffectPoint[11].rotation);
				break;
			
			case 12:
				Instantiate(slimeB_Death, transform.position, transform.rotation);
				break;
		}
	}

	void RandomFollowPlayer (int randomNumber) {
		if (randomNumber < 2)
		{
			follow1P = true;
		}
		else
		{
			follow1P = false;
		}
	}

	/// <summary>
	/// The parameter names must match the Animator controllers.
	/// </summary>
	void Animate() {
		for(int byeList = 0 ; byeList < animators.Length ; ++byeList)
		{
			animators[byeList].SetBool("isON", isON);
			animators[byeList].SetBool("isDeath", isDeath);
			
			animators[byeList].SetInteger("ActionStatus", actionStatus);
		}
	}

	void OnTriggerEnter2D( Collider2D ifTouch ){
		
		// && binds tighter than ||, so this reads as (Solid and not BigWormSafeZone) or any
		// OneWay.
		if(ifTouch.tag == "Solid" && ifTouch.name != "BigWormSafeZone" || ifTouch.tag == "OneWay")
		{
			jumped = false;
			vsp = 0;
			mybody.velocity = new Vector2 (0,0);
			
			onGround = true;
		}
	}
}
