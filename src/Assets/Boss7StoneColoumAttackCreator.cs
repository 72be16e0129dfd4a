/*
 * Fires one volley of six stone columns from this object's position, one per frame, each at a
 * random rotation from the angles table, and then removes itself deathTime seconds later. At start
 * it mirrors itself horizontally when it sits left of the boss. The columns choose their own jump
 * and spin, so this object only decides where they appear and which way they face.
 */
using UnityEngine;

public class Boss7StoneColoumAttackCreator : MonoBehaviour {

	public GameObject stoneColoumAttack;
	public float deathTime;
	public float[] angles;

	private Quaternion rotChange0;
	private int countShootTime;

	void Start () {
		// Needs a Boss7 in the scene, otherwise FindObjectOfType returns null and this throws. The
		// columns are instantiated without a parent, so the scale flip does not change their
		// direction.
		if(transform.position.x < FindObjectOfType<Boss7>().transform.position.x){
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		}

		countShootTime = 0;
	}
	

	void Update () {
		// With countShootTime starting at 0, frames 1 to 6 each spawn one column, and the seventh
		// frame onward takes the else branch.
		if(countShootTime < 6){
			RandomRotChange(Random.Range(0,27));
			Instantiate(stoneColoumAttack, transform.position, rotChange0);
			countShootTime ++;
		}
		else{
			// This runs on every frame after the volley and schedules another LetDestroy each
			// time; the earliest one, deathTime after the first such frame, destroys the object.
			Invoke("LetDestroy", deathTime);
		}
	}

	//-------------------------Function----------------------------
	void RandomRotChange(int randomNumber){
		// Random.Range(0,27) yields 0 to 26, so angles needs at least 27 entries. For an unrotated
		// creator the quaternion x, y, z read here are 0, so drawing 5 with angles[5] = 45 gives
		// Euler(0, 0, 45).
		if(randomNumber == 0){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[0]);
		}
		else if(randomNumber == 1){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[1]);
		}
		else if(randomNumber == 2){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[2]);
		}
		else if(randomNumber == 3){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[3]);
		}
		else if(randomNumber == 4){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[4]);
		}
		else if(randomNumber == 5){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[5]);
		}
		else if(randomNumber == 6){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[6]);
		}
		else if(randomNumber == 7){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[7]);
		}
		else if(randomNumber == 8){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[8]);
		}
		else if(randomNumber == 9){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[9]);
		}
		else if(randomNumber == 10){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[10]);
		}
		else if(randomNumber == 11){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[11]);
		}
		else if(randomNumber == 12){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[12]);
		}
		else if(randomNumber == 13){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[13]);
		}
		else if(randomNumber == 14){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[14]);
		}
		else if(randomNumber == 15){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[15]);
		}
		else if(randomNumber == 16){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[16]);
		}
		else if(randomNumber == 17){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[17]);
		}
		else if(randomNumber == 18){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[18]);
		}
		else if(randomNumber == 19){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[19]);
		}
		else if(randomNumber == 20){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[20]);
		}
		else if(randomNumber == 21){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[21]);
		}
		else if(randomNumber == 22){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[22]);
		}
		else if(randomNumber == 23){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[23]);
		}
		else if(randomNumber == 24){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[24]);
		}
		else if(randomNumber == 25){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[25]);
		}
		else if(randomNumber == 26){
			rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + angles[26]);
		}

	}

	/// <summary>
	/// Reached only through the Invoke in Update.
	/// </summary>
	void LetDestroy(){
		Destroy(gameObject);
	}
}
