/*
 * Removes its object Boom_TimeOfDeath seconds after Start. With a value of zero or less, this
 * script never removes it.
 */
using UnityEngine;

public class Boss1BulletBoom : MonoBehaviour {

    public float Boom_TimeOfDeath;

	// Use this for initialization
	void Start () {
	    if(Boom_TimeOfDeath > 0)
        {
            Invoke("KO_Boom_Bullet", Boom_TimeOfDeath);
        }
	}
	
	void KO_Boom_Bullet () {
        Destroy(gameObject);
	}
}
