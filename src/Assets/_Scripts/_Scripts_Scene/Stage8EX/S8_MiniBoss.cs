/*
 * Runs a stage mini-boss as a per-frame state machine that stays idle until ForBossStartUse sets
 * isON. actionStatus picks the phase: 0 runs attacks, 1 tracks a player while charging, 2 winds up
 * to the right, 3 dashes left, 4 returns, and 99 means dead. While the phase is 0,
 * ballAttackStatus picks one of eight shot patterns; this class only ever sets it to 0 or 99, so
 * values 1 to 8 arrive through the public field. Trigger contacts and leaving the camera view move
 * the dash back into the return phase. Once HP falls below a quarter of its start value, timers
 * tighten and HP gains 300. At zero HP a score bonus is paid, explosions play, and the next part
 * of the scene is switched on.
 */
using UnityEngine;

public class S8_MiniBoss : MonoBehaviour {

	/// <summary>
	/// Cached in Start and used for every velocity change, so the object needs a Rigidbody2D.
	/// </summary>
	private Rigidbody2D mybody;
    private SpriteRenderer mySprite;
    private CapsuleCollider2D myCapsule;
    /// <summary>
    /// Destroyed at the end of the death sequence.
    /// </summary>
    public GameObject warZone3_GroupDeath;
    public GameObject miniBossDeath;
    public GameObject miniBossDeathBig;
    /// <summary>
    /// Instantiated with no position each time ForBossStartUse runs.
    /// </summary>
    public GameObject soundEffectForStart;

	//判斷BOSS是否開始行動
	public bool isON;

    /// <summary>
    /// Set once, on the frame HP first reaches zero; the death sequence starts on the next frame.
    /// </summary>
    public bool isDeath;
	
	//BOSS的行動狀態
	public int actionStatus;

	//選球行動
		//可選取的球
		public GameObject[] ballSelect;
		/// <summary>
		/// Spawn point for the selection prefabs and for every pattern 1 shot.
		/// </summary>
		public Transform ballSelectCreatePoint;
		/// <summary>
		/// 0 means no pattern is chosen and the selection timer runs. 1 to 8 run a pattern while
		/// actionStatus is 0. 99 blocks all patterns after death. Each pattern sets it back to 0
		/// when it finishes.
		/// </summary>
		public int ballAttackStatus;
		/// <summary>
		/// Flipped every 10.5 seconds of active time.
		/// </summary>
		public bool ballRotLeft;
		private float countChangeBallLRDelay;

	//血量
    public float HP;
    /// <summary>
    /// HP after the difficulty choice in Start. Crazy mode starts below a quarter of it: with 4000
    /// the threshold is 1000.
    /// </summary>
    private float originHP;
    /// <summary>
    /// One-way flag, so the crazy-mode adjustments in Update apply only once.
    /// </summary>
    public bool crazyMode;

	//上下移動速度
	public float upAndDownSpeed;

	//起步到突擊速度
	public float readyToMoveSpeed;

	//突擊移動速度
	public float impactMoveSpeed;
		/// <summary>
		/// Instantiated with no position on the frame the boss leaves the charge phase for the
		/// wind-up.
		/// </summary>
		public GameObject readyImpactSoundEffect;
		/// <summary>
		/// Times the 0.75 second wind-up of phase 2. It resets when phase 3 begins.
		/// </summary>
		private float countImpactAttackDelay;

	//選到球後的延遲
		private float countSelectBallDelay;
		/// <summary>
		/// Seconds spent with no pattern chosen before the selection prefabs spawn.
		/// </summary>
		public float countSelectBallTime;

