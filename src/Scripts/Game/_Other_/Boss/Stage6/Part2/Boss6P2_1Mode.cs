/*
 * Runs the first form of this boss. Start picks HP and the gun interval from the difficulty and
 * character stored on DontDestroyPlayerSelected. Update then drives three timers off
 * Time.deltaTime: a gun volley cycle, an eye burst, and a second eye burst that trails the first
 * by 3.1 seconds. During an eye burst the attack zone is tagged "Enemy", so
 * Boss6P2_1Mode_AttackZone subtracts player damage from HP here; CloseEyesNow, invoked 6.5 seconds
 * after a burst starts, restores the flags, counters and tag so the eye cycle can repeat. At a
 * third of its HP the boss enters crazy mode once, and at zero it awards score, freezes the
 * players, spawns the transition object and destroys itself.
 */
using UnityEngine;

public class Boss6P2_1Mode : MonoBehaviour {
	//動畫
	Animator[] animators;
	//死亡特效
	public GameObject bossDeath;
	public GameObject bossDeathNoSound;
	/// <summary>
	/// Needs at least five entries, because indices 0 to 4 are read when the boss dies.
	/// </summary>
	public Transform[] bossDeathEffectPoint;
	/// <summary>
	/// Destroyed together with this boss on death.
	/// </summary>
	public GameObject bossZoneGroupDeath;
	//進入第二次攻擊模式
	public GameObject boss6P2_GoTo2Mode;

	//攻擊區
	public GameObject bossAttackZone;

	//槍的子彈
	public GameObject bossGunBullet;
	//眼睛的子彈
	public GameObject bossEyesBullet;

	//槍射點
	public Transform bossGunShootPoint;
	//眼射點
	public Transform bossEyesShootPoint;

	//Boss是否已出現
	public bool isON;
	//眼睛是否張開
	public bool isCloseEyes;
	//第二次攻擊時眼睛是否張開
	public bool isCloseEyesForSecondAttack;
	//可否關眼
	public bool closeEyesChance;
	//可否關眼(第二次攻擊)
	public bool closeEyesChanceForSecondAttack;

	//血量
	public float HP;
	//起始血量
	private float originHP;
	//是否為瘋狂模式
	public bool crazyMode;

	//槍的射擊延遲時間
	float countGunShootDelay;
	//槍的射擊頻率
	int countGunFrequency;
	//槍持續射擊時間
	public float countGunShootTime;
	//眼睛射擊延遲時間
	float countEyesShootDelay;
	//眼睛射擊延遲時間2
	float countEyesShoot2Delay;
	//眼睛射擊時間
	public float countEyesShootTime;
	//眼睛射擊頻率
	int countEyesFrequency;
	//眼睛一個個單買發射延遲
	float countEyesShootOneByOneDelay;
	//眼睛一個個單買發射延遲2
	float countEyesShoot2OneByOneDelay;
	//第一次眼睛射擊數量累計
	int countFirstEyesBullet;
	//第二次眼睛射擊數量累計
	int countSecondEyesBullet;
	//眼睛射擊數量
	public int countEyesBullet;

