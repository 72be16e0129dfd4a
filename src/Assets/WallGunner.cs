/*
 * Drives a wall-mounted turret enemy that stays closed until a player enters its detection circle,
 * then opens, aims at one of twelve shoot points facing the tracked player, and fires on three
 * staggered timers. Start sets hit points and fire intervals from the stored difficulty and
 * character choice. Each frame, Update picks which player to follow and samples the sensor
 * colliders. Before opening it calls ChangeToOpen, and after opening it calls ChangeShootPoint,
 * whose chosen point and angle are used by Shoot. Animate copies the same state flags to every
 * child Animator, and OnTriggerEnter2D applies damage only after OpenStatus has retagged the
 * object as Enemy.
 */
using UnityEngine;

public class WallGunner : MonoBehaviour {

	/// <summary>
	/// Remaining hit points, set by Start from the difficulty table; Update destroys the group once
	/// it reaches 0 or below.
	/// </summary>
	private int HP;
	public GameObject EnemyDie;
	public GameObject EnemyBullet;
	public GameObject groupDeath;
	public Transform ShootPoint0;
	public Transform ShootPoint1;
	public Transform ShootPoint2;
	public Transform ShootPoint3;
	public Transform ShootPoint4;
	public Transform ShootPoint5;
	public Transform ShootPoint6;
	public Transform ShootPoint7;
	public Transform ShootPoint8;
	public Transform ShootPoint9;
	public Transform ShootPoint10;
	public Transform ShootPoint11;
	/// <summary>
	/// Point that Shoot spawns bullets from; it stays unset until ChangeShootPoint has chosen a
	/// point.
	/// </summary>
	private Transform finalShootPoint;
	/// <summary>
	/// Detection circle checked while the turret is still closed; a player position inside it
	/// starts the opening sequence.
	/// </summary>
	public CircleCollider2D PlayerSensorRage;
	/// <summary>
	/// Aiming zones tested against the followed player after opening; zone N selects ShootPoint N
	/// and anglesRotChange[N] in ChangeShootPoint.
	/// </summary>
	public BoxCollider2D P0_SensorRage;
	public BoxCollider2D P1_SensorRage;
	public BoxCollider2D P2_SensorRage;
	public BoxCollider2D P3_SensorRage;
	public BoxCollider2D P4_SensorRage;
	public BoxCollider2D P5_SensorRage;
	public BoxCollider2D P6_SensorRage;
	public BoxCollider2D P7_SensorRage;
	public BoxCollider2D P8_SensorRage;
	public BoxCollider2D P9_SensorRage;
	public BoxCollider2D P10_SensorRage;
	public BoxCollider2D P11_SensorRage;
	/// <summary>
	/// Fallback circles consulted only when none of the zones on that side contain the target; they
	/// select point 3 on the left and point 9 on the right.
	/// </summary>
	public CircleCollider2D P3_LeftSensor;
	public CircleCollider2D  P9_RightSensor;

	/// <summary>
	/// Results of the detection-circle test for player 1 and player 2; they are refreshed only
	/// while seeYouNow is false.
	/// </summary>
	private bool sensorDone;
	/// <summary>
	/// Per-zone hit results for the followed player, recomputed every frame after opening.
	/// </summary>
	private bool P0Done;
	private bool P1Done;
	private bool P2Done;
	private bool P3Done;
	private bool P4Done;
	private bool P5Done;
	private bool P6Done;
	private bool P7Done;
	private bool P8Done;
	private bool P9Done;
	private bool P10Done;
	private bool P11Done;
	private bool sensorDone2P;
	/// <summary>
	/// True when the turret targets Player, false when it targets Player2P; TargetPosition,
	/// ChangeShootPoint and the sensor sampling in Update all read it.
	/// </summary>
	private bool follow1P;
	private bool P3_CircleDone;
	private bool P9_CircleDone;
	/// <summary>
	/// Becomes true only in OpenStatus; it switches Update from detection to aiming and firing.
	/// </summary>
	public bool seeYouNow;

	/// <summary>
	/// True during the 0.2 s gap between detection and OpenStatus, so the animators can play the
	/// opening state.
	/// </summary>
	private bool opening;

