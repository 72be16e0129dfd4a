/*
 * Launches an ice projectile with a single impulse along its local up direction at Start, after
 * lowering moveSpeed by one unless difficultyStatus is 2. Touching an object named
 * LastBossZonePlace or tagged OneWay destroys it, spawning IceBulletDeath first if one is
 * assigned.
 */
using UnityEngine;

public class Boss6P2_2ModeIceBullet02 : MonoBehaviour {
    Rigidbody2D mybody;
    public GameObject IceBulletDeath;
    public float moveSpeed;
	void Start () {
        mybody = GetComponent<Rigidbody2D>();
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus != 2)
            {
                moveSpeed--;
            }
        }
        mybody.AddRelativeForce(Vector3.up * moveSpeed, ForceMode2D.Impulse);
    }

	void Update () {

	}
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.name == "LastBossZonePlace" || ifTouch.tag == "OneWay")
        {
            if (IceBulletDeath != null)
            {
                Instantiate(IceBulletDeath, transform.position, transform.rotation);
            }
            Destroy(gameObject);
        }
    }
}
