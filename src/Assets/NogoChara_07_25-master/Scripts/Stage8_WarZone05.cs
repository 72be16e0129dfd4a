/*
 * Runs a timed sequence of monster waves in a walled arena. The sequence starts when the trailing
 * player walks into this object's trigger box. OnTriggerEnter2D arms it by setting isON, switching
 * on the walls and changing what the camera follows. Update then steps actionStatus from 0 to 9:
 * each step either waits on one shared timer for a single spawn burst, or runs paired left and
 * right wave timers until both sides report done. The Random*_Point helpers turn a random index
 * into a spawn point and instantiate a prefab there, while the weapon helpers move and launch
 * boxes already placed in the scene. The last step switches on the next triggers, destroys tagged
 * enemies and then destroys this object.
 */
using UnityEngine;

public class Stage8_WarZone05 : MonoBehaviour {

	/// <summary>
	/// This object's own trigger box; it is disabled once a player arms the sequence, so it cannot
	/// fire again.
	/// </summary>
	private BoxCollider2D mybox;
	public GameObject boss8_RoarSound;
	/// <summary>
	/// Lets the roar sound play only once in the final step; Start sets it true and the first roar
	/// clears it.
	/// </summary>
	private bool canRoar;

	/// <summary>
	/// Update does nothing until this is true. OnTriggerEnter2D sets it when a player enters;
	/// because it is public, it could also start true from the Inspector.
	/// </summary>
	public bool isON;
	/// <summary>
	/// Steps 1, 3 and 6 run on the paired left and right timers, and every other step runs on
	/// countCreatorMonsterDelay, so only one timer family advances in any frame.
	/// </summary>
	public int actionStatus;
	// 0 : action 1 - create big worm
	// 1 : action 2 - MiniUfo * 2
	// 2 : action 3 - create big worm
	// 3 : action 4 - MiniUfo + FlyWorm
	// 4 : action 5 - Slime Create
	// 5 : action 6 - create big worm
	// 6 : action 7 - MiniUfo + FlyWorm + Slime + Eyes + Demon
	// 7 : action 8 - Demon + Eyes + Slime + FlyWorm + MiniUfo
	// 8 : action 9 - create big worm * 2
	// 9 : action 10 - Roar & Clear
	// after Roar - Clear

	private float countCreatorMonsterDelay;
	/// <summary>
	/// Wait for the current single-timer step. The Inspector value only governs step 0, because
	/// later steps overwrite it before handing off: 15, 10, 10, 10, 15 and 30 seconds for steps 2,
	/// 4, 5, 7, 8 and 9.
	/// </summary>
	public float countCreatorMonsterTime;

	private float countCreateLDelay;
	/// <summary>
	/// Seconds between left waves; steps 0, 2 and 5 overwrite it before their paired step, so the
	/// Inspector value is not used during the sequence.
	/// </summary>
	public float countCreateLTime;

	private float countCreateRDelay;
	public float countCreateRTime;

	//createTime make creation times limit
	private int createTimeL;
	/// <summary>
	/// Waves left per side; each wave decrements it, and the side is marked done on the first frame
	/// it sits at zero.
	/// </summary>
	private int createTimeR;

	//CLear Flag
	private bool CL_Clear;
	/// <summary>
	/// Per-side done flags for the paired steps. The step only advances when both are set, and both
	/// are cleared on that same frame, so the next paired step starts from false.
	/// </summary>
	private bool CR_Clear;

	//Wall Trigger On1
	public BoxCollider2D[] wallOn;

	//big worms in scean have 3 worms ,hight up to down, left up to right
	public Transform[] bigWormCreatePoint;

	//demon must drtag a wall on floor,can't send fast,must set 5 wall or more
	public Transform[] demonCreatePointL;
	public Transform[] demonCreatePointR;

	//MiniUFO and Slime same point, one have demon drag & one is cube, must have wall
	public Transform[] miniUFOAndSlime_CreatePointTopL;
	public Transform[] miniUFOAndSlime_CreatePointTopR;

	//flyworm and eyes same place, must be UP not stick to wall
	public Transform[] flyWormAndEyesCreatePointL;
	public Transform[] flyWormAndEyesCreatePointR;

	//monsters prefabs
	public GameObject eyesMonsterYellow;
	public GameObject eyesMonsterBlue;
	public GameObject demon;
	public GameObject slime;
	public GameObject bigWorm;
	public GameObject flyWorm;
	public GameObject miniUFO;

	//Weapon Boxes L,R fly
	public Transform[] createWeaponBoxPointL;
	public Transform[] createWeaponBoxPointR;

