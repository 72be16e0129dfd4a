/*
 * An enemy that stays dormant until its trigger meets an object named BoomerON, then lobs a
 * BoomerBullet every countFireTime seconds. After each shot its box collider and physics body are
 * switched on for 1.5 seconds, and ReturnStayMode switches them off again. After activation, the
 * box can only register hits, or meet BoomerOFF, during those windows. At zero HP it spawns
 * BoomerDeath, pays 7 points to each living player and destroys itself.
 */
using UnityEngine;

public class Boomer : MonoBehaviour {

	private BoxCollider2D myBox2D;
	private Rigidbody2D myBody;
	/// <summary>
	/// Integer HP. Without the persistent selection object, or with an unlisted difficulty, it
	/// keeps the default 0 and the first Update destroys the Boomer.
	/// </summary>
	private int HP;
	
	public GameObject BoomerDeath, BoomerBullet;
	
	public bool isON;
	private bool isStay;
	
	private float countFireDelay, countFireTime;
	
	private Animator[] animators;
	
	// Use this for initialization
	void Start () {
	
		if(FindObjectsOfType <DontDestroyPlayerSelected> ().Length >= 1) {
			
			
			
			if(FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 2) { // 高
				
				if(FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {  // 大頭
					
					HP = 4;
					countFireDelay = 3;
					countFireTime = 4.7f;
					
				}
				else {  // 大身
					
					HP = 5;
					countFireDelay = 3.2f;
					countFireTime = 4f;
					
				}
				
			}
			else if(FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 1) { // 標準
				
				if(FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {  // 大頭
					
					HP = 2;
					countFireDelay = 1.8f;
					countFireTime = 5.8f;
					
				}
				else {  // 大身
					
					HP = 3;
					countFireDelay = 2f;
					countFireTime = 4.8f;
					
				}
				
			}
			else if(FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 0) { // 低
				
				if(FindObjectOfType<DontDestroyPlayerSelected> ().selected == 0) {  // 大頭
					
					HP = 1;
					countFireDelay = 0;
					countFireTime = 6f;
					
				}
				else {  // 大身
					
					HP = 2;
					countFireDelay = 1;
					countFireTime = 5.1f;
					
				}
				
			}
			else if(FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 3) { // 超高 
					
					HP = 5;
					countFireDelay = 3.2f;
					countFireTime = 4f;
			}
			
		}
		
	
		isStay = true;
		
		myBox2D = GetComponent<BoxCollider2D> ();
		myBody = GetComponent<Rigidbody2D> ();
		animators = GetComponentsInChildren<Animator> ();
		
		// Replaces the difficulty value, so the first shot comes a full countFireTime after
		// activation, for example 4.8 seconds on standard when selected is not 0.
		countFireDelay = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(HP <= 0) {
			
			if(BoomerDeath != null) {
				Instantiate (BoomerDeath, transform.position, transform.rotation);
			}
			
			if(FindObjectsOfType <Player> ().Length >= 1 && FindObjectOfType <Player> ().life > 0) {
				
				FindObjectOfType <Player> ().score += 7;
				
			}
			if(FindObjectsOfType <Player2P> ().Length >= 1 && FindObjectOfType <Player2P> ().life > 0) {
				
				FindObjectOfType <Player2P> ().score += 7;
				
			}
			
			// Destroy is deferred to the end of the frame, so the firing code below still runs
			// this one time.
			Destroy(gameObject);
			
		}
		
		
		if(isON == true) {
			
			countFireDelay += Time.deltaTime;
			
			// Each shot resets the timer and opens a 1.5-second hit window.
			if(countFireDelay > countFireTime) {
				
				Instantiate (BoomerBullet, transform.position, transform.rotation);
				isStay = false;
				countFireDelay = 0;
				
				myBox2D.enabled = true;
				myBox2D.isTrigger = true;
				myBody.simulated = true;
				
				Invoke("ReturnStayMode", 1.5f);
				
			}
				
			
		}
		
		
		Animate ();
		
	}
	
	void ReturnStayMode() {
		
		isStay = true;
		
		myBox2D.enabled = false;
		myBox2D.isTrigger = false;
		myBody.simulated = false;
		
		
	}
	
	void Animate() {
		
		for(int i = 0; i < animators.Length; i ++) {
			
			animators[i].SetBool("isON", isON);
			animators[i].SetBool("isStay", isStay);
			
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D ifTouch) {
		
		// Entering BoomerON turns the box and physics off at once; checking isON first means this
		// happens only once.
		if(isON == false && ifTouch.name == "BoomerON") {
			
			myBox2D.enabled = false;
			myBox2D.isTrigger = false;
			myBody.simulated = false;
			isON = true;
			
		}
		
		// BoomerOFF removes an active Boomer with no death effect and no score.
		if(isON == true && ifTouch.name == "BoomerOFF") {
			
			Destroy(gameObject);
			
		}
		
		
		// Each hit pays 2 points to the shooting player. Damage is read from the first matching
		// projectile component found in the scene.
		if(tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType <BulletState> ().Length >= 1) {
			
			HP -= FindObjectOfType <BulletState> ().BulletAtk;
			
			if(FindObjectsOfType <Player> ().Length >= 1 && FindObjectOfType <Player> ().life > 0) {
				
				FindObjectOfType <Player> ().score += 2;
				
			}
			
		}
		
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet") {
			
			HP -= FindObjectOfType <SP_BulletState> ().BulletAtk;
			
			if(FindObjectsOfType <Player> ().Length >= 1 && FindObjectOfType <Player> ().life > 0) {
				
				FindObjectOfType <Player> ().score += 2;
				
			}
			
		}
		
		if(tag == "Enemy" && ifTouch.tag == "BOOM") {
			
			HP -= FindObjectOfType <BoomState> ().boomATK;
			
			if(FindObjectsOfType <Player> ().Length >= 1 && FindObjectOfType <Player> ().life > 0) {
				
				FindObjectOfType <Player> ().score += 2;
				
			}
			
		}
		
		if(tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType <BulletState2P> ().Length >= 1) {
			
			HP -= FindObjectOfType <BulletState2P> ().BulletAtk;
			
			if(FindObjectsOfType <Player2P> ().Length >= 1 && FindObjectOfType <Player2P> ().life > 0) {
				
				FindObjectOfType <Player2P> ().score += 2;
				
			}
			
		}
		
		if(tag == "Enemy" && ifTouch.tag == "SP_Bullet2P") {
			
			HP -= FindObjectOfType <SP_BulletState2P> ().BulletAtk;
			
			if(FindObjectsOfType <Player2P> ().Length >= 1 && FindObjectOfType <Player2P> ().life > 0) {
				
				FindObjectOfType <Player2P> ().score += 2;
				
			}
			
		}
		
		if(tag == "Enemy" && ifTouch.tag == "BOOM2P") {
			
			HP -= FindObjectOfType <BoomState2P> ().boomATK;
			
			if(FindObjectsOfType <Player2P> ().Length >= 1 && FindObjectOfType <Player2P> ().life > 0) {
				
				FindObjectOfType <Player2P> ().score += 2;
				
			}
			
		}
		
		
	}
	
}
