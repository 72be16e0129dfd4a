/*
 * Runs a scripted mini-boss ambush: a player's entry halts camera following, switches on
 * activeList and silences the enemy creators. Then it counts actionStatus down from its inspector
 * value, one step every countNextCreateTime seconds, spawning eyesBallMonster_Yellow and
 * weaponSupport prefabs, starting falling stones and finally the StoneDown objects. At zero it
 * restarts the creators and destroys itself half a second later.
 */
using UnityEngine;

public class s7_MiniBoss1_StartTrigger : MonoBehaviour {

	public bool isON;
	private bool firstTime;
	public int actionStatus;
	public GameObject eyesBallMonster_Yellow;
	public Transform[] createEyesBallMonsterPoint;
	public GameObject[] fallingDownStoneAttack;
	public GameObject[] lastStoneDown;
	public GameObject[] weaponSupport;
	public float countNextCreateDelay;
	public float countNextCreateTime;
	private GameObject[] turnOffCreator;
	public GameObject[] activeList;

	void Start () {
		// Starting 3 s short of the interval makes the first step fire 3 s after activation; with
		// an interval of 5 the delay starts at 2.
		countNextCreateDelay = countNextCreateTime - 3;
		firstTime = true;
	}

	void Update () {
		if(isON){
			countNextCreateDelay += Time.deltaTime;

			// Each step runs on the value before the decrement; values above 16 match no branch
			// and only add waiting. The indexes below need 7 spawn points, 15 falling stones, 2
			// weaponSupport and 6 lastStoneDown entries.
			if(countNextCreateDelay > countNextCreateTime && actionStatus > 0){
				if(actionStatus == 16){
					Instantiate(eyesBallMonster_Yellow, createEyesBallMonsterPoint[0].position, transform.rotation);
					Instantiate(eyesBallMonster_Yellow, createEyesBallMonsterPoint[3].position, transform.rotation);
				}
				else if(actionStatus == 15){
					Instantiate(eyesBallMonster_Yellow, createEyesBallMonsterPoint[1].position, transform.rotation);
					Instantiate(eyesBallMonster_Yellow, createEyesBallMonsterPoint[4].position, transform.rotation);
				}
				else if(actionStatus == 14){
					Instantiate(eyesBallMonster_Yellow, createEyesBallMonsterPoint[2].position, transform.rotation);
					Instantiate(eyesBallMonster_Yellow, createEyesBallMonsterPoint[5].position, transform.rotation);
				}
				else if(actionStatus == 13){
					// A new interval governs the wait after its step: 1.35 s from here, 1 s from
					// step 9, 90 s between steps 3 and 2, and 2.1 s before step 1.
					countNextCreateTime = 1.35f;
					fallingDownStoneAttack[0].GetComponent<StoneDownAttack>().isON = true;
					fallingDownStoneAttack[1].GetComponent<StoneDownAttack>().isON = true;
					Instantiate(weaponSupport[0], createEyesBallMonsterPoint[6].position, transform.rotation);
					Instantiate(weaponSupport[1], createEyesBallMonsterPoint[6].position, transform.rotation);
				}
				else if(actionStatus == 12){
					fallingDownStoneAttack[2].GetComponent<StoneDownAttack>().isON = true;
					fallingDownStoneAttack[3].GetComponent<StoneDownAttack>().isON = true;
				}
				else if(actionStatus == 11){
					fallingDownStoneAttack[4].GetComponent<StoneDownAttack>().isON = true;
				}
				else if(actionStatus == 10){
					fallingDownStoneAttack[5].GetComponent<StoneDownAttack>().isON = true;
					fallingDownStoneAttack[6].GetComponent<StoneDownAttack>().isON = true;
				}
				else if(actionStatus == 9){
					countNextCreateTime = 1;
					fallingDownStoneAttack[7].GetComponent<StoneDownAttack>().isON = true;
				}
				else if(actionStatus == 8){
					fallingDownStoneAttack[8].GetComponent<StoneDownAttack>().isON = true;
				}
				else if(actionStatus == 7){
					fallingDownStoneAttack[9].GetComponent<StoneDownAttack>().isON = true;
				}
				else if(actionStatus == 6){
					fallingDownStoneAttack[10].GetComponent<StoneDownAttack>().isON = true;

					Instantiate(weaponSupport[0], createEyesBallMonsterPoint[6].position, transform.rotation);
					Instantiate(weaponSupport[1], createEyesBallMonsterPoint[6].position, transform.rotation);
				}
				else if(actionStatus == 5){
					fallingDownStoneAttack[11].GetComponent<StoneDownAttack>().isON = true;
				}
				else if(actionStatus == 4){
					fallingDownStoneAttack[12].GetComponent<StoneDownAttack>().isON = true;
					fallingDownStoneAttack[13].GetComponent<StoneDownAttack>().isON = true;
				}
				else if(actionStatus == 3){
					countNextCreateTime = 90;
					fallingDownStoneAttack[14].GetComponent<StoneDownAttack>().isON = true;
					Instantiate(eyesBallMonster_Yellow, createEyesBallMonsterPoint[2].position, transform.rotation);
					Instantiate(eyesBallMonster_Yellow, createEyesBallMonsterPoint[5].position, transform.rotation);
					Instantiate(eyesBallMonster_Yellow, createEyesBallMonsterPoint[6].position, transform.rotation);
				}
				else if(actionStatus == 2){
					countNextCreateTime = 2.1f;
					if(FindObjectsOfType<CameraControllerState7>().Length >= 1){
						FindObjectOfType<CameraControllerState7>().isFollowing = true;
					}
				}
				else if(actionStatus == 1){
					lastStoneDown[0].GetComponent<StoneDown>().isON = true;
					lastStoneDown[1].GetComponent<StoneDown>().isON = true;
					lastStoneDown[2].GetComponent<StoneDown>().isON = true;
					lastStoneDown[3].GetComponent<StoneDown>().isON = true;
					lastStoneDown[4].GetComponent<StoneDown>().isON = true;
					lastStoneDown[5].GetComponent<StoneDown>().isON = true;
				}


				countNextCreateDelay = 0;
				actionStatus = actionStatus - 1;
			}
			else if(actionStatus <= 0){
				// The list is normally cached at trigger time; FindGameObjectsWithTag returns only
				// active objects, so a search now would miss creators deactivated by the
				// two-player path.
				if(turnOffCreator == null){
					turnOffCreator = GameObject.FindGameObjectsWithTag("EnemyCreator");
				}
				// This runs every frame until destruction: a creator reactivated here is active
				// next frame and then gets isON set, so both trigger paths end with creators
				// running.
				foreach(GameObject turnOnCreator in turnOffCreator){
					if(turnOnCreator.activeSelf){
						turnOnCreator.GetComponent<AlienRunnerCreator>().isON = true;
					}
					turnOnCreator.active = true;
				}

				// Scheduled again each frame; the first call, 0.5 s after actionStatus reaches 0,
				// destroys the object.
				Invoke("FinishCreate", 0.5f);
			}
		}
	}

