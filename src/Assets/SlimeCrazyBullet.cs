/*
 * Moves one lobbed crazy-mode bullet. Start gives it a random impulse along its own up axis and
 * randomly scales the inspector moveSpeed. Update then holds horizontal speed at moveSpeed and
 * pulls it down by an accumulating vsp.
 */
using UnityEngine;

public class SlimeCrazyBullet : MonoBehaviour {

	private Rigidbody2D mybody;

	public float moveSpeed;
	private float upSpeed;
	public float gravity;
	private float vsp; //垂直加速度(vertical speed)

	void Start() {
		mybody = GetComponent<Rigidbody2D>();

		RandomUpSpeed (Random.Range(0, 8));
		RandomSpeed (Random.Range(0, 11));

		vsp = 0;
		mybody.AddRelativeForce (Vector2.up * upSpeed, ForceMode2D.Impulse);
	}

	void Update () {

		vsp -= gravity*Time.deltaTime;
		mybody.velocity = new Vector2 (moveSpeed, mybody.velocity.y + vsp);
	}

	/// <summary>
	/// Range(0, 11) gives 0 to 10, a multiplier from 1 to 3 in steps of 0.2; e.g. moveSpeed 2 with
	/// pick 4 becomes 3.6.
	/// </summary>
	void RandomSpeed (int randomNumber) {

		switch (randomNumber)
		{
			case 0: 

				moveSpeed *= 1; 
				break;
				
			case 1: 
				
				moveSpeed *= 1.2f; 
				break;
				
			case 2: 
				
				moveSpeed *= 1.4f; 
				break;
				
			case 3: 
				
				moveSpeed *= 1.6f; 
				break;
				
			case 4: 
				
				moveSpeed *= 1.8f; 
				break;
				
			case 5: 
				
				moveSpeed *= 2; 
				break;
				
			case 6: 
				
				moveSpeed *= 2.2f; 
				break;
				
			case 7: 
				
				moveSpeed *= 2.4f; 
				break;
				
			case 8: 
				
				moveSpeed *= 2.6f; 
				break;
				
			case 9: 
				
				moveSpeed *= 2.8f; 
				break;
				
			case 10: 
				
				moveSpeed *= 3; 
				break;
		}

	}

	/// <summary>
	/// Range(0, 8) gives 0 to 7, an impulse from 5 to 8.5 in steps of 0.5.
	/// </summary>
	void RandomUpSpeed (int randomNumber) {

		switch (randomNumber)
		{
			case 0: 
				
				upSpeed = 5; 
				break;
				
			case 1: 
				
				upSpeed = 5.5f; 
				break;
				
			case 2: 
				
				upSpeed = 6; 
				break;
				
			case 3: 
				
				upSpeed = 6.5f; 
				break;
				
			case 4: 
				
				upSpeed = 7; 
				break;
				
			case 5: 
				
				upSpeed = 7.5f; 
				break;
				
			case 6: 
				
				upSpeed = 8; 
				break;
				
			case 7: 
				
				upSpeed = 8.5f; 
				break;
		}

	}
}
