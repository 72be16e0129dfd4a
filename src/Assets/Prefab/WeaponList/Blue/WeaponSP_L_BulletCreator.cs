/*
 * Spawns a short special laser burst. Update counts lifetime, requests the repeating LaserSP every
 * 0.5 seconds, and destroys the object after 0.8 seconds. LaserSP makes one weaponL_import clone
 * per call until 20 exist, then cancels every pending invoke on this component.
 */
using UnityEngine;

public class WeaponSP_L_BulletCreator : MonoBehaviour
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
    private GameObject L_BulletClone;



    // Start is called before the first frame update
    void Start()
    {
        shootTime = 0;
        shootLaser = 0;
        BulletInterval = 0.8f;
        finishTime = 1f;
        countLaser = 0;
        countLaserFinish = 20;
        myRigidbody = GetComponent<Rigidbody2D>();
    
        
    }

    // Update is called once per frame
    void Update()
    {
        shootTime += Time.deltaTime;
        // The shared countLaser caps the clones at countLaserFinish no matter how many times this
        // schedule has been requested.
        InvokeRepeating("LaserSP", 0f, 0.5f);
        if(shootTime > BulletInterval)
        {
            // Destroying the object after BulletInterval seconds also stops any invokes still
            // pending.
            Destroy(this.gameObject);
        }

    }

    void LaserSP()
    {
        if(countLaser < countLaserFinish)
        {
            L_BulletClone = Instantiate(weaponL_import, transform.position, transform.rotation);
            
            countLaser++;
        }else
        {
            CancelInvoke();
        }
        

    }
}