	/// <summary>
	/// Animator flags for the current aiming pose; ChangeShootPoint sets exactly one of them and
	/// clears the other eleven each time it picks a point.
	/// </summary>
	private bool P0;
	private bool P1;
	private bool P2;
	private bool P3;
	private bool P4;
	private bool P5;
	private bool P6;
	private bool P7;
	private bool P8;
	private bool P9;
	private bool P10;
	private bool P11;

	/// <summary>
	/// All Animators under this object, cached once in Start; Animate writes the same parameters to
	/// each one.
	/// </summary>
	private Animator[] animators;

	/// <summary>
	/// Accumulated time for the three fire timers; they start at 1 so the first shot comes sooner
	/// than a full interval.
	/// </summary>
	private float countshootDelay;
	private float countshootDelay2;
	private float countshootDelay3;
	/// <summary>
	/// Fire intervals in seconds; each is 0.2 s longer than the previous one, so the three timers
	/// fall out of step.
	/// </summary>
	private float countshootTime;
	private float countshootTime2;
	private float countshootTime3;
	/// <summary>
	/// Z angles per shoot point, read at indices 0 to 11, so the array must hold at least twelve
	/// entries.
	/// </summary>
	public float[] anglesRotChange;
	/// <summary>
	/// Bullet rotation built from anglesRotChange for the currently chosen shoot point.
	/// </summary>
	private Quaternion rotChange;
	// Use this for initialization
	void Start () {
		// Tuning applies only if a DontDestroyPlayerSelected object exists; if it is absent, or
		// difficultyStatus is outside 0 to 3, HP stays 0 and the first Update treats the turret as
		// destroyed.
		if (FindObjectsOfType (typeof(DontDestroyPlayerSelected)as System.Type).Length >= 1) {
			// Each difficulty level branches on selected: character 0 gets less turret HP and
			// slower fire than any other character. For example, at difficulty 1 with character 0,
			// HP is 10 and the intervals are 3, 3.2 and 3.4 s.
			if (FindObjectOfType (typeof(DontDestroyPlayerSelected) as System.Type).GetComponent<DontDestroyPlayerSelected> ().difficultyStatus == 2) {
				if (FindObjectOfType (typeof(DontDestroyPlayerSelected) as System.Type).GetComponent<DontDestroyPlayerSelected> ().selected == 0) {
					HP = 15;
					countshootTime = 2.4F;
					countshootTime2 = 2.6F;
					countshootTime3 = 2.8F;
				} else {
					HP = 18;
					countshootTime = 2.1F;
					countshootTime2 = 2.3F;
					countshootTime3 = 2.5F;
				}	
			} else if (FindObjectOfType (typeof(DontDestroyPlayerSelected) as System.Type).GetComponent<DontDestroyPlayerSelected> ().difficultyStatus == 1) {
				if (FindObjectOfType (typeof(DontDestroyPlayerSelected) as System.Type).GetComponent<DontDestroyPlayerSelected> ().selected == 0) {
					HP = 10;
					countshootTime = 3F;
					countshootTime2 = 3.2F;
					countshootTime3 = 3.4F;
				} else {
					HP = 12;
					countshootTime = 2.7F;
					countshootTime2 = 2.9F;
					countshootTime3 = 3.1F;
				}		
			} else if (FindObjectOfType (typeof(DontDestroyPlayerSelected) as System.Type).GetComponent<DontDestroyPlayerSelected> ().difficultyStatus == 0) {
				if (FindObjectOfType (typeof(DontDestroyPlayerSelected) as System.Type).GetComponent<DontDestroyPlayerSelected> ().selected == 0) {
					HP = 7;
					countshootTime = 4F;
					countshootTime2 = 4.2F;
					countshootTime3 = 4.4F;
				} else {
					HP = 9;
					countshootTime = 3.6F;
					countshootTime2 = 3.8F;
					countshootTime3 = 4F;
				}
			} else if (FindObjectOfType (typeof(DontDestroyPlayerSelected) as System.Type).GetComponent<DontDestroyPlayerSelected> ().difficultyStatus == 3) {
					// Difficulty 3 does not look at the selected character; every character gets
					// HP 21 and intervals of 1.7, 1.9 and 2.1 s.
					HP = 21;
					countshootTime = 1.7F;
					countshootTime2 = 1.9F;
					countshootTime3 = 2.1F;
			}	
		}

		// groupDeath starts tagged EnemyWaiting; OpenStatus later retags this object as Enemy,
		// which is what the damage check in OnTriggerEnter2D looks for.
		groupDeath.tag = "EnemyWaiting";
		countshootDelay = 1F;
		countshootDelay2 = 1F;
		countshootDelay3 = 1F;
		// Children are gathered after the other setup steps, so Animate has a fixed array to loop
		// over every frame.
		animators = GetComponentsInChildren<Animator>();

	}
	