	/// <summary>
	/// Index of the next scene weapon box to launch. Each launch advances it and nothing resets it,
	/// so weaponBoxL needs one entry per launch over the whole fight: 2+2+2+2+2+3+3+1 = 17 for a
	/// full run, and the same count applies to the right side.
	/// </summary>
	private int countWeaponL_Number;
	private int countWeaponR_Number;

	//weapon boxes list
	public GameObject[] weaponBoxL;
	public GameObject[] weaponBoxR;

	//open next trigger ,current trigger must be box collider , not CircleCollider2D
	public BoxCollider2D[] openNextTrigger;

	//active Camera List , active: follow R player; deActive: follow L player
	public GameObject[] activeList;
	public GameObject[] inActiveList;

	/// <summary>
	/// Zeroes the timers, flags and box indices; actionStatus and the public wait times keep their
	/// Inspector values.
	/// </summary>
	void Start () {
		mybox = GetComponent<BoxCollider2D>();

		countCreatorMonsterDelay = 0;
		countCreateLDelay = 0;
		countCreateRDelay = 0;

		CL_Clear = false;
		CR_Clear = false;

		countWeaponL_Number = 0;
		countWeaponR_Number = 0;

		canRoar = true;
	
	}
	
	
	/// <summary>
	/// Each branch tests its timer, fires its spawns, sets up the next step's timers and then
	/// changes actionStatus, so a step's setup always happens inside the step before it.
	/// </summary>
	void Update () {
		if(isON){
			if(actionStatus == 0 || actionStatus == 2 || actionStatus == 4 || actionStatus == 5 || actionStatus == 7  || actionStatus == 8 || actionStatus == 9){
				// This timer does not advance during steps 1, 3 and 6, and each single-timer spawn
				// zeroes it, so a single step that follows a paired step waits its full time from
				// the moment the paired step ends.
				countCreatorMonsterDelay += Time.deltaTime;
			}else if(actionStatus == 1 || actionStatus == 3 || actionStatus == 6){
				// Both side timers run together; negative start values set by the previous step
				// delay each side's first wave.
				countCreateLDelay += Time.deltaTime;
				countCreateRDelay += Time.deltaTime;
			}
			//action1
			if(actionStatus == 0){
				if(countCreatorMonsterDelay > countCreatorMonsterTime){
					countCreatorMonsterDelay = 0;
					// First burst after arming: one big worm at the second worm point, after the
					// Inspector wait.
					Instantiate(bigWorm,bigWormCreatePoint[1].position,bigWormCreatePoint[1].rotation); 

					// Negative starts stagger the sides. With a 7 s interval, the first left wave
					// comes after 10.5 s and the first right wave after 14 s; each side then
					// repeats every 7 s for 4 waves.
					countCreateLDelay = -3.5f;
					countCreateRDelay = -7f;
					countCreateLTime = 7;
					countCreateRTime = 7;
					createTimeL = 4;
					createTimeR = 4;
					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));

					System.GC.Collect();
					actionStatus = 1;
				}
			//action2
			}else if(actionStatus == 1){
				// The interval test comes first, so once createTimeL reaches 0 the next frame
				// falls into the else branch and marks the left side done. A side with waves left
				// never sets its flag.
				if(countCreateLDelay > countCreateLTime && createTimeL > 0){
					RandomMiniUFO_PointL(Random.Range(0,8));
					RandomMiniUFO_PointL(Random.Range(0,8));

					countCreateLDelay = 0;
					createTimeL --;


				}else if(createTimeL <= 0){
					CL_Clear = true;
				}

				if(countCreateRDelay > countCreateRTime && createTimeR > 0){
					RandomMiniUFO_PointR(Random.Range(0,8));
					RandomMiniUFO_PointR(Random.Range(0,8));
					
					countCreateRDelay = 0;
					createTimeR --;

					
				}else if(createTimeR <= 0){
					CR_Clear = true;
				}


				// The slower side decides when step 2 begins; here that is the right side, which
				// starts 3.5 s later.
				if(CL_Clear && CR_Clear){
					CL_Clear = false;
					CR_Clear = false;

					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));

