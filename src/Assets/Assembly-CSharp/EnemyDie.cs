/*
 * Plays a death corpse that faces and flies away from player one at horizontal speed 3 and upward
 * speed height, then removes itself after two seconds.
 */
using UnityEngine;
using XInputDotNetPure;

public class EnemyDie : MonoBehaviour {
	public float height;
	
	private int scale;
	
	private float runnerDieTime;
	
	// Use this for initialization
	void Start () {
		runnerDieTime = 2;
		scale = Mathf.Clamp((int) (FindObjectOfType<Player>().transform.position.x * 10000 - transform.position.x * 10000), -1, 1);
		transform.localScale = new Vector3(-scale, 1, 1);
		
		if(GetComponent<Rigidbody2D>() != null) {
			GetComponent<Rigidbody2D>().velocity = new Vector2(-scale * 3, height);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(runnerDieTime <= 0) {
			Destroy(gameObject);
		}
		
		else {
			runnerDieTime -= Time.deltaTime;
		}
		
	}
}