	// Update is called once per frame
	void Update () {
		// On death, a death effect is spawned and 350 points go to each player that exists with
		// life above 0; destroying groupDeath then removes the turret group.
		if (HP <= 0) {
						Instantiate (EnemyDie, transform.position, transform.rotation);
						if (FindObjectsOfType (typeof(Player)as System.Type).Length >= 1 && FindObjectOfType (typeof(Player)as System.Type).GetComponent<Player> ().life > 0) {
							FindObjectOfType (typeof(Player)as System.Type).GetComponent<Player> ().score += 350;
						}
						if (FindObjectsOfType (typeof(Player2P)as System.Type).Length >= 1 && FindObjectOfType (typeof(Player2P)as System.Type).GetComponent<Player2P> ().life > 0) {
							FindObjectOfType (typeof(Player2P)as System.Type).GetComponent<Player2P> ().score += 350;
						}
						Destroy (groupDeath);
				}
		// Choose which player to follow. If player 2 is dead, switch to player 1. If player 1 is
		// dead while followed, switch back to player 2. With no Player2P in the scene, always
		// follow player 1.
		if (FindObjectsOfType (typeof(Player2P)as System.Type).Length >= 1 && follow1P == false && FindObjectOfType (typeof(Player2P)as System.Type).GetComponent<Player2P>().isDeath2P == true) {
			follow1P = true;
		} else if (FindObjectsOfType (typeof(Player2P)as System.Type).Length >= 1 && follow1P == true && FindObjectOfType (typeof(Player)as System.Type).GetComponent<Player> ().isDeath == true) {
			follow1P = false;
		} else if (FindObjectsOfType (typeof(Player2P)as System.Type).Length <= 0) {
			follow1P = true;
		}
		// Closed phase: test both players against the detection circle, then let ChangeToOpen
		// react to either hit.
		if (seeYouNow == false) {
						if (FindObjectsOfType (typeof(Player)as System.Type).Length >= 1) {
								sensorDone = PlayerSensorRage.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
						}
						if (FindObjectsOfType (typeof(Player2P)as System.Type).Length >= 1) {
								sensorDone2P = PlayerSensorRage.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
						}	
						ChangeToOpen ();
				} else {
			// Open phase: every zone and both fallback circles are tested against the one player
			// chosen by follow1P, so the aim follows only that player.
			if (FindObjectsOfType (typeof(Player2P)as System.Type).Length >= 1 && follow1P == false) {
								P0Done = P0_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
								P1Done = P1_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
								P2Done = P2_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
								P3Done = P3_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
								P4Done = P4_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
								P5Done = P5_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
								P6Done = P6_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
								P7Done = P7_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
								P8Done = P8_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
								P9Done = P9_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
								P10Done = P10_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
								P11Done = P11_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
								P3_CircleDone = P3_LeftSensor.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
								P9_CircleDone = P9_RightSensor.OverlapPoint (FindObjectOfType (typeof(Player2P) as System.Type).transform.position);
						} else {
								P0Done = P0_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
								P1Done = P1_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
								P2Done = P2_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
								P3Done = P3_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
								P4Done = P4_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
								P5Done = P5_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
								P6Done = P6_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
								P7Done = P7_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
								P8Done = P8_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
								P9Done = P9_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
								P10Done = P10_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
								P11Done = P11_SensorRage.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
								P3_CircleDone = P3_LeftSensor.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
								P9_CircleDone = P9_RightSensor.OverlapPoint (FindObjectOfType (typeof(Player) as System.Type).transform.position);
						}	
			ChangeShootPoint ();
		}
		// Animator parameters are refreshed every frame in both phases, so the opening and pose
		// flags reach the animation without delay.
		Animate ();
		if (seeYouNow == true) {
			// Shoot is scheduled 0.1 s later, once for every open frame, and each run adds that
			// frame's deltaTime to the timers.
			Invoke ("Shoot", 0.1F);
				}	
	}

