/*
 * Drives a large worm that crosses the stage sideways at a steady speed and shakes the camera at
 * intervals until its HP runs out, then plays a timed death sequence and removes itself. Start
 * takes HP and speed from the persistent difficulty selection and turns the worm toward the
 * camera. Update runs a per-frame state machine keyed on isDeath and actionStatus.
 * BigWormAttackZone lowers HP from outside and calls BeAttacked to push the worm back; the worm
 * destroys itself as soon as that zone is gone.
 */
using UnityEngine;

public class BigWorm : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator[] animators;
	private CapsuleCollider2D myCapsule;
	private CameraShakeForStage8 cameraShake;
	public GameObject bigWormAttackZone, bigWormDeath, bigWormDeathBig;
	public GameObject[] bigWormRoarSound;

	/// <summary>
	/// Death phase sent to the animators: 0 while effect bursts play, 1 once the final explosion
	/// has spawned.
	/// </summary>
	public int actionStatus; 

	public float HP;
	/// <summary>
	/// HP after the difficulty table is applied; the quarter threshold for crazy mode is measured
	/// against it.
	/// </summary>
	private float originHP;

	private bool crazyMode;
	private bool isDeath;

	public float moveSpeed;

	private float countCameraShakeDelay;
	public float countCameraShakeTime;

	private float distance;

	public Transform[] deathEffectPoint;
	private float countDeathEffectDelay;
	public float countDeathEffectTime;
	/// <summary>
	/// Bursts still to play; each burst spawns two effects and takes one off this count.
	/// </summary>
	public float countDE_Time;
	
	// Use this for initialization
	void Start () {
	
		mybody = GetComponent<Rigidbody2D> ();
		animators = GetComponentsInChildren<Animator> ();
		cameraShake = FindObjectOfType<CameraShakeForStage8> ();
		myCapsule = GetComponent <CapsuleCollider2D> ();
		
		// Without the persistent selection object, or with a difficultyStatus outside 0 to 3, the
		// inspector values of HP and moveSpeed stay. Level 3 ignores the selected character.
		if(FindObjectsOfType <DontDestroyPlayerSelected> ().Length >= 1) {
			
			
			
			if(FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 2) { // 高
				
				if(FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {  // 大頭
					
					HP = 5000;
					moveSpeed = 3f;
					
				}
				else {  // 大身
					
					HP = 6000;
					moveSpeed = 3.5f;
					
				}
				
			}
			else if(FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 1) { // 標準
				
				if(FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {  // 大頭
					
					HP = 4500;
					moveSpeed = 2.5f;
					
				}
				else {  // 大身
					
					HP = 4800;
					moveSpeed = 2.8f;
					
				}
				
			}
			else if(FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 0) { // 低
				
				if(FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {  // 大頭
					
					HP = 3500;
					moveSpeed = 1.8f;
					
				}
				else {  // 大身
					
					HP = 3700;
					moveSpeed = 2.2f;
					
				}
				
			}
			else if(FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 3) { // 超高 
					
					HP = 6500;
					moveSpeed = 4f;
			}
			
		}
			
			
		
		// Taken after the table, so HP 4500, for example, gives a crazy-mode threshold of 1125.
		originHP = HP;
		crazyMode = false;
		isDeath = false;
		
		countDeathEffectDelay = 0;
		
		// Starting at 2 shortens the wait for the first shake: with countCameraShakeTime 3 it
		// comes after about one second.
		countCameraShakeDelay = 2;
		distance = 0;
		
		// Integer Random.Range excludes the upper bound and gives 0 to 2, one value per roar
		// prefab, so bigWormRoarSound needs at least three entries.
		RandomBigWormRoarSoundEffect (Random.Range(0, 3));
		
		// Velocity is -moveSpeed, so the worm normally travels toward negative x. A worm spawned
		// left of the camera is mirrored and its speed negated, so it travels right.
		if(transform.position.x < FindObjectOfType <CameraControllerState8> ().transform.position.x) {
			
			transform.localScale = new Vector3(-1.5f, 1.5f, 1f);
			moveSpeed = -moveSpeed;
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Unity reports a destroyed attack zone as null, so losing the zone removes the worm. The
		// rest of this frame still runs because Destroy is deferred.
		if(bigWormAttackZone == null) {
			
			Destroy(gameObject);
			
		}
		
		// The isDeath guard makes the 10000-point reward and the collider shutdown happen once.
		if(HP <= 0 && isDeath == false) {
			
			if(FindObjectsOfType <Player> ().Length >= 1 && FindObjectOfType <Player> ().life > 0) {
				
				FindObjectOfType <Player> ().score += 10000;
				
			}
			if(FindObjectsOfType <Player2P> ().Length >= 1 && FindObjectOfType <Player2P> ().life > 0) {
				
				FindObjectOfType <Player2P> ().score += 10000;
				
			}
			
			myCapsule.enabled = false;
			myCapsule.isTrigger = false;
			isDeath = true;
			
		}
		else if(HP < originHP/4 && crazyMode == false) {
			
			// Crazy mode adds 1.9 to the size of the speed and keeps its sign, so -2.5 becomes
			// -4.4. Because this is an else-if, it is skipped when one hit takes HP straight to
			// zero.
			if(moveSpeed > 0) {
				
				moveSpeed += 1.9f;
				
			}
			else if(moveSpeed < 0) {
				
				moveSpeed -= 1.9f;
				
			}
			
			crazyMode = true;
			
		}
		
		if(isDeath == false) {
			
			// Velocity is reassigned every frame, so physics pushes do not build up; only the
			// Translate in BeAttacked shifts the worm.
			mybody.velocity = new Vector2(-moveSpeed, 0);
			
			countCameraShakeDelay += Time.deltaTime;
			
			if(countCameraShakeDelay > countCameraShakeTime) {
				
				countCameraShakeDelay = 0;
				cameraShake.ShakeCameraFunction(0.15f, 2.85f);
				
			}
			
		}
		else if(isDeath == true) {
			
			if(actionStatus == 0) {
			
				mybody.velocity = new Vector2(0, 0);
				countDeathEffectDelay += Time.deltaTime;
				
				// Bursts come faster over time: each one cuts the interval by 0.02, so starting
				// from 0.3 the gaps run 0.3, 0.28, 0.26 and so on.
				if(countDeathEffectDelay > countDeathEffectTime && countDE_Time > 0) {
					
					RandomDeathEffect(Random.Range(0,20));
					RandomDeathEffect(Random.Range(0,20));
					countDeathEffectDelay = 0;
					countDE_Time --;
					countDeathEffectTime -= 0.02f;
					
				}
				else if(countDE_Time <= 0) {
					
					// Reached once countDE_Time is used up. Setting actionStatus to 1 stops this
					// branch from spawning again, and LetsDestroy follows 1.2 seconds later.
					if(bigWormDeathBig != null) {
						Instantiate (bigWormDeathBig, transform.position, transform.rotation);
					}
					actionStatus = 1;
					Invoke ("LetsDestroy", 1.2f);
					
				}
				
			}
			else if(actionStatus == 1) {
				
				mybody.velocity = new Vector2(0, 0);
				
			}
			
		}
		
		
		Animate ();
	}
	
	void LetsDestroy() {
		
		// CancelInvoke with no arguments clears every pending Invoke on this behaviour before the
		// object goes.
		CancelInvoke ();
		Destroy (gameObject);
		
	}
	
	void RandomBigWormRoarSoundEffect(int randomNumber) {
		
		switch(randomNumber) {
			
			case 0:
			Instantiate(bigWormRoarSound[0]);
			break;
			
			case 1:
			Instantiate(bigWormRoarSound[1]);
			break;
			
			case 2:
			Instantiate(bigWormRoarSound[2]);
			break;
			
		}
		
	}
	
	void RandomDeathEffect(int randomNumber) {
		
		// Values 0 to 19 pick the matching deathEffectPoint, so that array needs 20 entries; any
		// other value spawns nothing.
		switch(randomNumber) {
			
			case 0:
			Instantiate(bigWormDeath, deathEffectPoint[0].position, deathEffectPoint[0].rotation);
			break;
			
			case 1:
			Instantiate(bigWormDeath, deathEffectPoint[1].position, deathEffectPoint[1].rotation);
			break;
			
			case 2:
			Instantiate(bigWormDeath, deathEffectPoint[2].position, deathEffectPoint[2].rotation);
			break;
			
			case 3:
			Instantiate(bigWormDeath, deathEffectPoint[3].position, deathEffectPoint[3].rotation);
			break;
			
			case 4:
			Instantiate(bigWormDeath, deathEffectPoint[4].position, deathEffectPoint[4].rotation);
			break;
			
			case 5:
			Instantiate(bigWormDeath, deathEffectPoint[5].position, deathEffectPoint[5].rotation);
			break;
			
			case 6:
			Instantiate(bigWormDeath, deathEffectPoint[6].position, deathEffectPoint[6].rotation);
			break;
			
			case 7:
			Instantiate(bigWormDeath, deathEffectPoint[7].position, deathEffectPoint[7].rotation);
			break;
			
			case 8:
			Instantiate(bigWormDeath, deathEffectPoint[8].position, deathEffectPoint[8].rotation);
			break;
			
			case 9:
			Instantiate(bigWormDeath, deathEffectPoint[9].position, deathEffectPoint[9].rotation);
			break;
			
			case 10:
			Instantiate(bigWormDeath, deathEffectPoint[10].position, deathEffectPoint[10].rotation);
			break;
			
			case 11:
			Instantiate(bigWormDeath, deathEffectPoint[11].position, deathEffectPoint[11].rotation);
			break;
			
			case 12:
			Instantiate(bigWormDeath, deathEffectPoint[12].position, deathEffectPoint[12].rotation);
			break;
			
			case 13:
			Instantiate(bigWormDeath, deathEffectPoint[13].position, deathEffectPoint[13].rotation);
			break;
			
			case 14:
			Instantiate(bigWormDeath, deathEffectPoint[14].position, deathEffectPoint[14].rotation);
			break;
			
			case 15:
			Instantiate(bigWormDeath, deathEffectPoint[15].position, deathEffectPoint[15].rotation);
			break;
			
			case 16:
			Instantiate(bigWormDeath, deathEffectPoint[16].position, deathEffectPoint[16].rotation);
			break;
			
			case 17:
			Instantiate(bigWormDeath, deathEffectPoint[17].position, deathEffectPoint[17].rotation);
			break;
			
			case 18:
			Instantiate(bigWormDeath, deathEffectPoint[18].position, deathEffectPoint[18].rotation);
			break;
			
			case 19:
			Instantiate(bigWormDeath, deathEffectPoint[19].position, deathEffectPoint[19].rotation);
			break;
			
			
		}
		
	}
	
	public void BeAttacked() {
		
		// Knockback only applies within 15 units of the camera controller, measured in 3D.
		// Translate moves in local space against the direction of travel, so a worm mirrored to
		// run right is pushed left.
		distance = Vector3.Distance(transform.position, FindObjectOfType <CameraControllerState8> ().transform.position);
		
		if(transform.localScale.x > 0 && distance < 15f) {
			
			transform.Translate(0.105f, 0f, 0f);
			
		}
		else if(transform.localScale.x < 0 && distance < 15f) {
			
			transform.Translate(-0.105f, 0f, 0f);
			
		}
		
	}
	
	void Animate() {
		
		// Every child animator receives the state each frame.
		for(int i = 0; i < animators.Length; i ++) {
			
			animators[i].SetInteger("ActionStatus", actionStatus);
			animators[i].SetBool("isDeath", isDeath);
			
		}
		
	}
	
}
