/*
 * Drives a fired special-weapon bullet. At Start it gets an impulse along its own right axis, a
 * clockwise spin and an optional timed self-destruct. On touching an Enemy or WeaponBox it spawns
 * a hit effect and then reacts according to its weapon colour and type.
 */
using UnityEngine;

public class SP_BulletState : MonoBehaviour {

	private Rigidbody2D myRigidbody;
	public GameObject bulletFinish;
	public GameObject purpleS_BOOM;


	public int BulletAtk;
	public float BulletSpeed;
    public float BulletSpinningSpeed;
    public float WeaponSP_TimeOfDeath;
    public string WeaponStatus;
    public string WeaponType;



	// Use this for initialization
	void Start () {

		myRigidbody = GetComponent<Rigidbody2D>();
		// The impulse is applied in local space, so the bullet's rotation at spawn sets its travel
		// direction.
		myRigidbody.AddRelativeForce (Vector3.right * BulletSpeed, ForceMode2D.Impulse);
        myRigidbody.angularVelocity = -BulletSpinningSpeed;

        if (WeaponSP_TimeOfDeath > 0)
        {
            // With a lifetime of zero or less no timer is set, and the bullet lasts until it hits
            // something.
            Invoke("KO_WeaponSP_Bullet", WeaponSP_TimeOfDeath);
        }
	}

    void KO_WeaponSP_Bullet()
    {
        Destroy(this.gameObject);
    }

	void OnTriggerEnter2D(Collider2D ifTouch) {
        if (ifTouch.tag == "Enemy" || ifTouch.tag == "WeaponBox") {
            if (WeaponStatus == "Green" && WeaponType == "S")
            {
                Instantiate(bulletFinish, transform.position, transform.rotation);
                // Unlike the other two branches, this one does not destroy the bullet; it calls
                // LastAttack on its GreenS component instead.
                GetComponent<GreenS>().LastAttack();

            }

            else if (WeaponStatus == "Purple" && WeaponType == "S")
            {
                Instantiate(bulletFinish, transform.position, transform.rotation);
                Instantiate(purpleS_BOOM, transform.position, transform.rotation);
                Destroy(this.gameObject);
            }

            else
            {
                Instantiate(bulletFinish, transform.position, transform.rotation);
                Destroy(this.gameObject);
            }
		}
	}

}
