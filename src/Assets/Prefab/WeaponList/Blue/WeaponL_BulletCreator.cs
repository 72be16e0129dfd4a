/*
 * Spawns a laser burst. Update counts lifetime, requests the repeating Laser every 0.3 seconds,
 * and destroys the object after 3 seconds. Laser makes one weaponL_import clone per call until 8
 * exist, then cancels every pending invoke on this component.
 */
using UnityEngine;

public class WeaponL_BulletCreator : MonoBehaviour
{
    private Rigidbody2D myRigidbody;
    private float shootTime;
    private float BulletInterval;
    private float finishTime;
    private int shootLaser;
    private int countLaser;
    private int countLaserFinish;
    public GameObject weaponL_SpeedShoot;
    public GameObject weaponL_import;
    private GameObject L_BulletSpeedShootClone;
    private GameObject L_BulletClone;
    private GameObject[] bulletKillList;



    // Start is called before the first frame update
    void Start()
    {
        shootTime = 0;
        shootLaser = 0;
        BulletInterval = 3.0f;
        finishTime = 1f;
        countLaser = 0;
        countLaserFinish = 8;
        myRigidbody = GetComponent<Rigidbody2D>();
        
    }

    // Update is called once per frame
    void Update()
    {
        shootTime += Time.deltaTime;
        // The shared countLaser caps the clones at countLaserFinish no matter how many times this
        // schedule has been requested.
        InvokeRepeating("Laser", 0f, 0.3f);
        if(shootTime > BulletInterval)
        {
            // The object is destroyed after BulletInterval seconds whether or not all 8 clones
            // were made.
            Destroy(this.gameObject);
        }

    }

    void Laser()
    {
        if(countLaser < countLaserFinish)
        {
            L_BulletClone = Instantiate(weaponL_import, transform.position, transform.rotation);
            countLaser++;

        }else
        {
            // CancelInvoke with no method name stops all invokes on this behaviour at once.
            CancelInvoke();
        }
        

    }
}