	// Use this for initialization
	void Start () {
		// Collected once here; Animate writes the eye state to every one of them each frame.
		animators = GetComponentsInChildren<Animator>();
		// If DontDestroyPlayerSelected is missing or difficultyStatus is not 0 to 3, HP and
		// countGunShootTime keep their inspector values.
		if ( FindObjectsOfType (typeof(DontDestroyPlayerSelected)).Length >= 1) {//如果場景上有DontDestroyPlayerSelected
			if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2) {//如果為瘋狂
				// In the first three difficulties, selected 0 gets 100 less HP and a longer gun
				// interval; for example, hard gives 500 HP and 12 s instead of 600 HP and 11.5 s.
				// Endless ignores selected.
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0){
					HP = 800f;
					countGunShootTime = 11.5f;
				}else{
					HP = 900f;
					countGunShootTime = 11f;
				}
			}
			else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1) {//如果為困難
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0){
					HP = 500f;
					countGunShootTime = 12f;
				}else{
					HP = 600f;
					countGunShootTime = 11.5f;
				}
			}
			else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0) {//如果為普通
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0){
					HP = 300f;
					countGunShootTime = 13f;
				}else{
					HP = 400f;
					countGunShootTime = 12f;
				}
			}
			else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3) {//如果為無盡
				HP = 1100f;
				countGunShootTime = 10f;
			}
		}
		// Taken after the difficulty override, so the crazy-mode threshold uses the chosen HP.
		originHP = HP;
		countGunShootDelay = 0f;
		countEyesShootDelay = 0f;
		countEyesShoot2Delay = 0f;
		countEyesShootOneByOneDelay = 0f;
		countEyesShoot2OneByOneDelay = 0f;
		countGunFrequency = 0;
		countEyesFrequency = 0;
		countFirstEyesBullet = 0;
		countSecondEyesBullet = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Checked before the crazy-mode branch, so a hit that takes HP from above a third straight
		// to zero or below skips crazy mode.
		if (HP <= 0) {//如果血量為0
			// The five death effects spawn only when both prefabs are assigned.
			if (bossDeath != null && bossDeathNoSound != null) {//如果死亡特效存在
				Instantiate (bossDeath, bossDeathEffectPoint[0].position, transform.rotation);//死亡特效-無雲有衝擊波版本
				Instantiate (bossDeathNoSound, bossDeathEffectPoint[1].position, transform.rotation);//死亡特效-無衝擊波版本
				Instantiate (bossDeathNoSound, bossDeathEffectPoint[2].position, transform.rotation);//死亡特效-無衝擊波版本
				Instantiate (bossDeathNoSound, bossDeathEffectPoint[3].position, transform.rotation);//死亡特效-無衝擊波版本
				Instantiate (bossDeathNoSound, bossDeathEffectPoint[4].position, transform.rotation);//死亡特效-無衝擊波版本
			}
			// Each player still alive gets 35000 points.
			if ( FindObjectsOfType (typeof(Player)).Length >= 1) {//如果場景上有第一個玩家
				if(FindObjectOfType<Player>().life > 0){//如果生命大於0
					FindObjectOfType<Player>().score += 35000;//加分
				}
			}
			if ( FindObjectsOfType (typeof(Player2P)).Length >= 1) {//如果場景上有第二個玩家
				if(FindObjectOfType<Player2P>().life > 0){//如果生命大於0
					FindObjectOfType<Player2P>().score += 35000;//加分
				}
			}
			// Freezes both players; ReturnPlayerControl in Boss6P2_1ModeTo2Mode clears these flags
			// again.
			if ( FindObjectsOfType (typeof(Player)).Length >= 1) {//如果場景上有第一個玩家
				FindObjectOfType<Player>().isDeath = true;//第1個玩家無法移動
			}
			if ( FindObjectsOfType (typeof(Player2P)).Length >= 1) {//如果場景上有第二個玩家
				FindObjectOfType<Player2P>().isDeath2P = true;//第2個玩家無法移動
			}
			// Relies on a MiniBossZoneMusic being present in the scene.
			Destroy (FindObjectOfType<MiniBossZoneMusic>().gameObject);//刪掉MiniBossZoneMusic
			// The spawned transition object carries play on to the second form.
			Instantiate (boss6P2_GoTo2Mode);//生成boss6P2_GoTo2Mode
			if ( FindObjectsOfType (typeof(DontDestroyPlayerSelected)).Length >= 1) {//如果場景上有DontDestroyPlayerSelected
				if (FindObjectOfType<DontDestroyPlayerSelected>().canPause == false) {//如果當前不能暫停
					FindObjectOfType<DontDestroyPlayerSelected>().canPause = true;//可以暫停
				}
			}
			Destroy (bossZoneGroupDeath.gameObject);//刪除bossZoneGroupDeath
			Destroy (gameObject);//刪除本身
		} else if (HP <= originHP / 3f && !crazyMode) {//如果血量低於三分之一血且不是瘋狂模式
			crazyMode = true;//切換為瘋狂模式
			HP += 100f;//回血
			countGunShootTime -= 2.5f;//射擊時間減少
			countEyesShootTime -= 2.5f;//眼射擊時間減少
			countEyesBullet += 3;//眼射擊數量增加
		}

		// No attack timer advances until isON is set to true.
		if (isON) {//如果Boss已出現
			countGunShootDelay += Time.deltaTime;//計算延遲時間
			// The eye timers only advance while their flags are true. Because the bursts clear
			// those flags, each timer freezes above its threshold, and its burst block below keeps
			// running every frame until CloseEyesNow resets it.
			if (isCloseEyes) {//如果眼睛已張開
				countEyesShootDelay += Time.deltaTime;//計算延遲時間
			}
			if (isCloseEyesForSecondAttack) {//第二次攻擊時如果眼睛已張開
				countEyesShoot2Delay += Time.deltaTime;//計算延遲時間
			}
			// Subtracting 1 s instead of resetting chains volleys. With an interval of 12 s,
			// volleys fire at about 12, 13, 14 and 15 s; the fourth resets both counters, and then
			// the full interval runs again.
			if (countGunShootDelay > countGunShootTime) {//如果計數大於射擊時間
				if (countGunFrequency < 3) {//如果小於3次
					countGunFrequency++;//次數上升
					countGunShootDelay -= 1f;//減連1秒
				} else {//如果等於3次
					countGunFrequency = 0;//重置次數
					countGunShootDelay = 0f;//重置計數
				}
				// Each volley spawns 9 bullets, or 29 in crazy mode, all at the same point and
				// rotation; each bullet randomizes its own flight in Start.
				Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
				Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
				Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
				Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
				Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
				Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
				Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
				Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
				Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
				if(crazyMode == true){
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
					Instantiate (bossGunBullet, bossGunShootPoint.position, bossGunShootPoint.rotation);//生成子彈
				}
			}
			if (countEyesShootDelay > countEyesShootTime) {//如果計數大於射擊時間
				// Tagging the zone "Enemy" is what lets Boss6P2_1Mode_AttackZone register hits.
				bossAttackZone.GetComponent<Boss6P2_1Mode_AttackZone>().tag = "Enemy";//開啟攻擊區
				countEyesShootOneByOneDelay += Time.deltaTime;//計算延遲時間
				// Clearing the flag freezes countEyesShootDelay, so this block keeps running each
				// frame and paces the burst.
				isCloseEyes = false;//關眼
				// closeEyesChance makes sure CloseEyesNow is scheduled only once per burst.
				if (isCloseEyes == false && closeEyesChance == true) {//如果眼睛關閉且可否關眼
					closeEyesChance = false;//禁止TRUE值回復
					Invoke ("CloseEyesNow",6.5f);//6.5秒後重設
				}
				// Fires one bullet each time more than 0.15 s has built up, until countEyesBullet
				// have been fired; for example, 5 bullets take a little over 0.75 s.
				if(countEyesShootOneByOneDelay > 0.15f && countFirstEyesBullet < countEyesBullet){//如果延遲時間>0.15秒且發射數<眼射擊數
					Instantiate (bossEyesBullet, bossEyesShootPoint.position, bossEyesShootPoint.rotation);//生成子彈
					countEyesShootOneByOneDelay = 0f;//重設延遲時間
					countFirstEyesBullet ++;//發射數增加
				}
			}
			// This timer starts together with the first eye timer, so it reaches its threshold 3.1
			// s later. It neither tags the zone nor schedules a reset; the CloseEyesNow scheduled
			// by the first burst, 6.5 s after that burst began, resets it.
			if (countEyesShoot2Delay > countEyesShootTime + 3.1f) {//如果計數大於射擊時間
				countEyesShoot2OneByOneDelay += Time.deltaTime;//計算延遲時間
				isCloseEyesForSecondAttack = false;//關眼
				if (isCloseEyesForSecondAttack == false && closeEyesChanceForSecondAttack == true) {//如果眼睛關閉且可否關眼
					closeEyesChanceForSecondAttack = false;//禁止TRUE值回復
				}
				if(countEyesShoot2OneByOneDelay > 0.15f && countSecondEyesBullet < countEyesBullet){//如果延遲時間>0.15秒且發射數<眼射擊數
					Instantiate (bossEyesBullet, bossEyesShootPoint.position, bossEyesShootPoint.rotation);//生成子彈
					countEyesShoot2OneByOneDelay = 0f;//重設延遲時間
					countSecondEyesBullet ++;//發射數增加
				}
			}
		}
		// Runs every frame, whether or not isON is set.
		Animate ();//動畫
	}

	//重設數值
	void CloseEyesNow(){
		// Setting both flags to true restarts both eye timers from zero. Untagging the zone stops
		// it from taking damage until the next burst.
		isCloseEyes = true;
		isCloseEyesForSecondAttack = true;
		closeEyesChance = true;
		closeEyesChanceForSecondAttack = true;
		countEyesShootDelay = 0f;
		countEyesShoot2Delay = 0f;
		countEyesShootOneByOneDelay = 0f;
		countEyesShoot2OneByOneDelay = 0f;
		countFirstEyesBullet = 0;
		countSecondEyesBullet = 0;
		bossAttackZone.GetComponent<Boss6P2_1Mode_AttackZone>().tag = "Untagged";//關閉攻擊區
	}

	//動畫
	void Animate(){
		// Every child animator receives the same eye bool.
		for (int i = 0; i < animators.Length; i++) {
			animators [i].SetBool ("isCloseEyes", isCloseEyes);
		}
	}
}
