using UnityEngine;

/// <summary>
/// Removes player bullets that enter its trigger.
/// </summary>
public class Bulletkiller : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}



	void OnTriggerEnter2D(Collider2D bullet)
	{
		// E_Bullet is not listed here, so enemy bullets pass through.
		if (bullet.tag == "Bullet" || bullet.tag == "SP_Bullet" || bullet.tag == "Bullet2P" || bullet.tag == "SP_Bullet2P") {
			Destroy (bullet.gameObject);
		}
	}

}
