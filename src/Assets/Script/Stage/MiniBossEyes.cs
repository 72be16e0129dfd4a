/*
 * This runs a mini-boss that waits until a player enters its sensor circle, then chases one of up
 * to two players, fires attacks on a timer and drops weapons. Its HP is lowered by
 * MiniBossEyesAttackZone, and when it reaches zero the boss pays score and removes itself. Start
 * scales HP, shot interval and chase speed from DontDestroyPlayerSelected and turns pausing off.
 * Each Update checks for death and the one-time crazy mode, moves the falling-stone spawn points,
 * picks a target, fires, and then chases or retreats. A 4.1 s Invoke of ChangeCanMoveDelay ends
 * each retreat.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniBossEyes : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator[] animators;
	public GameObject EyesMonsterDeath;
	public GameObject eyesBallMagicShootEasy;
	public GameObject eyesBallMagicShootHand;
	public GameObject stoneDownAttackC;
	public Transform stoneDown1P_Position;
	public Transform stoneDown2P_Position;
	public bool isON;
	public float HP;
	private float originHP;
	public bool crazyMode;
	public float moveSpeed;
	private bool canMove;
	private float countShootDelay;
	public float countShootTime;
	public CircleCollider2D playerSensor;
	private bool scanDone;
	private bool scanDone2P;
	private bool follow1P;
	public GameObject[] weaponList;
	private float countCreateWeaponDelay;
	public float countCreateWeaponTime;
	// Use this for initialization
	void Start () {
		mybody = GetComponent<Rigidbody2D>();
		animators = GetComponentsInChildren<Animator>();
		// If no DontDestroyPlayerSelected exists, the values set in the Inspector stay. Difficulty
		// 3 ignores selected, and any selected value other than 0 takes the else branch.
		if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
		{
			if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2){
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0){
					HP = 2000f;
					countShootTime = 5f;
					moveSpeed = 0.004f;
				}
				else
				{
					HP = 2500f;
					countShootTime = 4.8f;
					moveSpeed = 0.005f;
				}
			}
			else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1){
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0){
					HP = 1300f;
					countShootTime = 6.5f;
					moveSpeed = 0.0025f;
				}
				else
				{
					HP = 1900f;
					countShootTime = 6f;
					moveSpeed = 0.003f;
				}
			}
			else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0){
				if(FindObjectOfType<DontDestroyPlayerSelected>().selected == 0){
					HP = 750f;
					countShootTime = 8f;
					moveSpeed = 0.002f;
				}
				else
				{
					HP = 1000f;
					countShootTime = 7f;
					moveSpeed = 0.0025f;
				}
			}
			else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3){
				HP = 2750f;
				countShootTime = 4.55f;
				moveSpeed = 0.0055f;
			}
		}
		// The shot timer starts at half the interval, so with countShootTime 5 the first volley
		// comes 2.5 s into the fight.
		countShootDelay = countShootTime/2;
		originHP = HP;
		// The negative start adds 5 s before the first weapon drop: with countCreateWeaponTime 10,
		// the first drop comes after 15 s. This timer runs even before isON is set.
		countCreateWeaponDelay = -5f;
		canMove = true;
		if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().canPause)
		{
			FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
		}
		if (FindObjectsOfType<Player2P>().Length >= 1)
		{
			// Range(0, 4) on ints returns 0 to 3, so each player is picked half the time.
			RandomFollowPlayer(Random.Range(0 , 4));
		}
		else
		{
			follow1P = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// On death the boss gives 30000 to each living player, hands the camera back and
		// re-enables pausing. The rest of this Update still runs, because Destroy waits until the
		// end of the frame.
		if(HP <= 0f){
			if(EyesMonsterDeath != null){
				Instantiate(EyesMonsterDeath , transform.position , transform.rotation);
			}
			if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
			{
				FindObjectOfType<Player>().score += 30000;
			}
			if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
			{
				FindObjectOfType<Player2P>().score += 30000;
			}
			if (FindObjectsOfType<CameraControllerState7>().Length >= 1 && !FindObjectOfType<CameraControllerState7>().isFollowing)
			{
				FindObjectOfType<CameraControllerState7>().isFollowing = true;
			}
			if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && !FindObjectOfType<DontDestroyPlayerSelected>().canPause)
			{
				FindObjectOfType<DontDestroyPlayerSelected>().canPause = true;
			}
			Destroy(gameObject);
		}
		else if(HP < originHP/2 && !crazyMode)
		{
			// Crazy mode happens only once, after HP drops below half of originHP. For example,
			// originHP 2000 triggers it below 1000, heals to just above that, shortens shots by
			// 0.5 s and lengthens weapon drops by 5 s.
			HP += 100f;
			countShootTime -= 0.5f;
			moveSpeed += 0.001f;
			countCreateWeaponTime += 5f;
			crazyMode = true;
		}
		if (FindObjectsOfType<Player>().Length >= 1)
		{
			// The stone spawn point is kept above this player at y 30.
			scanDone = playerSensor.OverlapPoint(FindObjectOfType<Player>().transform.position);
			stoneDown1P_Position.position = new Vector3(FindObjectOfType<Player>().transform.position.x , 30f , transform.position.z);
		}
		if (FindObjectsOfType<Player2P>().Length >= 1)
		{
			scanDone2P = playerSensor.OverlapPoint(FindObjectOfType<Player2P>().transform.position);
			stoneDown2P_Position.position = new Vector3(FindObjectOfType<Player2P>().transform.position.x , 30f , transform.position.z);
		}
		// The boss follows 1P when 2P is dead, follows 2P when 1P is dead, and follows 1P when
		// there is no second player.
		if (FindObjectsOfType<Player2P>().Length >= 1 && !follow1P && FindObjectOfType<Player2P>().isDeath2P == true)
		{
			follow1P = true;
		}
		else if (FindObjectsOfType<Player2P>().Length >= 1 && follow1P && FindObjectOfType<Player>().isDeath == true)
		{
			follow1P = false;
		}
		else if(FindObjectsOfType<Player2P>().Length <= 0)
		{
			follow1P = true;
		}
		if(!isON && scanDone || !isON && scanDone2P){
			isON = true;
			// Halving the radius means that after waking, scanDone and scanDone2P report only
			// players inside the smaller circle.
			playerSensor.radius /= 2;
		}
		else if(isON && scanDone || isON && scanDone2P){
			// The shot timer advances only while a player is inside the halved sensor. Each volley
			// stops the chase for 4.1 s and drops a stone over each living player.
			countShootDelay += Time.deltaTime;
			if(countShootDelay > countShootTime){
				countShootDelay = 0f;
				canMove = false;
				Invoke("ChangeCanMoveDelay" , 4.1f);
				Instantiate(eyesBallMagicShootEasy , transform.position , transform.rotation);
				Instantiate(eyesBallMagicShootHand , transform.position , transform.rotation);
				if (FindObjectsOfType<Player>().Length >= 1 && !FindObjectOfType<Player>().isDeath)
				{
					Instantiate(stoneDownAttackC , stoneDown1P_Position.position , stoneDown1P_Position.rotation);
				}
				if (FindObjectsOfType<Player2P>().Length >= 1 && !FindObjectOfType<Player2P>().isDeath2P)
				{
					Instantiate(stoneDownAttackC , stoneDown2P_Position.position , stoneDown2P_Position.rotation);
				}
			}
		}
		// LerpUnclamped closes a fixed fraction of the distance each frame. For example, moveSpeed
		// 0.004 closes 0.4% per frame, or 1.2% when the target is inside the sensor, so the speed
		// depends on frame rate.
		if(canMove && isON){
			if(follow1P){
				if(scanDone){
					transform.position = Vector3.LerpUnclamped(transform.position , FindObjectOfType<Player>().transform.position , moveSpeed*3);
				}
				else
				{
					transform.position = Vector3.LerpUnclamped(transform.position , FindObjectOfType<Player>().transform.position , moveSpeed);
				}
			}
			else if(scanDone2P){
				transform.position = Vector3.LerpUnclamped(transform.position , FindObjectOfType<Player2P>().transform.position , moveSpeed*3);
			}
			else
			{
				transform.position = Vector3.LerpUnclamped(transform.position , FindObjectOfType<Player2P>().transform.position , moveSpeed);
			}
		}
		else if(isON)
		{
			// During a retreat the target is re-rolled every frame, so the target when chasing
			// resumes is random.
			mybody.velocity = new Vector3(0f , 1.45f , 0f);
			if (FindObjectsOfType<Player2P>().Length >= 1)
			{
				RandomFollowPlayer(Random.Range(0 , 4));
			}
			else
			{
				follow1P = true;
			}
		}
		countCreateWeaponDelay += Time.deltaTime;
		if(countCreateWeaponDelay > countCreateWeaponTime){
			// weaponList needs at least two entries.
			Instantiate(weaponList[0] , transform.position , transform.rotation);
			Instantiate(weaponList[1] , transform.position , transform.rotation);
			countCreateWeaponDelay = 0f;
		}
		Animate();
	}
	private void RandomFollowPlayer(int randomNumber){
		if(randomNumber < 2){
			follow1P = true;
		}
		else
		{
			follow1P = false;
		}
	}
	private void ChangeCanMoveDelay()
	{
		mybody.velocity = new Vector3(0f , 0f , 0f);
		canMove = true;
	}
	private void Animate(){
		for (int i = 0; i < animators.Length; i++)
		{
			// crazyMode is copied to the CrazyMode bool of every child Animator on every frame.
			animators[i].SetBool("CrazyMode" , crazyMode);
		}
	}
}
