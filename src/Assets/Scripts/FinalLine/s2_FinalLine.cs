/*
 * Holds a trigger line still until a player crosses it. It then clears the screen, pushes the line
 * and camera upward, and brings in the second boss. Start stores the inspector speed and zeroes
 * it. OnTriggerEnter2D restores the speed once, fires an upward impulse, and schedules StopMove at
 * 2.3 s and Boss2_ComeNow at 5.0 s, so the boss appears 2.7 s after the line halts. The firstTime
 * flag stops the sequence from running twice.
 */
using UnityEngine;

public class s2_FinalLine : MonoBehaviour {
	public float srceenMoveSpeed;
	float originMoveSpeed;
	Rigidbody2D myRigidbody;
	bool firstTime;
	public Transform Boss2_Position;
	public GameObject BossStart;
	GameObject[] LoopDeleteList;
	GameObject[] LoopDeleteEnemyList;
	GameObject[] LoopDeleteEnemyCreatorList;

	public GameObject[] deleteCreator;
	public GameObject[] activeCreator;


	// Use this for initialization
	void Start () {
		firstTime = true;
		// Keeps the inspector value for the trigger to restore later; zeroing the public field
		// leaves the line idle until a player touches it.
		originMoveSpeed = srceenMoveSpeed;
		srceenMoveSpeed = 0.0f;
		myRigidbody = GetComponent<Rigidbody2D>();
	}
	
	void OnTriggerEnter2D (Collider2D ifTouch) 
	{
		// With two living players, a touch counts only if the other player is already above the
		// line, so both must have crossed. With one player, or one of them dead, any touch by
		// either player starts the sequence.
		if(FindObjectsOfType<Player2P>().Length >=1 && FindObjectOfType<Player>().life >0 && FindObjectOfType<Player2P>().life>0)
		{
			// && binds tighter than ||, so each side pairs one player's name with firstTime and
			// the other player's height.
			if (ifTouch.name == "Player" && firstTime && FindObjectOfType<Player2P>().transform.position.y > transform.position.y 
			    ||ifTouch.name == "Player2P"&&firstTime && FindObjectOfType<Player>().transform.position.y > transform.position.y)
			{
				LoopDeleteList = GameObject.FindGameObjectsWithTag ("BulletKiller");
				foreach (GameObject bullet in LoopDeleteList) {
					Destroy (bullet);
				}

				LoopDeleteEnemyList = GameObject.FindGameObjectsWithTag ("Enemy");
				foreach (GameObject enemy in LoopDeleteEnemyList) {
					Destroy (enemy);
				}

				LoopDeleteEnemyCreatorList = GameObject.FindGameObjectsWithTag ("EnemyCreator");
				foreach (GameObject enemyCreator in LoopDeleteEnemyCreatorList) {
					Destroy (enemyCreator);
				}
				
				
				
				
				srceenMoveSpeed = originMoveSpeed;
				// An impulse changes velocity by force divided by mass along the body's local up;
				// for example, a speed of 5 on a mass of 1 adds 5 units per second.
				myRigidbody.AddRelativeForce (Vector3.up * srceenMoveSpeed, ForceMode2D.Impulse);
				FindObjectOfType<CameraControllerState2> ().isFollowing = false;
				FindObjectOfType<CameraControllerState2> ().autoRunUp = true;
				firstTime = false;
				
				if(FindObjectsOfType<DontDestroyPlayerSelected>().Length>=1 && 
				   FindObjectOfType<DontDestroyPlayerSelected>().canPause){
					FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
				}
				// Invoke finds methods by their string name, so renaming StopMove or Boss2_ComeNow
				// without updating these strings stops them from being called.
				Invoke("StopMove",2.3f);
				Invoke("Boss2_ComeNow",5.0f);
			}
		}else
		{
			if (ifTouch.name == "Player" && firstTime||ifTouch.name == "Player2P"&&firstTime)
			{
				LoopDeleteList = GameObject.FindGameObjectsWithTag ("BulletKiller");
				foreach (GameObject bullet in LoopDeleteList) {
					Destroy (bullet);
				}
				
				LoopDeleteEnemyList = GameObject.FindGameObjectsWithTag ("Enemy");
				foreach (GameObject enemy in LoopDeleteEnemyList) {
					Destroy (enemy);
				}
				
				LoopDeleteEnemyCreatorList = GameObject.FindGameObjectsWithTag ("EnemyCreator");
				foreach (GameObject enemyCreator in LoopDeleteEnemyCreatorList) {
					Destroy (enemyCreator);
				}
				
				
				
				
				srceenMoveSpeed = originMoveSpeed;
				myRigidbody.AddRelativeForce (Vector3.up * srceenMoveSpeed, ForceMode2D.Impulse);
				FindObjectOfType<CameraControllerState2> ().isFollowing = false;
				FindObjectOfType<CameraControllerState2> ().autoRunUp = true;
				firstTime = false;
				
				if(FindObjectsOfType<DontDestroyPlayerSelected>().Length>=1 && 
				   FindObjectOfType<DontDestroyPlayerSelected>().canPause){
					FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
				}
				Invoke("StopMove",2.3f);
				Invoke("Boss2_ComeNow",5.0f);
			}
		}
	}//Method End

	void StopMove () 
	{
		myRigidbody.velocity = new Vector3(0.0f,0.0f,0.0f);
		srceenMoveSpeed = 0.0f;	
	}//Method End

	void Boss2_ComeNow()
	{
		// Destroys each assigned creator, enables each standby creator, then spawns the boss start
		// object at the marker with this line's rotation.
		for(int i=0;i<deleteCreator.Length;i++)
		{
			Destroy (deleteCreator[i].gameObject);
		}

		for(int i2=0;i2<activeCreator.Length;i2++)
		{
			activeCreator[i2].active=true;
		}

		Instantiate (BossStart,Boss2_Position.position,transform.rotation);
	}
}