	/// <summary>
	/// Three timers run side by side. Timer 1 resets only itself, timer 2 resets timers 1 and 2,
	/// and timer 3 resets all three. With intervals 3, 3.2 and 3.4 and start values of 1, shots
	/// fire after about 2 s from timer 1, 0.2 s later from timer 2, and 0.2 s after that from timer
	/// 3.
	/// </summary>
	void Shoot(){
		countshootDelay += Time.deltaTime;
		countshootDelay2 += Time.deltaTime;
		countshootDelay3 += Time.deltaTime;
		if (countshootDelay >= countshootTime) {
						Instantiate (EnemyBullet, finalShootPoint.position, rotChange);
						countshootDelay = 0F;
				}
		if (countshootDelay2 >= countshootTime2) {
						Instantiate (EnemyBullet, finalShootPoint.position, rotChange);
						countshootDelay = 0F;
						countshootDelay2 = 0F;
				}	
		if (countshootDelay3 >= countshootTime3) {
						Instantiate (EnemyBullet, finalShootPoint.position, rotChange);
						countshootDelay = 0F;
						countshootDelay2 = 0F;
						countshootDelay3 = 0F;
						}
	}

	/// <summary>
	/// Turret to the right of the target (x greater): left-facing zones are checked in order 0, 1,
	/// 2, 4, 5, 6. The two side conditions are complementary for the same target, so exactly one
	/// block runs per call. If no zone applies, the previous point is kept.
	/// </summary>
	void ChangeShootPoint(){
		if ((follow1P == true && transform.position.x > FindObjectOfType (typeof(Player) as System.Type).transform.position.x) || (follow1P == false && transform.position.x > FindObjectOfType (typeof(Player2P) as System.Type).transform.position.x)) {
						if (P0Done == true) {
								P0 = true;
								P1 = false;
								P2 = false;
								P3 = false;
								P4 = false;
								P5 = false;
								P6 = false;
								P7 = false;
								P8 = false;
								P9 = false;
								P10 = false;
								P11 = false;
								finalShootPoint = ShootPoint0;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [0]);
						} else if (P1Done == true) {
								P0 = false;
								P1 = true;
								P2 = false;
								P3 = false;
								P4 = false;
								P5 = false;
								P6 = false;
								P7 = false;
								P8 = false;
								P9 = false;
								P10 = false;
								P11 = false;
								finalShootPoint = ShootPoint1;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [1]);
						} else if (P2Done == true) {
								P0 = false;
								P1 = false;
								P2 = true;
								P3 = false;
								P4 = false;
								P5 = false;
								P6 = false;
								P7 = false;
								P8 = false;
								P9 = false;
								P10 = false;
								P11 = false;
								finalShootPoint = ShootPoint2;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [2]);
						} else if (P4Done == true) {
								P0 = false;
								P1 = false;
								P2 = false;
								P3 = false;
								P4 = true;
								P5 = false;
								P6 = false;
								P7 = false;
								P8 = false;
								P9 = false;
								P10 = false;
								P11 = false;
								finalShootPoint = ShootPoint4;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [4]);
						} else if (P5Done == true) {
								P0 = false;
								P1 = false;
								P2 = false;
								P3 = false;
								P4 = false;
								P5 = true;
								P6 = false;
								P7 = false;
								P8 = false;
								P9 = false;
								P10 = false;
								P11 = false;
								finalShootPoint = ShootPoint5;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [5]);
						} else if (P6Done == true) {
								P0 = false;
								P1 = false;
								P2 = false;
								P3 = false;
								P4 = false;
								P5 = false;
								P6 = true;
								P7 = false;
								P8 = false;
								P9 = false;
								P10 = false;
								P11 = false;
								finalShootPoint = ShootPoint6;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [6]);
						} else if (P0Done == false && P1Done == false && P2Done == false && P3Done == false && P4Done == false && P5Done == false && P6Done == false) {
				if (P3_CircleDone == true) {
										P0 = false;
										P1 = false;
										P2 = false;
										P3 = true;
										P4 = false;
										P5 = false;
										P6 = false;
										P7 = false;
										P8 = false;
										P9 = false;
										P10 = false;
										P11 = false;
										finalShootPoint = ShootPoint3;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [3]);
				} else {
					// Example: with the turret at (10, 0) and the target at (4, 3), 1 < 3 and 6 >
					// 4, so point 2 is chosen. With the target at (8, 3), the x test fails and the
					// earlier point is kept.
					if (transform.position.y + 1F < TargetPosition ().y) {
						if (transform.position.x - 4F > TargetPosition ().x) {
										P0 = false;
										P1 = false;
										P2 = true;
										P3 = false;
										P4 = false;
										P5 = false;
										P6 = false;
										P7 = false;
										P8 = false;
										P9 = false;
										P10 = false;
										P11 = false;
										finalShootPoint = ShootPoint2;
							rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [2]);
						}
					} 
					if (transform.position.y - 1F > TargetPosition ().y) {
						if (transform.position.x - 4F > TargetPosition ().x) {
								P0 = false;
								P1 = false;
								P2 = false;
								P3 = false;
								P4 = true;
								P5 = false;
								P6 = false;
								P7 = false;
								P8 = false;
								P9 = false;
								P10 = false;
								P11 = false;
								finalShootPoint = ShootPoint4;
							rotChange = Quaternion.Euler(transform.rotation.x, transform.rotation.y, anglesRotChange[4]);
						}
					}
				}
			} else {
										// Reached only when zone 3 alone contains the target, so
										// the straight-left point 3 is used.
										P0 = false;
										P1 = false;
										P2 = false;
										P3 = true;
										P4 = false;
										P5 = false;
										P6 = false;
										P7 = false;
										P8 = false;
										P9 = false;
										P10 = false;
										P11 = false;
										finalShootPoint = ShootPoint3;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [3]);
								}
				}
		// Target to the right or level in x: right-facing zones are checked in order 0, 7, 8, 10,
		// 11, 6, mirroring the left block with points 9, 10 and 8 in place of 3, 2 and 4.
		if ((follow1P == true && transform.position.x <= FindObjectOfType (typeof(Player) as System.Type).transform.position.x) || ( follow1P == false && transform.position.x <= FindObjectOfType (typeof(Player2P) as System.Type).transform.position.x)) {
						if (P0Done == true) {
								P0 = true;
								P1 = false;
								P2 = false;
								P3 = false;
								P4 = false;
								P5 = false;
								P6 = false;
								P7 = false;
								P8 = false;
								P9 = false;
								P10 = false;
								P11 = false;
								finalShootPoint = ShootPoint0;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [0]);
						} else if (P7Done == true) {
								P0 = false;
								P1 = false;
								P2 = false;
								P3 = false;
								P4 = false;
								P5 = false;
								P6 = false;
								P7 = true;
								P8 = false;
								P9 = false;
								P10 = false;
								P11 = false;
								finalShootPoint = ShootPoint7;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [7]);
						} else if (P8Done == true) {
								P0 = false;
								P1 = false;
								P2 = false;
								P3 = false;
								P4 = false;
								P5 = false;
								P6 = false;
								P7 = false;
								P8 = true;
								P9 = false;
								P10 = false;
								P11 = false;
								finalShootPoint = ShootPoint8;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [8]);
						} else if (P10Done == true) {
								P0 = false;
								P1 = false;
								P2 = false;
								P3 = false;
								P4 = false;
								P5 = false;
								P6 = false;
								P7 = false;
								P8 = false;
								P9 = false;
								P10 = true;
								P11 = false;
								finalShootPoint = ShootPoint10;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [10]);
						} else if (P11Done == true) {
								P0 = false;
								P1 = false;
								P2 = false;
								P3 = false;
								P4 = false;
								P5 = false;
								P6 = false;
								P7 = false;
								P8 = false;
								P9 = false;
								P10 = false;
								P11 = true;
								finalShootPoint = ShootPoint11;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [11]);
						} else if (P6Done == true) {
								P0 = false;
								P1 = false;
								P2 = false;
								P3 = false;
								P4 = false;
								P5 = false;
								P6 = true;
								P7 = false;
								P8 = false;
								P9 = false;
								P10 = false;
								P11 = false;
								finalShootPoint = ShootPoint6;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [6]);
						} else if (P0Done == false && P7Done == false && P8Done == false && P9Done == false && P10Done == false && P11Done == false && P6Done == false) {
				if (P9_CircleDone == true) {
										P0 = false;
										P1 = false;
										P2 = false;
										P3 = false;
										P4 = false;
										P5 = false;
										P6 = false;
										P7 = false;
										P8 = false;
										P9 = true;
										P10 = false;
										P11 = false;
										finalShootPoint = ShootPoint9;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [9]);
				} else {
					// Mirrored offset test: the target must be more than 4 units to the right and
					// more than 1 unit above for point 10, or more than 1 unit below for point 8.
					if (transform.position.y + 1F < TargetPosition ().y) {
						if (transform.position.x + 4F < TargetPosition ().x) {
										P0 = false;
										P1 = false;
										P2 = false;
										P3 = false;
										P4 = false;
										P5 = false;
										P6 = false;
										P7 = false;
										P8 = false;
										P9 = false;
										P10 = true;
										P11 = false;
										finalShootPoint = ShootPoint10;
							rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [10]);
						}
					}
					if (transform.position.y - 1F > TargetPosition ().y) {
						if (transform.position.x + 4F < TargetPosition ().x) {
								P0 = false;
								P1 = false;
								P2 = false;
								P3 = false;
								P4 = false;
								P5 = false;
								P6 = false;
								P7 = false;
								P8 = true;
								P9 = false;
								P10 = false;
								P11 = false;
								finalShootPoint = ShootPoint8;
							rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [8]);
						}
					}
				}
			} else {
										// Reached only when zone 9 alone contains the target,
										// selecting the straight-right point 9.
										P0 = false;
										P1 = false;
										P2 = false;
										P3 = false;
										P4 = false;
										P5 = false;
										P6 = false;
										P7 = false;
										P8 = false;
										P9 = true;
										P10 = false;
										P11 = false;
										finalShootPoint = ShootPoint9;
						rotChange = Quaternion.Euler (transform.rotation.x, transform.rotation.y, anglesRotChange [9]);
								}
		}
		}
	

	/// <summary>
	/// Returns the position of the player named by follow1P; ChangeShootPoint uses it for the
	/// offset fallback.
	/// </summary>
	private Vector3 TargetPosition(){
		if (follow1P == true) {
			return FindObjectOfType (typeof(Player) as System.Type).transform.position;
		}
		return FindObjectOfType (typeof(Player2P) as System.Type).transform.position;
	}

	/// <summary>
	/// Called every closed frame, so OpenStatus can be scheduled repeatedly while a player stays
	/// inside; each run sets the same values. Player 2 is checked second, so when both players are
	/// inside, follow1P ends up false.
	/// </summary>
	void ChangeToOpen(){
		if (sensorDone == true) {
						follow1P = true;
						opening = true;
						Invoke ("OpenStatus", 0.2F);
				}
		if (sensorDone2P == true) {
						follow1P = false;
						opening = true;
						Invoke ("OpenStatus", 0.2F);
				}	
	}
	
	/// <summary>
	/// Runs 0.2 s after detection. It ends the opening flag, enters the open phase, starts in pose
	/// 3, and retags the object so hits start to count.
	/// </summary>
	void OpenStatus(){
						opening = false;
						seeYouNow = true;
						P3 = true;		
						tag = "Enemy";
	}

	void Animate(){
		int num;
		num = 0;
		// Every child Animator gets the same fourteen bool parameters, read straight from the
		// state flags.
		for (num = 0; num < animators.Length; num++) {
			animators[num].SetBool ("seeYouNow", seeYouNow);
			animators[num].SetBool ("opening", opening);
			animators[num].SetBool ("P0", P0);
			animators[num].SetBool ("P1", P1);
			animators[num].SetBool ("P2", P2);
			animators[num].SetBool ("P3", P3);
			animators[num].SetBool ("P4", P4);
			animators[num].SetBool ("P5", P5);
			animators[num].SetBool ("P6", P6);
			animators[num].SetBool ("P7", P7);
			animators[num].SetBool ("P8", P8);
			animators[num].SetBool ("P9", P9);
			animators[num].SetBool ("P10", P10);
			animators[num].SetBool ("P11", P11);
		}
	}

	void OnTriggerEnter2D (Collider2D ifTouch){
		// Touching the collider named EnemyCreatorOnOFF_Left removes this object whatever its
		// state or tag.
		if (ifTouch.name == "EnemyCreatorOnOFF_Left") {
			Destroy (gameObject);
				}
		// Damage is applied only after OpenStatus has tagged the object Enemy. Each hit takes its
		// attack value from the first matching state component FindObjectOfType returns, not from
		// the collider that hit.
		if (tag == "Enemy") {
			if(ifTouch.tag == "Bullet"){
				HP -= FindObjectOfType (typeof(BulletState) as System.Type).GetComponent<BulletState>().BulletAtk;
				// Player 1 projectiles give player 1 two points per hit while that player has life
				// above 0; the 2P tags below do the same for player 2.
				if (FindObjectsOfType (typeof(Player)as System.Type).Length >= 1 && FindObjectOfType (typeof(Player)as System.Type).GetComponent<Player> ().life > 0) {
					FindObjectOfType (typeof(Player)as System.Type).GetComponent<Player> ().score += 2;
				}
			}
			if(ifTouch.tag == "SP_Bullet"){
				HP -= FindObjectOfType (typeof(SP_BulletState) as System.Type).GetComponent<SP_BulletState>().BulletAtk;
				if (FindObjectsOfType (typeof(Player)as System.Type).Length >= 1 && FindObjectOfType (typeof(Player)as System.Type).GetComponent<Player> ().life > 0) {
					FindObjectOfType (typeof(Player)as System.Type).GetComponent<Player> ().score += 2;
				}
			}
			if(ifTouch.tag == "BOOM"){
				HP -= FindObjectOfType (typeof(BoomState) as System.Type).GetComponent<BoomState>().boomATK;
				if (FindObjectsOfType (typeof(Player)as System.Type).Length >= 1 && FindObjectOfType (typeof(Player)as System.Type).GetComponent<Player> ().life > 0) {
					FindObjectOfType (typeof(Player)as System.Type).GetComponent<Player> ().score += 2;
				}
			}
			if(ifTouch.tag == "Bullet2P"){
				HP -= FindObjectOfType (typeof(BulletState2P) as System.Type).GetComponent<BulletState2P>().BulletAtk;
				if (FindObjectsOfType (typeof(Player2P)as System.Type).Length >= 1 && FindObjectOfType (typeof(Player2P)as System.Type).GetComponent<Player2P> ().life > 0) {
					FindObjectOfType (typeof(Player2P)as System.Type).GetComponent<Player2P> ().score += 2;
				}
			}
			if(ifTouch.tag == "SP_Bullet2P"){
				HP -= FindObjectOfType (typeof(SP_BulletState2P) as System.Type).GetComponent<SP_BulletState2P>().BulletAtk;
				if (FindObjectsOfType (typeof(Player2P)as System.Type).Length >= 1 && FindObjectOfType (typeof(Player2P)as System.Type).GetComponent<Player2P> ().life > 0) {
					FindObjectOfType (typeof(Player2P)as System.Type).GetComponent<Player2P> ().score += 2;
				}
			}
			if(ifTouch.tag == "BOOM2P"){
				HP -= FindObjectOfType (typeof(BoomState2P) as System.Type).GetComponent<BoomState2P>().boomATK;
				if (FindObjectsOfType (typeof(Player2P)as System.Type).Length >= 1 && FindObjectOfType (typeof(Player2P)as System.Type).GetComponent<Player2P> ().life > 0) {
					FindObjectOfType (typeof(Player2P)as System.Type).GetComponent<Player2P> ().score += 2;
				}
			}
		}
	}
}
