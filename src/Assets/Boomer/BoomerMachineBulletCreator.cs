/*
 * Launches a short-lived projectile upward and, after 0.55 seconds, bursts it into a group of six
 * bullets at configured angles. Start adds moveUpSpeed to the vertical velocity and schedules Boom
 * by name. Boom fills the rotation fields from changeAngles, spawns the BoomDeath effect, spawns
 * one group picked by a random number, and then removes the object. CheckAngles must run before
 * RandomShoot because the shared rotation fields are set only there.
 */
using UnityEngine;

public class BoomerMachineBulletCreator : MonoBehaviour {

    private CircleCollider2D myCircle2D;
    private Rigidbody2D myBody;
    public GameObject BoomBullet;
    public GameObject BoomDeath;
    public float moveUpSpeed;
    /// <summary>
    /// Angles are in degrees around z. CheckAngles reads indices 0 to 11, so fewer than twelve
    /// entries throws IndexOutOfRangeException.
    /// </summary>
    public float[] changeAngles;
    /// <summary>
    /// The rotations are shared between CheckAngles and RandomShoot, and each case of RandomShoot
    /// fires a consecutive block of six.
    /// </summary>
    Quaternion rotChange0, rotChange1, rotChange2, rotChange3, rotChange4, rotChange5,
                rotChange6, rotChange7, rotChange8, rotChange9, rotChange10, rotChange11,
                rotChange12, rotChange13, rotChange14, rotChange15, rotChange16, rotChange17;

    // Use this for initialization
    void Start () {
        myCircle2D = GetComponent<CircleCollider2D>();
        myBody = GetComponent<Rigidbody2D>();
        myBody.velocity = new Vector2(myBody.velocity.x, myBody.velocity.y + moveUpSpeed);
        Invoke("Boom", 0.55f);
    }
	
	void Boom () {
        // The rotations are recomputed on each burst, so they use the transform as it is at that
        // moment.
        CheckAngles();
        Instantiate(BoomDeath, transform.position, transform.rotation);
        // The random int selects the case, and with it the six rotations that are used.
        RandomShoot(Random.Range(0, 2));
        Destroy(gameObject);
    }

    void RandomShoot(int randomNumber)
    {
        switch (randomNumber)
        {
            // Group 0 fires along changeAngles[0] to [5]. For example, six entries spaced 60
            // degrees apart give an even ring of bullets.
            case 0:
                Instantiate(BoomBullet, transform.position, rotChange0);
                Instantiate(BoomBullet, transform.position, rotChange1);
                Instantiate(BoomBullet, transform.position, rotChange2);
                Instantiate(BoomBullet, transform.position, rotChange3);
                Instantiate(BoomBullet, transform.position, rotChange4);
                Instantiate(BoomBullet, transform.position, rotChange5);
                break;
            // Group 1 fires along changeAngles[6] to [11].
            case 1:
                Instantiate(BoomBullet, transform.position, rotChange6);
                Instantiate(BoomBullet, transform.position, rotChange7);
                Instantiate(BoomBullet, transform.position, rotChange8);
                Instantiate(BoomBullet, transform.position, rotChange9);
                Instantiate(BoomBullet, transform.position, rotChange10);
                Instantiate(BoomBullet, transform.position, rotChange11);
                break;
            case 2:
                Instantiate(BoomBullet, transform.position, rotChange12);
                Instantiate(BoomBullet, transform.position, rotChange13);
                Instantiate(BoomBullet, transform.position, rotChange14);
                Instantiate(BoomBullet, transform.position, rotChange15);
                Instantiate(BoomBullet, transform.position, rotChange16);
                Instantiate(BoomBullet, transform.position, rotChange17);
                break;
        }
    }

    void CheckAngles()
    {
        // The x and y arguments are taken from the transform's rotation components, and z is taken
        // from the array.
        rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, changeAngles[0]);
        rotChange1 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, changeAngles[1]);
        rotChange2 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, changeAngles[2]);
        rotChange3 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, changeAngles[3]);
        rotChange4 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, changeAngles[4]);
        rotChange5 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, changeAngles[5]);
        rotChange6 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, changeAngles[6]);
        rotChange7 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, changeAngles[7]);
        rotChange8 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, changeAngles[8]);
        rotChange9 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, changeAngles[9]);
        rotChange10 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, changeAngles[10]);
        rotChange11 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, changeAngles[11]);
    }
}
