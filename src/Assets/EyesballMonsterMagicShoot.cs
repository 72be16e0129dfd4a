/*
 * Fires radial volleys of magicBullet from this object's position, with one bullet per rotation
 * built once in Start from the angles array. Start also sets how many volleys remain from the
 * saved difficulty and schedules StartShoot after 2.5 seconds, which sets isON. Update then fires
 * a volley whenever the accumulated time passes countShootTime. After each volley it resets the
 * timer and counts one volley down until none remain.
 */
using UnityEngine;

public class EyesballMonsterMagicShoot : MonoBehaviour {
	
	/// <summary>
	/// Stays false until StartShoot runs, so Update neither counts time nor fires before then.
	/// </summary>
	public bool isON;
	
	public GameObject magicBullet;
	
	/// <summary>
	/// Must hold at least 30 entries, since Start reads angles[0] through angles[29]; each is an
	/// offset in degrees added to the 90-degree base.
	/// </summary>
	public float[] angles;
	
	
	/// <summary>
	/// One precomputed spawn rotation per angles entry, fixed after Start, so later changes to
	/// angles or to the object's rotation do not affect the volleys.
	/// </summary>
	private Quaternion rotChange0;
	private Quaternion rotChange1;
	private Quaternion rotChange2;
	private Quaternion rotChange3;
	private Quaternion rotChange4;
	private Quaternion rotChange5;
	private Quaternion rotChange6;
	private Quaternion rotChange7;
	private Quaternion rotChange8;
	private Quaternion rotChange9;
	private Quaternion rotChange10;
	private Quaternion rotChange11;
	private Quaternion rotChange12;
	private Quaternion rotChange13;
	private Quaternion rotChange14;
	private Quaternion rotChange15;
	private Quaternion rotChange16;
	private Quaternion rotChange17;
	private Quaternion rotChange18;
	private Quaternion rotChange19;
	private Quaternion rotChange20;
	private Quaternion rotChange21;
	private Quaternion rotChange22;
	private Quaternion rotChange23;
	private Quaternion rotChange24;
	private Quaternion rotChange25;
	private Quaternion rotChange26;
	private Quaternion rotChange27;
	private Quaternion rotChange28;
	private Quaternion rotChange29;

	/// <summary>
	/// Time since the last volley, compared with countShootTime, which is the number of seconds
	/// between volleys.
	/// </summary>
	private float countShootDelay;
	public float countShootTime;
	/// <summary>
	/// Volleys left to fire; each volley spawns 30 bullets.
	/// </summary>
	private int countShootAmount;
	
	void Start () {
		
		// With a DontDestroyPlayerSelected present, difficultyStatus 2 gives 13 volleys and any
		// other value gives 8; with none present it falls back to 13. For example, 13 volleys of
		// 30 bullets spawn 390 bullets in total.
		if (FindObjectsOfType<DontDestroyPlayerSelected> ().Length >= 1) {
			if (FindObjectOfType<DontDestroyPlayerSelected> ().difficultyStatus == 2) {
				countShootAmount = 13;
			}
			else {
				countShootAmount = 8;
			}
		}
		else {
			countShootAmount = 13;
		}
		
		// Starting the timer at countShootTime means the first Update after isON adds deltaTime,
		// passes the threshold and fires at once instead of waiting a full interval.
		countShootDelay = countShootTime;
		
		
		// Each Euler call passes transform.rotation's x and y components as x and y, and sets z to
		// the rotation's z component plus 90 plus the offset. For an unrotated object (x, y and z
		// components all 0), angles[i] = 45 gives a z of 135 degrees and angles[i] = 0 gives 90.
		rotChange0 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [0]);
		rotChange1 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [1]);
		rotChange2 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [2]);
		rotChange3 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [3]);
		rotChange4 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [4]);
		rotChange5 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [5]);
		rotChange6 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [6]);
		rotChange7 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [7]);
		rotChange8 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [8]);
		rotChange9 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [9]);
		rotChange10 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [10]);
		rotChange11 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [11]);
		rotChange12 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [12]);
		rotChange13 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [13]);
		rotChange14 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [14]);
		rotChange15 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [15]);
		rotChange16 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [16]);
		rotChange17 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [17]);
		rotChange18 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [18]);
		rotChange19 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [19]);
		rotChange20 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [20]);
		rotChange21 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [21]);
		rotChange22 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [22]);
		rotChange23 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [23]);
		rotChange24 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [24]);
		rotChange25 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [25]);
		rotChange26 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [26]);
		rotChange27 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [27]);
		rotChange28 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [28]);
		rotChange29 = Quaternion.Euler (transform.rotation.x, transform.rotation.y, transform.rotation.z + 90 + angles [29]);
		
		
		
		// Delays the first volley by 2.5 seconds; until then isON keeps Update idle.
		Invoke ("StartShoot", 2.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
		// The timer only advances while isON, so no time accumulates during the opening delay.
		if (isON) {
			
			countShootDelay += Time.deltaTime;
			
			// Both conditions are needed: once countShootAmount reaches 0, the timer keeps growing
			// but nothing more is spawned.
			if (countShootDelay > countShootTime && countShootAmount > 0) {
				
				// All 30 bullets share the same position and differ only in rotation, so each
				// volley spreads out from one point.
				Instantiate (magicBullet, transform.position, rotChange0);
				Instantiate (magicBullet, transform.position, rotChange1);
				Instantiate (magicBullet, transform.position, rotChange2);
				Instantiate (magicBullet, transform.position, rotChange3);
				Instantiate (magicBullet, transform.position, rotChange4);
				
				Instantiate (magicBullet, transform.position, rotChange5);
				Instantiate (magicBullet, transform.position, rotChange6);
				Instantiate (magicBullet, transform.position, rotChange7);
				Instantiate (magicBullet, transform.position, rotChange8);
				Instantiate (magicBullet, transform.position, rotChange9);
				
				Instantiate (magicBullet, transform.position, rotChange10);
				Instantiate (magicBullet, transform.position, rotChange11);
				Instantiate (magicBullet, transform.position, rotChange12);
				Instantiate (magicBullet, transform.position, rotChange13);
				Instantiate (magicBullet, transform.position, rotChange14);
				
				
				Instantiate (magicBullet, transform.position, rotChange15);
				Instantiate (magicBullet, transform.position, rotChange16);
				Instantiate (magicBullet, transform.position, rotChange17);
				Instantiate (magicBullet, transform.position, rotChange18);
				Instantiate (magicBullet, transform.position, rotChange19);
				
				Instantiate (magicBullet, transform.position, rotChange20);
				Instantiate (magicBullet, transform.position, rotChange21);
				Instantiate (magicBullet, transform.position, rotChange22);
				Instantiate (magicBullet, transform.position, rotChange23);
				Instantiate (magicBullet, transform.position, rotChange24);
				
				Instantiate (magicBullet, transform.position, rotChange25);
				Instantiate (magicBullet, transform.position, rotChange26);
				Instantiate (magicBullet, transform.position, rotChange27);
				Instantiate (magicBullet, transform.position, rotChange28);
				Instantiate (magicBullet, transform.position, rotChange29);
				
				// Resetting to 0 makes the next volley wait a full countShootTime. For
				// countShootTime 0.5 and 13 volleys, the last volley fires about 6 seconds after
				// the first.
				countShootDelay = 0;
				countShootAmount -= 1;
			}
		}
	}
	
	/// <summary>
	/// Called only through the Invoke in Start; it just enables firing.
	/// </summary>
	void StartShoot () {
		
		isON = true;
	}
}