	//球1 一定間隔射擊 => 藍球 下往上
		//球1
		public GameObject ballType1;
		/// <summary>
		/// Used for one shot per volley: the shot fired when the remaining count is 3 in normal
		/// mode, or 4 in crazy mode.
		/// </summary>
		public GameObject ballType1EX;
		public float BA1_UpAndDownMoveSpeed;
		private float countBall1_Delay;
		public float countBall1_Time;
		/// <summary>
		/// Shots left in the current pattern 1 volley. After a volley it is refilled to 5, or 7 in
		/// crazy mode, so the inspector value only sizes the first volley.
		/// </summary>
		public int countBall1_ShootTime;
	//球2_hardEX 下到上快速射擊 => 紅雷球 無孔連續 下往上
		//球_Ex 下到上+向上反射 300~325  425~450 590~610
		public GameObject ballType2EX;
		/// <summary>
		/// When true, pattern 2 spawns one pair of balls and clears the flag. The pattern sets it
		/// true again as it ends, so the inspector value must start true for the first run to
		/// spawn.
		/// </summary>
		public bool canCreateBA2;
		public Transform BA2_CreatePointUP;
		public Transform BA2_CreatePointDown;
		public float BA2_UpAndDownMoveSpeed;
        /// <summary>
        /// Vertical direction for pattern 2. It is randomised in Start and again each time the
        /// pattern ends.
        /// </summary>
        private bool BA2IsUP;
		//變換方向的時間
        private float countBA2ChangeDistanceDelay;
        /// <summary>
        /// Length of each up or down leg. Because the delay starts at 1.1, the first leg is 1.1
        /// seconds shorter: with 2.2 the first leg lasts 1.1 seconds and later legs 2.2.
        /// </summary>
        public float countBA2ChangeDistanceTime;
	//球3 位置停留 => 橘雷球 下上下 多顆EX
		//球3_Ex
		public GameObject ballType3EX;
		/// <summary>
		/// Spawn-once flag for pattern 3, reset to true when the pattern ends.
		/// </summary>
		public bool canCreateBA3;
		public Transform BA3_CreatePoint;
		private float countBA3WaitDelay;
		/// <summary>
		/// Upper limit on how long pattern 3 waits for its balls to disappear. Crazy mode subtracts
		/// 7.
		/// </summary>
		public float countBA3WaitTime;
	//球4 固定點射擊 => 紫雷球 衝鋒銃
		//點射球
		public GameObject ballType4EX;
		/// <summary>
		/// Needs at least 10 entries, because RandomBA4ShootPoint indexes 0 to 9.
		/// </summary>
		public Transform[] BA4_CreatePoint;
		private float countBall4_Delay;
		public float countBall4_Time;
		/// <summary>
		/// Shots left in a pattern 4 volley. It is refilled to 13, or 19 in crazy mode.
		/// </summary>
		public int countBall4_ShootTime;
	//球5 2點來回射擊 => 白→下方往返 判定較小
		public GameObject ballType5EX;
		/// <summary>
		/// These two points are looked up by object name in Start, not assigned in the inspector.
		/// </summary>
		private Transform BA5_ComeBackPointUP;
		private Transform BA5_ComeBackPointDown;
		private float countBall5_Delay;
		public float countBall5_Time;
		/// <summary>
		/// The parity of the remaining count picks the spawn point: even uses the upper point, odd
		/// the lower. The refill values 6 and 10 and the crazy +4 keep it even, so each volley
		/// after the first begins at the upper point.
		/// </summary>
		public int countBall5_ShootTime;
			/// <summary>
			/// Counts the fixed 10 second pause after the last pattern 5 shot before the pattern
			/// ends.
			/// </summary>
			private float countFinishBA5_Delay;
	//球6 持續射擊 => BOSS發光 輕光專用
		public GameObject ballType6EX;
        /// <summary>
        /// Vertical direction for pattern 6, chosen at random in Start.
        /// </summary>
        private bool BA6IsUP;
        public float BA6_UpAndDownMoveSpeed;
		//變換方向的時間
        private float countBA6ChangeDistanceDelay;
        public float countBA6ChangeDistanceTime;
		
		private float countBA6_Delay;
		public float countBA6_Time;
		/// <summary>
		/// Float shot counter, refilled to 7, or 10 in crazy mode.
		/// </summary>
		public float countBA6_ShootTime;
	//球7 廣角漩渦射擊 => 藍白球 灰色光雷
		//球7
		public GameObject ballType7;
		public GameObject ballType7EX;
		public Transform[] BA7_CreatePoint;
		private float countBA7_Delay;
		public float countBA7_Time;
		/// <summary>
		/// Float counter. Every shot whose remaining count is a multiple of 5 uses ballType7EX:
		/// from 20, shots at 20, 15, 10 and 5 are EX.
		/// </summary>
		public float countBA7_ShootTime;
        /// <summary>
        /// Full volley size, captured in Start and used to refill the counter. Crazy mode adds 14
        /// to both this and the live counter, so later volleys keep the larger size.
        /// </summary>
        private float originCountBA7_ShootTime;
	//球8 集中火力
		//集中火力
		public GameObject ballType8EX;
		/// <summary>
		/// Needs at least 4 entries, because RandomBA8ShootPoint indexes 0 to 3.
		/// </summary>
		public Transform[] BA8_CreatePoint;
		private float countBA8_Delay;
		public float countBA8_Time;
		/// <summary>
		/// Shots left in a pattern 8 burst, refilled to 2, or 4 in crazy mode.
		/// </summary>
		public float countBA8_ShootTime;
        private float countBA8_WaitingDelay;
        /// <summary>
        /// Minimum pattern 8 duration, counted from the first frame of the pattern. The pattern
        /// ends only when the shots are spent and this time has passed.
        /// </summary>
        public float countBA8_WaitingTime;
	//死亡爆破
        public Transform[] miniBossDeathEffectPoint;
        /// <summary>
        /// Together with the next two fields, this paces the death effects: every
        /// countMiniBossDeathEffectTime seconds two explosions spawn, for countDeathEffectTime
        /// bursts.
        /// </summary>
        private float countMiniBossDeathEffectDelay;
        public float countMiniBossDeathEffectTime;
        public int countDeathEffectTime;
        //死亡啟動
        public BoxCollider2D[] NextTriggerOn;
        /// <summary>
        /// Each object in this list is activated at the end of the death sequence.
        /// </summary>
        public GameObject[] activeList;