	//--------------------Function-----------------------
	void FinishCreate(){
		Destroy(gameObject);
	}

	void OnTriggerEnter2D(Collider2D ifTouch){
		// With two living players the ambush starts only once the other player is already right of
		// the trigger, and the creators are deactivated outright. If the other player lags,
		// nothing happens until a new entry.
		if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0){
			if(ifTouch.name == "Player" && firstTime && FindObjectOfType<Player2P>().transform.position.x > transform.position.x ||
				ifTouch.name == "Player2P" && firstTime && FindObjectOfType<Player>().transform.position.x > transform.position.x){
				firstTime = false;
				isON = true;
				if(FindObjectsOfType<CameraControllerState7>().Length >= 1){
					FindObjectOfType<CameraControllerState7>().isFollowing = false;
				}
				turnOffCreator = GameObject.FindGameObjectsWithTag("EnemyCreator");
				for(int numberLoop = 0; numberLoop < activeList.Length; numberLoop ++){
					activeList[numberLoop].active = true;
				}
				foreach(GameObject turnOffCreatorTag in turnOffCreator){
					turnOffCreatorTag.active = false;
				}
			}
		}
		else if(ifTouch.name == "Player" && firstTime || ifTouch.name == "Player2P" && firstTime){
			firstTime = false;
			isON = true;
			if(FindObjectsOfType<CameraControllerState7>().Length >= 1){
				FindObjectOfType<CameraControllerState7>().isFollowing = false;
			}
			turnOffCreator = GameObject.FindGameObjectsWithTag("EnemyCreator");
			for(int numberLoop = 0; numberLoop < activeList.Length; numberLoop ++){
				activeList[numberLoop].active = true;
			}
			foreach(GameObject turnOffCreatorTag in turnOffCreator){
				turnOffCreatorTag.GetComponent<AlienRunnerCreator>().isON = false;
			}
		}
	}
}