					countCreatorMonsterTime = 15;
					System.GC.Collect();
					actionStatus = 2;
				}
			//action3
			}else if(actionStatus == 2){
				if(countCreatorMonsterDelay > countCreatorMonsterTime){
					countCreatorMonsterDelay = 0;
					// Uses the first big worm point; countCreatorMonsterTime was set to 15 when
					// step 1 ended.
					Instantiate(bigWorm,bigWormCreatePoint[0].position,bigWormCreatePoint[0].rotation); 
					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));

					// The first right wave comes after 8 s and the first left wave after 11 s,
					// then each side repeats every 6 s for 9 waves.
					countCreateLDelay = -5;
					countCreateRDelay = -2f;
					countCreateLTime = 6;
					countCreateRTime = 6;
					createTimeL = 9;
					createTimeR = 9;

					actionStatus = 3;
				}
			//action4
			}else if(actionStatus == 3){
				if(countCreateLDelay > countCreateLTime && createTimeL > 0){
					// With 9 waves, counts 9 and 8 send a MiniUFO and counts 7 down to 1 send a
					// FlyWorm, so each side gets 2 UFOs and then 7 fly worms.
					if(createTimeL > 7){
						RandomMiniUFO_PointL(Random.Range(0,5));
					}else{
						RandomFlyWorm_PointL(Random.Range(0,8));
					}
					
					countCreateLDelay = 0f;
					createTimeL --;
					
				}else if(createTimeL <= 0){
					CL_Clear = true;
				}
				
				if(countCreateRDelay > countCreateRTime && createTimeR > 0){
					if(createTimeR > 7){
						RandomMiniUFO_PointR(Random.Range(0,5));
					}else{
						RandomFlyWorm_PointR(Random.Range(0,8));
					}
					
					countCreateRDelay = 0f;
					createTimeR --;
					
					
				}else if(createTimeR <= 0){
					CR_Clear = true;
				}
				
				
				// The next single step waits 10 s from here, because countCreatorMonsterDelay was
				// zeroed at step 2's spawn and has not advanced since.
				if(CL_Clear && CR_Clear){
					CL_Clear = false;
					CR_Clear = false;
					
					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));
					
					countCreatorMonsterTime = 10f;
					actionStatus = 4;
				}
			//action5
			}else if(actionStatus == 4){
				if(countCreatorMonsterDelay > countCreatorMonsterTime){
					countCreatorMonsterDelay = 0;
					// Four slimes at fixed points, the first and fifth top points on each side,
					// rather than random ones.
					Instantiate(slime,miniUFOAndSlime_CreatePointTopL[0].position,miniUFOAndSlime_CreatePointTopL[0].rotation); 
					Instantiate(slime,miniUFOAndSlime_CreatePointTopL[4].position,miniUFOAndSlime_CreatePointTopL[4].rotation); 
					Instantiate(slime,miniUFOAndSlime_CreatePointTopR[0].position,miniUFOAndSlime_CreatePointTopR[0].rotation); 
					Instantiate(slime,miniUFOAndSlime_CreatePointTopR[4].position,miniUFOAndSlime_CreatePointTopR[4].rotation); 

					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));

					countCreatorMonsterTime = 10;
					actionStatus = 5;
				}
			//action6
			}else if(actionStatus == 5){
				if(countCreatorMonsterDelay > countCreatorMonsterTime){
					countCreatorMonsterDelay = 0;
					Instantiate(bigWorm,bigWormCreatePoint[0].position,bigWormCreatePoint[0].rotation); 

					// Three boxes per side here instead of two, ahead of the longest paired step.
					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));

					// Both sides start together: the first wave comes after 9 s, then every 4 s
					// for 15 waves.
					countCreateLDelay = -5;
					countCreateRDelay = -5;
					countCreateLTime = 4;
					countCreateRTime = 4;
					createTimeL = 15;
					createTimeR = 15;
					actionStatus = 6;
				}
			//action7
			}else if(actionStatus == 6){
				if(countCreateLDelay > countCreateLTime && createTimeL > 0){
					// Traced by remaining count: 15 and 13 FlyWorm; 14 and 12 MiniUFO; 11 matches
					// no branch and spawns nothing; 10 and 5 Slime; 9 to 6 Demon; 4 and 2 yellow
					// Eyes; 3 blue Eyes; 1 FlyWorm. The != 1 tests keep the last wave out of the
					// blue Eyes branch.
					if(createTimeL > 11 && createTimeL % 2 == 0){
						RandomMiniUFO_PointL(Random.Range(0,5));
					}else if(createTimeL > 11 && createTimeL % 2 != 0){
						RandomFlyWorm_PointL(Random.Range(0,8));
					}else if(createTimeL > 4 && createTimeL < 11 && createTimeL % 5 == 0){
						RandomSlime_PointL(Random.Range(0,5));
					}else if(createTimeL > 4 && createTimeL < 11 && createTimeL % 5 != 0){
						RandomDemon_PointL(Random.Range(0,2));
					}else if(createTimeL < 5 && createTimeL % 2 == 0 && createTimeL != 1){
						RandomEyesYellow_PointL(Random.Range(0,8));
					}else if(createTimeL < 5 && createTimeL % 2 != 0 && createTimeL != 1){
						RandomEyesBlue_PointL(Random.Range(0,8));
					}else if(createTimeL == 1){
						RandomFlyWorm_PointL(Random.Range(0,8));
					}

					
					countCreateLDelay = 0;
					createTimeL --;
					
					
				}else if(createTimeL <= 0){
					CL_Clear = true;
				}
				
				// The right side follows the same count-to-monster table as the left.
				if(countCreateRDelay > countCreateRTime && createTimeR > 0){
					if(createTimeR > 11 && createTimeR % 2 == 0){
						RandomMiniUFO_PointR(Random.Range(0,5));
					}else if(createTimeR > 11 && createTimeR % 2 != 0){
						RandomFlyWorm_PointR(Random.Range(0,8));
					}else if(createTimeR > 4 && createTimeR < 11 && createTimeR % 5 == 0){
						RandomSlime_PointR(Random.Range(0,5));
					}else if(createTimeR > 4 && createTimeR < 11 && createTimeR % 5 != 0){
						RandomDemon_PointR(Random.Range(0,2));
					}else if(createTimeR < 5 && createTimeR % 2 == 0  && createTimeR != 1){
						RandomEyesYellow_PointR(Random.Range(0,8));
					}else if(createTimeR < 5 && createTimeR % 2 != 0 && createTimeR != 1){
						RandomEyesBlue_PointR(Random.Range(0,8));
					}else if(createTimeR == 1){
						RandomFlyWorm_PointR(Random.Range(0,8));
					}
					
					countCreateRDelay = 0;
					createTimeR --;
					
					
				}else if(createTimeR <= 0){
					CR_Clear = true;
				}
				
				
				if(CL_Clear && CR_Clear){
					CL_Clear = false;
					CR_Clear = false;
					
					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));

					countCreatorMonsterTime = 10f;
					actionStatus = 7;
				}
			//action8
			}else if(actionStatus == 7){
				// One burst with one of each small monster type per side, plus one weapon box per
				// side.
				if(countCreatorMonsterDelay > countCreatorMonsterTime){
					countCreatorMonsterDelay = 0;
					
					RandomDemon_PointL(Random.Range(0,2));
					RandomDemon_PointR(Random.Range(0,2));

					RandomEyesYellow_PointL(Random.Range(0,8));
					RandomEyesYellow_PointR(Random.Range(0,8));
					RandomEyesBlue_PointL(Random.Range(0,8));
					RandomEyesBlue_PointR(Random.Range(0,8));

					RandomSlime_PointL(Random.Range(0,5));
					RandomSlime_PointR(Random.Range(0,5));
					RandomFlyWorm_PointL(Random.Range(0,5));
					RandomFlyWorm_PointR(Random.Range(0,5));
					RandomMiniUFO_PointL(Random.Range(0,8));
					RandomMiniUFO_PointR(Random.Range(0,8));

					RandomWeaponPointL(Random.Range(0,5));
					RandomWeaponPointR(Random.Range(0,5));

					countCreatorMonsterTime = 15;
					actionStatus = 8;
				}
			}else if(actionStatus == 8){
				// Two big worms at once; the limit then becomes 30 s for the final step.
				if(countCreatorMonsterDelay > countCreatorMonsterTime){
					countCreatorMonsterDelay = 0;
					Instantiate(bigWorm,bigWormCreatePoint[0].position,bigWormCreatePoint[0].rotation); 
					Instantiate(bigWorm,bigWormCreatePoint[1].position,bigWormCreatePoint[1].rotation); 


					countCreatorMonsterTime = 30;
					actionStatus = 9;
				}
			}else if(actionStatus == 9){
				// At half the limit (15 s with the value set in step 8) the roar plays once.
				// Because this is an if/else, the clear check is skipped on the frame the roar
				// fires.
				if(countCreatorMonsterDelay > countCreatorMonsterTime/2 && canRoar){
					Instantiate(boss8_RoarSound);
					canRoar = false;
				}else if(countCreatorMonsterDelay > countCreatorMonsterTime || FindObjectsOfType<BigWorm>().Length <= 0){





					// The step ends at the 30 s limit or as soon as no BigWorm remains. If the
					// worms die before 15 s, the clear runs without the roar.
					countCreatorMonsterDelay = 0;
					for(int i = 0; i < activeList.Length; i++){
						// Switches on the objects tied to the right-follow camera state.
						activeList[i].active = true;
					}
					for(int j = 0; j < openNextTrigger.Length; j++){
						// Enables the next triggers in trigger mode.
						openNextTrigger[j].enabled = true;
						openNextTrigger[j].isTrigger = true;
					}

					// Destroys every object tagged Enemy that still exists, including spawns from
					// earlier steps.
					GameObject[] enemyList = GameObject.FindGameObjectsWithTag("Enemy");
					foreach (GameObject current in enemyList){
							Destroy(current);
					}

					// Counterpart of setting isFollowingL to false when the sequence was armed.
					FindObjectOfType<CameraControllerState8>().isFollowingR = true;

					// Destroying this object stops Update, so the clear block runs once.
					Destroy(gameObject);

				}

			}

		}

	
	}

	//WeaponBox Position
	void RandomWeaponPointL(int randomNumber){
		// Indexes 0 to 4 pick a launch point. Any other value leaves the box where it is, but the
		// box is still launched and the index still advances.
		switch(randomNumber){
		case 0:
			weaponBoxL[countWeaponL_Number].transform.position = createWeaponBoxPointL[0].position;
			break;
		case 1:
			weaponBoxL[countWeaponL_Number].transform.position = createWeaponBoxPointL[1].position;
			break;
		case 2:
			weaponBoxL[countWeaponL_Number].transform.position = createWeaponBoxPointL[2].position;
			break;
		case 3:
			weaponBoxL[countWeaponL_Number].transform.position = createWeaponBoxPointL[3].position;
			break;
		case 4:
			weaponBoxL[countWeaponL_Number].transform.position = createWeaponBoxPointL[4].position;
			break;
		}
		// Launch settings read by WeaponBox: left boxes get +6.5 and right boxes -6.5.
		weaponBoxL[countWeaponL_Number].GetComponent<WeaponBox>().startFLY = true;
		weaponBoxL[countWeaponL_Number].GetComponent<WeaponBox>().boxMoveSpeed = 6.5f;
		countWeaponL_Number ++;
	}
	void RandomWeaponPointR(int randomNumber){
		switch(randomNumber){
		case 0:
			weaponBoxR[countWeaponR_Number].transform.position = createWeaponBoxPointR[0].position;
			break;
		case 1:
			weaponBoxR[countWeaponR_Number].transform.position = createWeaponBoxPointR[1].position;
			break;
		case 2:
			weaponBoxR[countWeaponR_Number].transform.position = createWeaponBoxPointR[2].position;
			break;
		case 3:
			weaponBoxR[countWeaponR_Number].transform.position= createWeaponBoxPointR[3].position;
			break;
		case 4:
			weaponBoxR[countWeaponR_Number].transform.position = createWeaponBoxPointR[4].position;
			break;
		}
		weaponBoxR[countWeaponR_Number].GetComponent<WeaponBox>().startFLY = true;
		weaponBoxR[countWeaponR_Number].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;
		countWeaponR_Number ++;
	}

	//MiniUFO Position
	void RandomMiniUFO_PointL(int randomNumber){
		// Only indexes 0 to 4 spawn. Other values fall through the switch, so a caller passing
		// Random.Range(0,8) gets no UFO for 5, 6 or 7.
		switch(randomNumber){
		case 0:
			Instantiate(miniUFO,miniUFOAndSlime_CreatePointTopL[0].position,miniUFOAndSlime_CreatePointTopL[0].rotation);

			break;
		case 1:
			Instantiate(miniUFO,miniUFOAndSlime_CreatePointTopL[1].position,miniUFOAndSlime_CreatePointTopL[1].rotation);

			break;
		case 2:
			Instantiate(miniUFO,miniUFOAndSlime_CreatePointTopL[2].position,miniUFOAndSlime_CreatePointTopL[2].rotation);

			break;
		case 3:
			Instantiate(miniUFO,miniUFOAndSlime_CreatePointTopL[3].position,miniUFOAndSlime_CreatePointTopL[3].rotation);

			break;
		case 4:
			Instantiate(miniUFO,miniUFOAndSlime_CreatePointTopL[4].position,miniUFOAndSlime_CreatePointTopL[4].rotation);

			break;
		}
	}
	void RandomMiniUFO_PointR(int randomNumber){
		switch(randomNumber){
		case 0:
			Instantiate(miniUFO,miniUFOAndSlime_CreatePointTopR[0].position,miniUFOAndSlime_CreatePointTopR[0].rotation);

			break;
		case 1:
			Instantiate(miniUFO,miniUFOAndSlime_CreatePointTopR[1].position,miniUFOAndSlime_CreatePointTopR[1].rotation);

			break;
		case 2:
			Instantiate(miniUFO,miniUFOAndSlime_CreatePointTopR[2].position,miniUFOAndSlime_CreatePointTopR[2].rotation);

			break;
		case 3:
			Instantiate(miniUFO,miniUFOAndSlime_CreatePointTopR[3].position,miniUFOAndSlime_CreatePointTopR[3].rotation);

			break;
		case 4:
			Instantiate(miniUFO,miniUFOAndSlime_CreatePointTopR[4].position,miniUFOAndSlime_CreatePointTopR[4].rotation);

			break;
		}
	}

	//Slime Position
	void RandomSlime_PointL(int randomNumber){
		// Shares the top points with MiniUFO; indexes 0 to 4 spawn and other values spawn nothing.
		switch(randomNumber){
		case 0:
			Instantiate(slime,miniUFOAndSlime_CreatePointTopL[0].position,miniUFOAndSlime_CreatePointTopL[0].rotation);
			
			break;
		case 1:
			Instantiate(slime,miniUFOAndSlime_CreatePointTopL[1].position,miniUFOAndSlime_CreatePointTopL[1].rotation);
			
			break;
		case 2:
			Instantiate(slime,miniUFOAndSlime_CreatePointTopL[2].position,miniUFOAndSlime_CreatePointTopL[2].rotation);
			
			break;
		case 3:
			Instantiate(slime,miniUFOAndSlime_CreatePointTopL[3].position,miniUFOAndSlime_CreatePointTopL[3].rotation);
			
			break;
		case 4:
			Instantiate(slime,miniUFOAndSlime_CreatePointTopL[4].position,miniUFOAndSlime_CreatePointTopL[4].rotation);
			
			break;
		}
	}
	void RandomSlime_PointR(int randomNumber){
		switch(randomNumber){
		case 0:
			Instantiate(slime,miniUFOAndSlime_CreatePointTopR[0].position,miniUFOAndSlime_CreatePointTopR[0].rotation);
			
			break;
		case 1:
			Instantiate(slime,miniUFOAndSlime_CreatePointTopR[1].position,miniUFOAndSlime_CreatePointTopR[1].rotation);
			
			break;
		case 2:
			Instantiate(slime,miniUFOAndSlime_CreatePointTopR[2].position,miniUFOAndSlime_CreatePointTopR[2].rotation);
			
			break;
		case 3:
			Instantiate(slime,miniUFOAndSlime_CreatePointTopR[3].position,miniUFOAndSlime_CreatePointTopR[3].rotation);
			
			break;
		case 4:
			Instantiate(slime,miniUFOAndSlime_CreatePointTopR[4].position,miniUFOAndSlime_CreatePointTopR[4].rotation);
			
			break;
		}
	}

	//FlyWorm Position
	void RandomFlyWorm_PointL(int randomNumber){
		// Uses eight points, so flyWormAndEyesCreatePointL needs at least eight entries; indexes
		// outside 0 to 7 spawn nothing.
		switch(randomNumber){
		case 0:
			Instantiate(flyWorm,flyWormAndEyesCreatePointL[0].position,flyWormAndEyesCreatePointL[0].rotation);

			break;
		case 1:
			Instantiate(flyWorm,flyWormAndEyesCreatePointL[1].position,flyWormAndEyesCreatePointL[1].rotation);

			break;
		case 2:
			Instantiate(flyWorm,flyWormAndEyesCreatePointL[2].position,flyWormAndEyesCreatePointL[2].rotation);

			break;
		case 3:
			Instantiate(flyWorm,flyWormAndEyesCreatePointL[3].position,flyWormAndEyesCreatePointL[3].rotation);

			break;
		case 4:
			Instantiate(flyWorm,flyWormAndEyesCreatePointL[4].position,flyWormAndEyesCreatePointL[4].rotation);

			break;
		case 5:
			Instantiate(flyWorm,flyWormAndEyesCreatePointL[5].position,flyWormAndEyesCreatePointL[5].rotation);

			break;
		case 6:
			Instantiate(flyWorm,flyWormAndEyesCreatePointL[6].position,flyWormAndEyesCreatePointL[6].rotation);

			break;
		case 7:
			Instantiate(flyWorm,flyWormAndEyesCreatePointL[7].position,flyWormAndEyesCreatePointL[7].rotation);

			break;
		}
	}
	void RandomFlyWorm_PointR(int randomNumber){
		switch(randomNumber){
		case 0:
			Instantiate(flyWorm,flyWormAndEyesCreatePointR[0].position,flyWormAndEyesCreatePointR[0].rotation);

			break;
		case 1:
			Instantiate(flyWorm,flyWormAndEyesCreatePointR[1].position,flyWormAndEyesCreatePointR[1].rotation);

			break;
		case 2:
			Instantiate(flyWorm,flyWormAndEyesCreatePointR[2].position,flyWormAndEyesCreatePointR[2].rotation);

			break;
		case 3:
			Instantiate(flyWorm,flyWormAndEyesCreatePointR[3].position,flyWormAndEyesCreatePointR[3].rotation);

			break;
		case 4:
			Instantiate(flyWorm,flyWormAndEyesCreatePointR[4].position,flyWormAndEyesCreatePointR[4].rotation);

			break;
		case 5:
			Instantiate(flyWorm,flyWormAndEyesCreatePointR[5].position,flyWormAndEyesCreatePointR[5].rotation);

			break;
		case 6:
			Instantiate(flyWorm,flyWormAndEyesCreatePointR[6].position,flyWormAndEyesCreatePointR[6].rotation);

			break;
		case 7:
			Instantiate(flyWorm,flyWormAndEyesCreatePointR[7].position,flyWormAndEyesCreatePointR[7].rotation);

			break;
		}
	}

	//EyesMonster Position - Yellow
	void RandomEyesYellow_PointL(int randomNumber){
		// Same eight points as the fly worm, with the yellow Eyes prefab.
		switch(randomNumber){
		case 0:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointL[0].position,flyWormAndEyesCreatePointL[0].rotation);
			
			break;
		case 1:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointL[1].position,flyWormAndEyesCreatePointL[1].rotation);
			
			break;
		case 2:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointL[2].position,flyWormAndEyesCreatePointL[2].rotation);
			
			break;
		case 3:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointL[3].position,flyWormAndEyesCreatePointL[3].rotation);
			
			break;
		case 4:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointL[4].position,flyWormAndEyesCreatePointL[4].rotation);
			
			break;
		case 5:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointL[5].position,flyWormAndEyesCreatePointL[5].rotation);
			
			break;
		case 6:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointL[6].position,flyWormAndEyesCreatePointL[6].rotation);
			
			break;
		case 7:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointL[7].position,flyWormAndEyesCreatePointL[7].rotation);
			
			break;
		}
	}
	void RandomEyesYellow_PointR(int randomNumber){
		switch(randomNumber){
		case 0:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointR[0].position,flyWormAndEyesCreatePointR[0].rotation);
			
			break;
		case 1:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointR[1].position,flyWormAndEyesCreatePointR[1].rotation);
			
			break;
		case 2:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointR[2].position,flyWormAndEyesCreatePointR[2].rotation);
			
			break;
		case 3:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointR[3].position,flyWormAndEyesCreatePointR[3].rotation);
			
			break;
		case 4:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointR[4].position,flyWormAndEyesCreatePointR[4].rotation);
			
			break;
		case 5:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointR[5].position,flyWormAndEyesCreatePointR[5].rotation);
			
			break;
		case 6:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointR[6].position,flyWormAndEyesCreatePointR[6].rotation);
			
			break;
		case 7:
			Instantiate(eyesMonsterYellow,flyWormAndEyesCreatePointR[7].position,flyWormAndEyesCreatePointR[7].rotation);
			
			break;
		}
	}

	//EyesMonster Position - Blue
	void RandomEyesBlue_PointL(int randomNumber){
		// Same eight points as the fly worm, with the blue Eyes prefab.
		switch(randomNumber){
		case 0:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointL[0].position,flyWormAndEyesCreatePointL[0].rotation);
			
			break;
		case 1:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointL[1].position,flyWormAndEyesCreatePointL[1].rotation);
			
			break;
		case 2:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointL[2].position,flyWormAndEyesCreatePointL[2].rotation);
			
			break;
		case 3:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointL[3].position,flyWormAndEyesCreatePointL[3].rotation);
			
			break;
		case 4:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointL[4].position,flyWormAndEyesCreatePointL[4].rotation);
			
			break;
		case 5:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointL[5].position,flyWormAndEyesCreatePointL[5].rotation);
			
			break;
		case 6:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointL[6].position,flyWormAndEyesCreatePointL[6].rotation);
			
			break;
		case 7:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointL[7].position,flyWormAndEyesCreatePointL[7].rotation);
			
			break;
		}
	}
	void RandomEyesBlue_PointR(int randomNumber){
		switch(randomNumber){
		case 0:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointR[0].position,flyWormAndEyesCreatePointR[0].rotation);
			
			break;
		case 1:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointR[1].position,flyWormAndEyesCreatePointR[1].rotation);
			
			break;
		case 2:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointR[2].position,flyWormAndEyesCreatePointR[2].rotation);
			
			break;
		case 3:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointR[3].position,flyWormAndEyesCreatePointR[3].rotation);
			
			break;
		case 4:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointR[4].position,flyWormAndEyesCreatePointR[4].rotation);
			
			break;
		case 5:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointR[5].position,flyWormAndEyesCreatePointR[5].rotation);
			
			break;
		case 6:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointR[6].position,flyWormAndEyesCreatePointR[6].rotation);
			
			break;
		case 7:
			Instantiate(eyesMonsterBlue,flyWormAndEyesCreatePointR[7].position,flyWormAndEyesCreatePointR[7].rotation);
			
			break;
		}
	}

	//demon Position
	void RandomDemon_PointL(int randomNumber){
		// Values 0 and 1 spawn a demon from demonCreatePointL; other values spawn nothing.
		switch(randomNumber){
		case 0:
			Instantiate(demon,demonCreatePointL[0].position,demonCreatePointL[0].rotation);
			
			break;
		case 1:
			Instantiate(demon,demonCreatePointL[0].position,demonCreatePointL[0].rotation);
			
			break;
		}
	}
	void RandomDemon_PointR(int randomNumber){
		switch(randomNumber){
		case 0:
			Instantiate(demon,demonCreatePointR[0].position,demonCreatePointR[0].rotation);
			
			break;
		case 1:
			Instantiate(demon,demonCreatePointR[0].position,demonCreatePointR[0].rotation);
			
			break;
		}
	}


	/// <summary>
	/// With both players present and alive, only the one further left (smaller x) can arm the
	/// sequence, so a leading player passing through does nothing. With one player, or a dead
	/// partner, either one arms it on entry.
	/// </summary>
	void OnTriggerEnter2D(Collider2D ifTouch){

		// The Player2P count and both life checks choose the co-op path; if either player is dead,
		// control falls to the else branch at the end.
		if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0){
			
			if(ifTouch.name == "Player"){			
			if(FindObjectOfType<Player>().transform.position.x < FindObjectOfType<Player2P>().transform.position.x){
				
				isON = true;
				// Disabling this object's own box stops further trigger calls, so arming happens
				// once.
				mybox.enabled = false;
				mybox.isTrigger= false;
				
					// Switches on the arena wall colliders in trigger mode.
					for(int i = 0; i < wallOn.Length; i++){
						wallOn[i].enabled = true;
						wallOn[i].isTrigger = true;
					}
					// The camera stops following the left player, and the inActiveList objects are
					// switched off with it.
					FindObjectOfType<CameraControllerState8>().isFollowingL = false;

					for(int j = 0; j < inActiveList.Length; j++){
						inActiveList[j].active = false;
					}

			}
		}
			// Mirror of the Player case with the roles swapped.
			if(ifTouch.name == "Player2P"){
				if(FindObjectOfType<Player2P>().transform.position.x < FindObjectOfType<Player>().transform.position.x){
					
					isON = true;
					mybox.enabled = false;
					mybox.isTrigger= false;
					
					for(int i = 0; i < wallOn.Length; i++){
						wallOn[i].enabled = true;
						wallOn[i].isTrigger = true;
					}
					FindObjectOfType<CameraControllerState8>().isFollowingL = false;

					for(int j = 0; j < inActiveList.Length; j++){
						inActiveList[j].active = false;
					}
				}
			}


	}else if(ifTouch.name == "Player" || ifTouch.name == "Player2P"){

			// Single-player or partner-down path: there is no position check, so any entering
			// player arms the sequence.
			isON = true;
			mybox.enabled = false;
			mybox.isTrigger= false;
			
			for(int i = 0; i < wallOn.Length; i++){
				wallOn[i].enabled = true;
				wallOn[i].isTrigger = true;
			}
		FindObjectOfType<CameraControllerState8>().isFollowingL = false;

		for(int j = 0; j < inActiveList.Length; j++){
			inActiveList[j].active = false;
		}

	}
}
}