	//追蹤1P/2P
	bool follow1P;

		
	// Use this for initialization
	void Start () {
		// Later code uses these three without null checks, so the object needs all three
		// components.
		mybody = this.GetComponent<Rigidbody2D>();
        mySprite = this.GetComponent<SpriteRenderer>();
        myCapsule = this.GetComponent<CapsuleCollider2D>();
        // HP comes from the persistent selection object. difficultyStatus picks the table, and
        // selected 0 gets the lower value of each pair, e.g. hard gives 3200 or 4000. Difficulty 3
        // gives 4500 whatever is selected. With no such object, or any other difficulty value, the
        // inspector HP is kept.
        if (FindObjectsOfType(typeof(DontDestroyPlayerSelected)).Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)//hard
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 3200;
                }
                else
                {
                    HP = 4000;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)//normal
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 3000;
                }
                else
                {
                    HP = 3500;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)//easy
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 2000;
                }
                else
                {
                    HP = 2500;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)//Ext
            {
                HP = 4500;
            }
        }
		// Must come after the difficulty choice so the crazy threshold matches the real starting
		// HP.
		originHP = HP;
		countChangeBallLRDelay = 0;
		
		countImpactAttackDelay = 0;

		//BA0 Status
		RandomFollowPlayer(Random.Range(0, 4));
		
		//BA1
		countBall1_Delay = 0;
		
		//BA2
        RandomBA2Distance(Random.Range(0, 2));
		// Starting at 1.1 makes the first pattern 2 leg shorter than the later ones.
		countBA2ChangeDistanceDelay = 1.1f;
		
		//BA3
		countBA3WaitDelay = 0;
		
		//BA5 UP DOWN
		countBall5_Delay = 0;
        // GameObject.Find returns null when no object has the name, so the scene must contain both
        // points or Start throws here.
        BA5_ComeBackPointUP = GameObject.Find("S8_MiniBallBA5_PointUP").transform;
        BA5_ComeBackPointDown = GameObject.Find("S8_MiniBallBA5_PointDown").transform;
		countFinishBA5_Delay = 0;

		//BA6
		RandomBA6Distance(Random.Range(0, 2));
		countBA6ChangeDistanceDelay= 1.1f;
		countBA6_Delay = 0;
		
		//BA7
		countBA7_Delay = 0;
        // Captured before any crazy-mode change, which then adds to both values together.
        originCountBA7_ShootTime = countBA7_ShootTime;
		
		//BA8
		countBA8_Delay = 0;
        countBA8_WaitingDelay = 0;

        //死亡閃光
        countMiniBossDeathEffectDelay = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// The three branches are exclusive, so the frame HP reaches zero only pays each living
		// player 50000 points and sets isDeath. Dying also takes priority over entering crazy
		// mode.
		if(HP <= 0 && !isDeath){
            if (FindObjectsOfType(typeof(Player)).Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 50000;
            }
            if (FindObjectsOfType(typeof(Player2P)).Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 50000;
            }
            isDeath = true;
		}
        else if (HP < originHP / 4 && !crazyMode)
        {
            // Runs once, when HP drops below originHP / 4. Changes to the shot counters add to the
            // current values, so a volley in progress also gets longer.
            crazyMode = true;
            countBall1_Time -= 0.2f;
            countBall1_ShootTime += 2;
            countBA3WaitTime -= 7;                 
            countBall4_Time -= 0.6f;
            countBall4_ShootTime += 6;
            countBall5_Time -= 0.3f;
            countBall5_ShootTime += 4;
            countBA6_Time -= 0.6f;
            countBA6_ShootTime += 3f;
            countBA7_Time -= 0.27f;
            countBA7_ShootTime += 14;
            originCountBA7_ShootTime += 14;
            // Pattern 8 fires twice as often and twice as many shots, and its minimum duration is
            // 2 seconds shorter.
            countBA8_Time /= 2f;
            countBA8_ShootTime *= 2f;
            countBA8_WaitingTime -= 2;

            // Pushes HP back above the threshold. The flag, not the HP value, stops this branch
            // from running again.
            HP += 300;
        }
        else if (isDeath) {
            // Setting both status fields to 99 makes every phase and pattern branch below miss, so
            // the boss stays frozen.
            mybody.velocity = new Vector2(0, 0);
            actionStatus = 99;
            ballAttackStatus = 99;

            countMiniBossDeathEffectDelay += Time.deltaTime;
            // Each burst calls RandomDeathEffect twice with 0 to 15, so two explosions can land on
            // the same point. With countDeathEffectTime 10 there are 10 bursts and 20 explosions.
            if (countMiniBossDeathEffectDelay > countMiniBossDeathEffectTime && countDeathEffectTime > 0)
            {
                RandomDeathEffect(Random.Range(0, 16));
                RandomDeathEffect(Random.Range(0, 16));
                countMiniBossDeathEffectDelay = 0;
                countDeathEffectTime--;
            }
            else if (countDeathEffectTime <= 0)
            {
                // Once the bursts are spent, this branch hands the scene on: the camera follows
                // again, the listed objects and triggers turn on, the large explosion spawns, and
                // the music switches back.
                if (FindObjectsOfType<CameraControllerState8>().Length >= 1)
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingL = true;
                }
                // Turns on each object in activeList.
                for (int i = 0; i < activeList.Length; i++)
                {
                    activeList[i].active = true;
                }
                // Enables each collider in NextTriggerOn and makes it a trigger.
                for (int i = 0; i < NextTriggerOn.Length; i++)
                {
                    NextTriggerOn[i].enabled = true;
                    NextTriggerOn[i].isTrigger = true;
                }
                Instantiate(miniBossDeathBig, this.transform.position, this.transform.rotation);

                if (FindObjectsOfType(typeof(BG_music)).Length >= 1)
                {
                    // Re-enables the background music's AudioSource and removes the mini-boss zone
                    // music object, if either exists.
                    FindObjectOfType<BG_music>().GetComponent<AudioSource>().enabled = true;
                }
                if (FindObjectsOfType(typeof(MiniBossZoneMusic)).Length >= 1)
                {
                    Destroy(FindObjectOfType<MiniBossZoneMusic>().gameObject);
                }
                if (FindObjectsOfType(typeof(CameraControllerState8)).Length >= 1)
                {
                    FindObjectOfType<CameraControllerState8>().isFollowingL = true;
                }
                // Destroys the war zone group object.
                Destroy(warZone3_GroupDeath.gameObject);
            }
        }
        
		// Keeps the random target from Start unless a player drops out. It switches to 1P when 2P
		// is dead, back to 2P when 1P is dead, and to 1P whenever no Player2P exists.
		if(FindObjectsOfType(typeof(Player2P)).Length >= 1 && !follow1P && FindObjectOfType<Player2P>().isDeath2P){
			follow1P = true;
		}else if(FindObjectsOfType(typeof(Player2P)).Length >= 1 && follow1P && FindObjectOfType<Player>().isDeath){
			follow1P = false;
		}else if(FindObjectsOfType(typeof(Player2P)).Length <= 0){
			follow1P = true;
		}
		
		// isON is only set by ForBossStartUse, so nothing below runs until the boss is started.
		if(isON){

			//左右射球切換
			countChangeBallLRDelay += Time.deltaTime;
			// Flips ballRotLeft and restarts the count every 10.5 seconds.
			if(countChangeBallLRDelay > 10.5f){
				countChangeBallLRDelay = 0;
				if(ballRotLeft){
					ballRotLeft = false;
				}else{
					ballRotLeft = true;
				}
			}
			
			//Ball Select Code
			if(actionStatus == 0){
				//剛進入時選球
				if(ballAttackStatus == 0){
					// The selection delay only builds while no pattern is chosen, and it is
					// cleared as soon as one is.
					countSelectBallDelay += Time.deltaTime;
				}else{
					countSelectBallDelay = 0;
				}

                // Spawns every selection prefab at once, then moves to the charge phase. The loop
                // is the path from 0 to 1 to 2 to 3 to 4, and back to 0 at the stop line with a
                // pattern chosen.
                if (countSelectBallDelay > countSelectBallTime && ballAttackStatus == 0)
                {
					countSelectBallDelay = 0;
					for (int i = 0; i < ballSelect.Length; i++)
					{
						Instantiate(ballSelect[i], ballSelectCreatePoint.position, ballSelectCreatePoint.rotation);
					}
					actionStatus = 1;
				}
				//球1 一定間隔射擊
				else if(ballAttackStatus == 1){

					//追蹤玩家
					if(follow1P){
						// The first two branches cover every height that differs, so the stop
						// branch is reached only when the heights match exactly.
						if(this.transform.position.y > FindObjectOfType<Player>().transform.position.y){
							mybody.velocity = new Vector2(0, -BA1_UpAndDownMoveSpeed);
						}else if(this.transform.position.y < FindObjectOfType<Player>().transform.position.y){
							mybody.velocity = new Vector2(0, BA1_UpAndDownMoveSpeed);
						}else if(FindObjectOfType<Player>().life <= 0 || this.transform.position.y == FindObjectOfType<Player>().transform.position.y){
							mybody.velocity = new Vector2(0, 0);
						}
					}else if(!follow1P){
						if(this.transform.position.y > FindObjectOfType<Player2P>().transform.position.y){
							mybody.velocity = new Vector2(0, -BA1_UpAndDownMoveSpeed);
						}else if(this.transform.position.y < FindObjectOfType<Player2P>().transform.position.y){
							mybody.velocity = new Vector2(0, BA1_UpAndDownMoveSpeed);
						}else if(FindObjectOfType<Player2P>().life <= 0 || this.transform.position.y == FindObjectOfType<Player2P>().transform.position.y){
							mybody.velocity = new Vector2(0, 0);
						}
					}
					
					countBall1_Delay += Time.deltaTime;
					// Fires when the interval has passed and shots remain. Once the count reaches
					// zero, the else branch below refills it and ends the pattern.
					if(countBall1_Delay > countBall1_Time && countBall1_ShootTime > 0){

						if(!crazyMode){
                            // In a normal volley of 5, shots fire at counts 5, 4, 3, 2 and 1, so
                            // the third shot is the EX ball. In a crazy volley of 7 it is the
                            // fourth shot.
                            if (countBall1_ShootTime == 3)
                            {
							    Instantiate(ballType1EX, ballSelectCreatePoint.position, ballSelectCreatePoint.rotation);
                            }
                            else
                            {
                                Instantiate(ballType1, ballSelectCreatePoint.position, ballSelectCreatePoint.rotation);
                            }
						}else{
                            if (countBall1_ShootTime == 4)
                            {
                                Instantiate(ballType1EX, ballSelectCreatePoint.position, ballSelectCreatePoint.rotation);
                            }
                            else
                            {
                                Instantiate(ballType1, ballSelectCreatePoint.position, ballSelectCreatePoint.rotation);
                            }
						}
						countBall1_Delay = 0;
						countBall1_ShootTime--;
					}else if(countBall1_ShootTime <= 0){
						if(!crazyMode){
							countBall1_ShootTime = 5;
						}else{
							countBall1_ShootTime = 7;
						}
						// Returning both fields to 0 restarts the selection timer.
						ballAttackStatus = 0;
						actionStatus = 0;
						mybody.velocity = new Vector2(0,0);
					}

				}
                //球2 來回射擊
				else if(ballAttackStatus == 2){
					if(canCreateBA2){
						// Spawns one ball at each of the up and down points, using the prefab's
						// own rotation.
						Instantiate(ballType2EX, BA2_CreatePointUP.position, ballType2EX.transform.rotation);
						Instantiate(ballType2EX, BA2_CreatePointDown.position, ballType2EX.transform.rotation);
						canCreateBA2 = false;
					}

					if(BA2IsUP){
						mybody.velocity = new Vector2(0, BA2_UpAndDownMoveSpeed);
					}else if(!BA2IsUP){
						mybody.velocity = new Vector2(0,-BA2_UpAndDownMoveSpeed);
					}
					countBA2ChangeDistanceDelay += Time.deltaTime;
					// Reverses direction after each leg and restarts the leg timer.
					if(countBA2ChangeDistanceDelay > countBA2ChangeDistanceTime){
						if(BA2IsUP){
							BA2IsUP = false;
						}else{
							BA2IsUP = true;
						}
						countBA2ChangeDistanceDelay = 0;
					}
					
					//球2-EX數量歸0，停下 
					else if(FindObjectsOfType(typeof(S8_MiniBossBallAttackType02EX)).Length <= 0){
						// The end check is the else of the direction flip, so it is skipped on a
						// flip frame. It ends the pattern once no S8_MiniBossBallAttackType02EX
						// exists anywhere in the scene.
						mybody.velocity = new Vector2(0,0);
						RandomBA2Distance(Random.Range(0, 2));
						countBA2ChangeDistanceDelay = 1.1f;
						canCreateBA2 = true;
						ballAttackStatus = 0;
						actionStatus = 0;
					}
				}
                //球3 上下交射
				else if(ballAttackStatus == 3){
					//生成雷球
					if(canCreateBA3){
						// Crazy mode spawns a second ball at the same point.
						canCreateBA3 = false;
						Instantiate(ballType3EX, BA3_CreatePoint.position, BA3_CreatePoint.rotation);
						if(crazyMode){
							Instantiate(ballType3EX, BA3_CreatePoint.position, BA3_CreatePoint.rotation);
						}
					}
					
					//球3-EX數量歸0，或超過等待時間 變回選球型態
					countBA3WaitDelay += Time.deltaTime;
					// Ends on timeout, or once no S8_MiniBossBallAttackType03EX remains in the
					// scene, whichever comes first.
					if(countBA3WaitDelay > countBA3WaitTime || FindObjectsOfType(typeof(S8_MiniBossBallAttackType03EX)).Length <= 0){
						countBA3WaitDelay = 0;
						ballAttackStatus = 0;
						canCreateBA3 = true;
						actionStatus = 0;
					}
				}
                //球4 固定點射擊
				else if(ballAttackStatus == 4){
					countBall4_Delay += Time.deltaTime;
					if(countBall4_Delay > countBall4_Time && countBall4_ShootTime > 0){
						// Random.Range with int bounds excludes the upper bound, so this picks
						// points 0 to 9.
						RandomBA4ShootPoint(Random.Range(0, 10));
						countBall4_Delay = 0;
						countBall4_ShootTime--;
					}else if(countBall4_ShootTime <= 0){
						if(!crazyMode){
							countBall4_ShootTime = 13;
						}else{
							countBall4_ShootTime = 19;
						}
						ballAttackStatus = 0;
						actionStatus = 0;
					}
				}
                //球5 2點來回射擊
				else if(ballAttackStatus == 5){
					countBall5_Delay += Time.deltaTime;
					if(countBall5_Delay > countBall5_Time && countBall5_ShootTime > 0){
							
						// The count goes down by one per shot, so volleys alternate between the
						// upper and lower points.
						if(countBall5_ShootTime % 2 == 0){
                            Instantiate(ballType5EX, BA5_ComeBackPointUP.position, BA5_ComeBackPointUP.rotation);
                        }else{
                            Instantiate(ballType5EX, BA5_ComeBackPointDown.position, BA5_ComeBackPointDown.rotation);
						}
						countBall5_Delay = 0;
						countBall5_ShootTime--;
					}else if(countBall5_ShootTime <= 0){
						// This pause counts only after the last shot, adding 10 seconds to the
						// pattern's length.
						countFinishBA5_Delay += Time.deltaTime;
						if(countFinishBA5_Delay > 10){
							countFinishBA5_Delay = 0;

							if(!crazyMode){
								countBall5_ShootTime = 6;
							}else{
								countBall5_ShootTime = 10;
							}
							ballAttackStatus = 0;
							actionStatus = 0;
						}
					}
				}
                //球6 持續射擊 輕光專用
				else if(ballAttackStatus == 6)
				{
					// Pattern 6 moves the boss up and down like pattern 2, but it fires from the
					// boss's own position instead of spawning a fixed pair.
					if(BA6IsUP){
						mybody.velocity = new Vector2(0, BA6_UpAndDownMoveSpeed);
                    }else if(!BA6IsUP){
						mybody.velocity = new Vector2(0, -BA6_UpAndDownMoveSpeed);
					}
					
					countBA6ChangeDistanceDelay += Time.deltaTime;
					if(countBA6ChangeDistanceDelay > countBA6ChangeDistanceTime){
						if(BA6IsUP){
							BA6IsUP = false;
						}else{
							BA6IsUP = true;
                        }
						countBA6ChangeDistanceDelay = 0;
					}
					
					//射球
					countBA6_Delay += Time.deltaTime;
					// Spawns at the boss's current position and rotation.
					if(countBA6_Delay > countBA6_Time && countBA6_ShootTime > 0){
						Instantiate(ballType6EX, this.transform.position, this.transform.rotation);
						countBA6_Delay = 0;
						countBA6_ShootTime--;
					}else if(countBA6_ShootTime <= 0){
						if(!crazyMode){
							countBA6_ShootTime = 7;
						}else{
							countBA6_ShootTime = 10;
						}
						mybody.velocity = new Vector2(0,0);
						
						// Restores the shortened first leg for the next run. The direction itself
						// is not re-randomised here.
						countBA6ChangeDistanceDelay = 1.1f;
						
						ballAttackStatus = 0;
						actionStatus = 0;
					}
					
				}
                //球7 廣角漩渦射擊 藍白 輕光+灰雷
				else if(ballAttackStatus == 7){
					countBA7_Delay += Time.deltaTime;
					if(countBA7_Delay > countBA7_Time && countBA7_ShootTime > 0){
						// Picks one of the 8 spawn points. The remaining count chooses the prefab.
						RandomBA7ShootPoint(Random.Range(0, 8));
						countBA7_Delay = 0;
						countBA7_ShootTime--;
					}else if(countBA7_ShootTime <= 0){
                        // Refills to the full volley size, including any crazy-mode increase.
                        countBA7_ShootTime = originCountBA7_ShootTime;
						mybody.velocity = new Vector2(0,0);
						ballAttackStatus = 0;
						actionStatus = 0;
					}
				}
                //球8 集中火力
				else if(ballAttackStatus == 8){
					countBA8_Delay += Time.deltaTime;
					countBA8_WaitingDelay += Time.deltaTime;
					// Both timers run together, so shots spread across the waiting time instead of
					// adding to it.
					if(countBA8_Delay > countBA8_Time && countBA8_ShootTime > 0){
						RandomBA8ShootPoint(Random.Range(0, 4));
						countBA8_Delay = 0;
						countBA8_ShootTime--;
					}else if(countBA8_ShootTime <= 0 && countBA8_WaitingDelay > countBA8_WaitingTime){
                        countBA8_WaitingDelay = 0;
						if(!crazyMode){
							countBA8_ShootTime = 2;
						}else{
							countBA8_ShootTime = 4;
						}
						actionStatus = 0;
						ballAttackStatus = 0;
					}
				}
			}
            //蓄力
			else if(actionStatus == 1){

				//射球後提升突擊速度
				if(follow1P){
					// Leaves the charge phase when a pattern has been chosen or no follow-speed
					// selection objects remain. The tracking code below runs on the same frame and
					// sets x velocity to 0, so horizontal motion starts in phase 2.
					if(ballAttackStatus != 0 || FindObjectsOfType(typeof(S8_MiniBossBallFollowBossSpeed)).Length <= 0){
						mybody.velocity = new Vector2(readyToMoveSpeed, mybody.velocity.y);
                        Instantiate(readyImpactSoundEffect);
						actionStatus = 2;
					}
					
					//追蹤玩家
					if(this.transform.position.y > FindObjectOfType<Player>().transform.position.y){
						// Moves vertically toward the target player's height at upAndDownSpeed,
						// with no horizontal speed.
						mybody.velocity = new Vector2(0, -upAndDownSpeed);
					}else if(this.transform.position.y < FindObjectOfType<Player>().transform.position.y){
						mybody.velocity = new Vector2(0, upAndDownSpeed);
					}else if(FindObjectOfType<Player>().life <= 0){
						mybody.velocity = new Vector2(0, 0);
					}
				}else if(!follow1P){
					if(ballAttackStatus != 0 || FindObjectsOfType(typeof(S8_MiniBossBallFollowBossSpeed)).Length <= 0){
						mybody.velocity = new Vector2(readyToMoveSpeed, mybody.velocity.y);
                        Instantiate(readyImpactSoundEffect);
						actionStatus = 2;
					}
					
					//追蹤玩家
					if(this.transform.position.y > FindObjectOfType<Player2P>().transform.position.y){
						mybody.velocity = new Vector2(0, -upAndDownSpeed);
					}else if(this.transform.position.y < FindObjectOfType<Player2P>().transform.position.y){
						mybody.velocity = new Vector2(0, upAndDownSpeed);
					}else if(FindObjectOfType<Player2P>().life <= 0){
						mybody.velocity = new Vector2(0, 0);
					}
				}
			}
            //持續移動
			else if(actionStatus == 2){
				// Pushes right at readyToMoveSpeed each frame, keeping the current vertical speed,
				// for 0.75 seconds.
				countImpactAttackDelay += Time.deltaTime;
				mybody.velocity = new Vector2(readyToMoveSpeed, mybody.velocity.y);
                if(countImpactAttackDelay > 0.75f){
					countImpactAttackDelay = 0;
					actionStatus = 3;
				}
			}
            //突擊
			else if(actionStatus == 3){
				// Dashes left until OnBecameInvisible or the impact stop line switches to phase 4.
				mybody.velocity = new Vector2(-impactMoveSpeed, mybody.velocity.y);
			}
            //重回
            else if(actionStatus == 4){
                // For patterns 2, 3, 4 and 6, the height snaps to the object named MainCamera
                // every frame while the boss drifts left at readyToMoveSpeed. An object with that
                // name must exist. The stop-line trigger ends this phase.
                if(ballAttackStatus == 2 || ballAttackStatus == 3 || ballAttackStatus == 4 || ballAttackStatus == 6){
					this.transform.position = new Vector2(this.transform.position.x, GameObject.Find("MainCamera").transform.position.y);
				}
                mybody.velocity = new Vector2(-readyToMoveSpeed, 0);
			}
		}
	}
	
	//===============================
	//		自訂義FUNCTION
	//===============================
	//BA2 & BA6 切換方向隨機
	void RandomBA2Distance(int randomNumber){
		// 0 means up and 1 means down. Any other value leaves the direction unchanged.
		switch(randomNumber){
			case 0: BA2IsUP = true; break;
			case 1: BA2IsUP = false; break;
		}
	}
	/// <summary>
	/// Same mapping as RandomBA2Distance, for pattern 6.
	/// </summary>
	void RandomBA6Distance(int randomNumber){
		switch(randomNumber){
			case 0: BA6IsUP = true; break;
			case 1: BA6IsUP = false; break;
		}
	}
	
	//球4 隨機固定點射擊自訂義Function
	void RandomBA4ShootPoint(int randomNumber){
		// Spawns one pattern 4 ball at the point whose index matches the argument. Values outside
		// 0 to 9 spawn nothing.
		switch(randomNumber){
			case 0:
				Instantiate(ballType4EX, BA4_CreatePoint[0].position,BA4_CreatePoint[0].rotation);
			break;
			case 1:
				Instantiate(ballType4EX, BA4_CreatePoint[1].position,BA4_CreatePoint[1].rotation);
			break;
			case 2:
				Instantiate(ballType4EX, BA4_CreatePoint[2].position,BA4_CreatePoint[2].rotation);
			break;
			case 3:
				Instantiate(ballType4EX, BA4_CreatePoint[3].position,BA4_CreatePoint[3].rotation);
			break;
			case 4:
				Instantiate(ballType4EX, BA4_CreatePoint[4].position,BA4_CreatePoint[4].rotation);
			break;
			case 5:
				Instantiate(ballType4EX, BA4_CreatePoint[5].position,BA4_CreatePoint[5].rotation);
			break;
			case 6:
				Instantiate(ballType4EX, BA4_CreatePoint[6].position,BA4_CreatePoint[6].rotation);
			break;
			case 7:
				Instantiate(ballType4EX, BA4_CreatePoint[7].position,BA4_CreatePoint[7].rotation);
			break;
			case 8:
				Instantiate(ballType4EX, BA4_CreatePoint[8].position,BA4_CreatePoint[8].rotation);
			break;
			case 9:
				Instantiate(ballType4EX, BA4_CreatePoint[9].position,BA4_CreatePoint[9].rotation);
			break;
		}
	}
    #region BA7隨機固定點射擊 自訂義Function
    /// <summary>
    /// Reads the current shot count before Update decrements it. A multiple of 5 picks ballType7EX,
    /// otherwise ballType7. The argument picks the point, and values outside 0 to 7 spawn nothing.
    /// </summary>
    void RandomBA7ShootPoint(int randomNumber)
    {
        if (countBA7_ShootTime % 5 == 0)
        {
            switch (randomNumber)
            {
                case 0:
                    Instantiate(ballType7EX, BA7_CreatePoint[0].position, BA7_CreatePoint[0].rotation);
                    break;
                case 1:
                    Instantiate(ballType7EX, BA7_CreatePoint[1].position, BA7_CreatePoint[1].rotation);
                    break;
                case 2:
                    Instantiate(ballType7EX, BA7_CreatePoint[2].position, BA7_CreatePoint[2].rotation);
                    break;
                case 3:
                    Instantiate(ballType7EX, BA7_CreatePoint[3].position, BA7_CreatePoint[3].rotation);
                    break;
                case 4:
                    Instantiate(ballType7EX, BA7_CreatePoint[4].position, BA7_CreatePoint[4].rotation);
                    break;
                case 5:
                    Instantiate(ballType7EX, BA7_CreatePoint[5].position, BA7_CreatePoint[5].rotation);
                    break;
                case 6:
                    Instantiate(ballType7EX, BA7_CreatePoint[6].position, BA7_CreatePoint[6].rotation);
                    break;
                case 7:
                    Instantiate(ballType7EX, BA7_CreatePoint[7].position, BA7_CreatePoint[7].rotation);
                    break;
            }
        }
        else
        {
            switch (randomNumber)
            {
                case 0:
                    Instantiate(ballType7, BA7_CreatePoint[0].position, BA7_CreatePoint[0].rotation);
                    break;
                case 1:
                    Instantiate(ballType7, BA7_CreatePoint[1].position, BA7_CreatePoint[1].rotation);
                    break;
                case 2:
                    Instantiate(ballType7, BA7_CreatePoint[2].position, BA7_CreatePoint[2].rotation);
                    break;
                case 3:
                    Instantiate(ballType7, BA7_CreatePoint[3].position, BA7_CreatePoint[3].rotation);
                    break;
                case 4:
                    Instantiate(ballType7, BA7_CreatePoint[4].position, BA7_CreatePoint[4].rotation);
                    break;
                case 5:
                    Instantiate(ballType7, BA7_CreatePoint[5].position, BA7_CreatePoint[5].rotation);
                    break;
                case 6:
                    Instantiate(ballType7, BA7_CreatePoint[6].position, BA7_CreatePoint[6].rotation);
                    break;
                case 7:
                    Instantiate(ballType7, BA7_CreatePoint[7].position, BA7_CreatePoint[7].rotation);
                    break;
            }
        }
        

    }
    #endregion
    #region BA8隨機固定點射擊 自訂義Function
    /// <summary>
    /// Spawns one pattern 8 ball at the matching point. Values outside 0 to 3 spawn nothing.
    /// </summary>
    void RandomBA8ShootPoint(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                Instantiate(ballType8EX, BA8_CreatePoint[0].position, BA8_CreatePoint[0].rotation);
                break;
            case 1:
                Instantiate(ballType8EX, BA8_CreatePoint[1].position, BA8_CreatePoint[1].rotation);
                break;
            case 2:
                Instantiate(ballType8EX, BA8_CreatePoint[2].position, BA8_CreatePoint[2].rotation);
                break;
            case 3:
                Instantiate(ballType8EX, BA8_CreatePoint[3].position, BA8_CreatePoint[3].rotation);
                break;
        }
    }
    #endregion
    #region 隨機追蹤玩家
    /// <summary>
    /// Called in Start with 0 to 3: 0 and 1 target 1P, 2 and 3 target 2P, an even split.
    /// </summary>
    void RandomFollowPlayer(int randomNumber)
    {
        if (randomNumber < 2)
        {
            follow1P = true;
        }
        else
        {
            follow1P = false;
        }
    }
    #endregion
	/// <summary>
	/// Unity calls this when the renderer is no longer seen by any camera. Only a dash leaving the
	/// view counts: it stops the boss, drops it 27 units, and starts the return.
	/// </summary>
	void OnBecameInvisible(){
		if(actionStatus == 3){
			actionStatus = 4;
			mybody.velocity = new Vector2(0, 0);
			this.transform.Translate(0,-27,0);
		}
	}
    /// <summary>
    /// Starting entry point. It plays the start sound, shows the sprite, and turns the capsule into
    /// an enabled trigger so contacts reach OnTriggerEnter2D.
    /// </summary>
    public void ForBossStartUse()
    {
        Instantiate(soundEffectForStart);
        this.isON = true;
        mySprite.enabled = true;
        myCapsule.enabled = true;
        myCapsule.isTrigger = true;
    }
    #region 隨機死亡爆破特效
    /// <summary>
    /// Spawns one small explosion at the death point matching the argument, so 16 points are
    /// needed. Values outside 0 to 15 spawn nothing.
    /// </summary>
    void RandomDeathEffect(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[0].position, miniBossDeathEffectPoint[0].rotation);
                break;
            case 1:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[1].position, miniBossDeathEffectPoint[1].rotation);
                break;
            case 2:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[2].position, miniBossDeathEffectPoint[2].rotation);
                break;
            case 3:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[3].position, miniBossDeathEffectPoint[3].rotation);
                break;
            case 4:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[4].position, miniBossDeathEffectPoint[4].rotation);
                break;
            case 5:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[5].position, miniBossDeathEffectPoint[5].rotation);
                break;
            case 6:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[6].position, miniBossDeathEffectPoint[6].rotation);
                break;
            case 7:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[7].position, miniBossDeathEffectPoint[7].rotation);
                break;
            case 8:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[8].position, miniBossDeathEffectPoint[8].rotation);
                break;
            case 9:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[9].position, miniBossDeathEffectPoint[9].rotation);
                break;
            case 10:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[10].position, miniBossDeathEffectPoint[10].rotation);
                break;
            case 11:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[11].position, miniBossDeathEffectPoint[11].rotation);
                break;
            case 12:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[12].position, miniBossDeathEffectPoint[12].rotation);
                break;
            case 13:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[13].position, miniBossDeathEffectPoint[13].rotation);
                break;
            case 14:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[14].position, miniBossDeathEffectPoint[14].rotation);
                break;
            case 15:
                Instantiate(miniBossDeath, miniBossDeathEffectPoint[15].position, miniBossDeathEffectPoint[15].rotation);
                break;
        }
    }
    #endregion

    /// <summary>
    /// Colliders are told apart by object name. The impact line ends a dash like leaving the view
    /// does, but drops the boss 28 units instead of 27. The stop line ends the return and lets
    /// phase 0 run the chosen pattern.
    /// </summary>
    void OnTriggerEnter2D(Collider2D ifTouch){
		if(ifTouch.name == "S8_MiniBossImpactStopLine" && actionStatus == 3){
			actionStatus = 4;
			mybody.velocity = new Vector2(0,0);
			this.transform.Translate(0,-28,0);
		}
		if(ifTouch.name == "S8_MiniBossStopLine" && actionStatus == 4){
			actionStatus = 0;
			mybody.velocity = new Vector2(0,0);
		}
	}
}
