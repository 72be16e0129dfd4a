/*
 * This runs the start of a mini-boss encounter. The first time a player qualifies by entering this
 * trigger, the camera stops following, the EnemyCreator spawners are turned off or destroyed, and
 * the activeList objects are enabled. Then actionStatus counts down from its Inspector value. Each
 * time countNextCreateDelay passes countNextCreateTime, the step for the current value runs: blue
 * eye monsters, paired falling stones, a sound, and finally eyesBallMiniBoss plus a last
 * StoneDown. Half a second after actionStatus reaches zero, the object destroys itself.
 */
using UnityEngine;

public class s7_MiniBoss2_StartTrigger : MonoBehaviour {
	public bool isON;
	private bool firstTime;
	public int actionStatus;
	public GameObject eyesBallMiniBoss;
	public GameObject eyesBallMiniBossSound;
	public GameObject eyesBallMonster_Blue;
	public Transform[] createEyesBallMonsterPoint;
	public GameObject[] fallingDownStoneAttack;
	public GameObject[] lastStoneDown;
	public GameObject[] weaponSupport;
	public float countNextCreateDelay;
	public float countNextCreateTime;
	private GameObject[] turnOffCreator;
	public GameObject[] activeList;
	// Use this for initialization
	void Start () {
		// The delay starts 1.5 s short of the interval, so the first step fires 1.5 s after
		// activation.
		countNextCreateDelay = countNextCreateTime - 1.5f;
		firstTime = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(isON){
			countNextCreateDelay += Time.deltaTime;
			// Some steps change the wait for the steps after them. Step 7 sets it to 0.5 s, so
			// steps 6 and 5 follow quickly. Step 4 sets it to 90 s before steps 3 and 2. Step 2
			// sets it to 1.5 s before the boss spawns.
			if(countNextCreateDelay > countNextCreateTime && actionStatus > 0){
				if(actionStatus == 8){
					// Index 12 means createEyesBallMonsterPoint needs at least 13 entries.
					Instantiate(eyesBallMonster_Blue , createEyesBallMonsterPoint[12].position , transform.rotation);
				}
				else if(actionStatus == 7){
					countNextCreateTime = 0.5f;
					fallingDownStoneAttack[0].GetComponent<StoneDownAttack>().isON = true;
					fallingDownStoneAttack[3].GetComponent<StoneDownAttack>().isON = true;
				}
				else if(actionStatus == 6){
					fallingDownStoneAttack[1].GetComponent<StoneDownAttack>().isON = true;
					fallingDownStoneAttack[4].GetComponent<StoneDownAttack>().isON = true;
				}
				else if(actionStatus == 5){
					fallingDownStoneAttack[2].GetComponent<StoneDownAttack>().isON = true;
					fallingDownStoneAttack[5].GetComponent<StoneDownAttack>().isON = true;
				}
				else if(actionStatus == 4){
					countNextCreateTime = 90f;
					Instantiate(eyesBallMonster_Blue , createEyesBallMonsterPoint[3].position , transform.rotation);
					Instantiate(eyesBallMonster_Blue , createEyesBallMonsterPoint[5].position , transform.rotation);
					Instantiate(eyesBallMonster_Blue , createEyesBallMonsterPoint[10].position , transform.rotation);
				}
				else if(actionStatus == 3){
					Instantiate(eyesBallMonster_Blue , createEyesBallMonsterPoint[4].position , transform.rotation);
					Instantiate(eyesBallMonster_Blue , createEyesBallMonsterPoint[9].position , transform.rotation);
					Instantiate(eyesBallMonster_Blue , createEyesBallMonsterPoint[11].position , transform.rotation);
				}
				else if(actionStatus == 2){
					countNextCreateTime = 1.5f;
					Instantiate(eyesBallMiniBossSound);
				}
				else if(actionStatus == 1){
					Instantiate(eyesBallMiniBoss , createEyesBallMonsterPoint[12].position , transform.rotation);
					lastStoneDown[0].GetComponent<StoneDown>().isON = true;
				}
				countNextCreateDelay = 0f;
				actionStatus--;
			}
			else if(actionStatus <= 0){
				// This branch runs every frame, queuing another FinishCreate each time until the
				// first one destroys the object.
				Invoke("FinishCreate" , 0.5f);
			}
		}
	}
	private void FinishCreate(){
		Destroy(gameObject);
	}
	void OnTriggerEnter2D(Collider2D ifTouch){
		// When both players are alive, activation waits until the entering player's partner is
		// already to the right of this trigger, and spawners are only switched off. Otherwise, the
		// first touch activates and the spawners are destroyed.
		if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0)
		{
			if(ifTouch.name == "Player" && firstTime && FindObjectOfType<Player2P>().transform.position.x > transform.position.x || ifTouch.name == "Player2P" && firstTime && FindObjectOfType<Player>().transform.position.x > transform.position.x){
				firstTime = false;
				isON = true;
				if (FindObjectsOfType<CameraControllerState7>().Length >= 1)
				{
					FindObjectOfType<CameraControllerState7>().isFollowing = false;
				}
				// Every object tagged EnemyCreator must carry an AlienRunnerCreator.
				turnOffCreator = GameObject.FindGameObjectsWithTag("EnemyCreator");
				foreach(GameObject i in turnOffCreator){
					i.GetComponent<AlienRunnerCreator>().isON = false;
				}
				for(int i=0;i<activeList.Length;i++){
					activeList[i].active = true;
				}
			}
		}
		else if(ifTouch.name == "Player" && firstTime || ifTouch.name == "Player2P" && firstTime){
			firstTime = false;
			isON = true;
			if (FindObjectsOfType<CameraControllerState7>().Length >= 1)
			{
				FindObjectOfType<CameraControllerState7>().isFollowing = false;
			}
			turnOffCreator = GameObject.FindGameObjectsWithTag("EnemyCreator");
			foreach(GameObject i in turnOffCreator){
				Destroy(i.GetComponent<AlienRunnerCreator>().gameObject);
			}
			for(int i=0;i<activeList.Length;i++){
				activeList[i].active = true;
			}
		}
	}
}
