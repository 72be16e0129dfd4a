/*
 * Spawns a burst weapon that fires fifteen copies of weaponS_import from its own position, one
 * second after appearing. Each copy is rotated by one of fifteen angles copied from the Player or
 * Player2P component, picked by this object's tag. Start copies the angles and schedules
 * GreenS_Attack, which fires a volley each second and reschedules itself until countS reaches
 * countS_Finish, then destroys this object. LastAttack fires one extra volley and destroys the
 * object at once, which cuts short any volleys still to come. All bullets in a volley share the
 * same origin and differ only in rotation.
 */
using UnityEngine;

public class GreenS : MonoBehaviour
{
    private Rigidbody2D myRigidbody;

    /// <summary>
    /// Fifteen spawn rotations, filled once in Start. Quaternion is a value type, so these are
    /// snapshots, and later changes to the player's fields do not reach them.
    /// </summary>
    private Quaternion refPlayerROT1;
    private Quaternion refPlayerROT2;
    private Quaternion refPlayerROT3;
    private Quaternion refPlayerROT4;
    private Quaternion refPlayerROT5;
    private Quaternion refPlayerROT6;
    private Quaternion refPlayerROT7;
    private Quaternion refPlayerROT8;
    private Quaternion refPlayerROT9;
    private Quaternion refPlayerROT10;
    private Quaternion refPlayerROT11;
    private Quaternion refPlayerROT12;
    private Quaternion refPlayerROT13;
    private Quaternion refPlayerROT14;
    private Quaternion refPlayerROT15;

    private float shootTime;
    private float BulletInterval; //間隔時間
    private float finishTime;

    /// <summary>
    /// countS counts the volleys fired so far. countS_Finish is how many volleys this object fires
    /// before it destroys itself, and Start sets it to 2.
    /// </summary>
    private int countS;
    private int countS_Finish;

    public GameObject weaponS_import;
    /// <summary>
    /// Holds only the most recent clone, because each Instantiate overwrites it, so earlier clones
    /// are not tracked here.
    /// </summary>
    private GameObject S_BulletClone;

    // Start is called before the first frame update
    void Start()
    {
        shootTime = 0;
        BulletInterval = 2.3f;
        finishTime = 1;

        countS = 0;
        countS_Finish = 2;

        // The tag picks whose angles to copy: SP_Bullet reads Player and SP_Bullet2P reads
        // Player2P. With any other tag the fifteen rotations keep their default values.
        if (this.tag == "SP_Bullet")
        {
            // The first slot takes rotChange and the rest take the numbered rotChangeWeaponGreen_S
            // fields in the order listed, so ROT1 to ROT15 line up with the spawn order in each
            // volley.
            refPlayerROT1 = FindObjectOfType<Player>().rotChange;
            refPlayerROT2 = FindObjectOfType<Player>().rotChangeWeaponGreen_S_1S;
            refPlayerROT3 = FindObjectOfType<Player>().rotChangeWeaponGreen_S_2S;
            refPlayerROT4 = FindObjectOfType<Player>().rotChangeWeaponGreen_S_3S;
            refPlayerROT5 = FindObjectOfType<Player>().rotChangeWeaponGreen_S_4S;
            refPlayerROT6 = FindObjectOfType<Player>().rotChangeWeaponGreen_S_5S;
            refPlayerROT7 = FindObjectOfType<Player>().rotChangeWeaponGreen_S_6S;
            refPlayerROT8 = FindObjectOfType<Player>().rotChangeWeaponGreen_S_7S;
            refPlayerROT9 = FindObjectOfType<Player>().rotChangeWeaponGreen_S_11S;
            refPlayerROT10 = FindObjectOfType<Player>().rotChangeWeaponGreen_S_12S;
            refPlayerROT11 = FindObjectOfType<Player>().rotChangeWeaponGreen_S_13S;
            refPlayerROT12 = FindObjectOfType<Player>().rotChangeWeaponGreen_S_14S;
            refPlayerROT13 = FindObjectOfType<Player>().rotChangeWeaponGreen_S_15S;
            refPlayerROT14 = FindObjectOfType<Player>().rotChangeWeaponGreen_S_16S;
            refPlayerROT15 = FindObjectOfType<Player>().rotChangeWeaponGreen_S_17S;
        }
        else if(this.tag == "SP_Bullet2P")
        {
            refPlayerROT1 = FindObjectOfType<Player2P>().rotChange;
            refPlayerROT2 = FindObjectOfType<Player2P>().rotChangeWeaponGreen_S_1S;
            refPlayerROT3 = FindObjectOfType<Player2P>().rotChangeWeaponGreen_S_2S;
            refPlayerROT4 = FindObjectOfType<Player2P>().rotChangeWeaponGreen_S_3S;
            refPlayerROT5 = FindObjectOfType<Player2P>().rotChangeWeaponGreen_S_4S;
            refPlayerROT6 = FindObjectOfType<Player2P>().rotChangeWeaponGreen_S_5S;
            refPlayerROT7 = FindObjectOfType<Player2P>().rotChangeWeaponGreen_S_6S;
            refPlayerROT8 = FindObjectOfType<Player2P>().rotChangeWeaponGreen_S_7S;
            refPlayerROT9 = FindObjectOfType<Player2P>().rotChangeWeaponGreen_S_11S;
            refPlayerROT10 = FindObjectOfType<Player2P>().rotChangeWeaponGreen_S_12S;
            refPlayerROT11 = FindObjectOfType<Player2P>().rotChangeWeaponGreen_S_13S;
            refPlayerROT12 = FindObjectOfType<Player2P>().rotChangeWeaponGreen_S_14S;
            refPlayerROT13 = FindObjectOfType<Player2P>().rotChangeWeaponGreen_S_15S;
            refPlayerROT14 = FindObjectOfType<Player2P>().rotChangeWeaponGreen_S_16S;
            refPlayerROT15 = FindObjectOfType<Player2P>().rotChangeWeaponGreen_S_17S;
        }

        myRigidbody = GetComponent<Rigidbody2D>();

        // The first volley comes one second after spawn. Invoke finds the method by its name
        // string, so renaming GreenS_Attack would stop the attack without a compile error.
        Invoke("GreenS_Attack", 1F);
    }

    private void GreenS_Attack()
    {
        shootTime += Time.deltaTime;

        // Trace with countS_Finish 2: the call at 1 s fires 15 bullets, countS becomes 1 and a new
        // call is queued. The call at 2 s fires 15 more, countS becomes 2 and the object is
        // destroyed, so 30 bullets in total.
        if (countS < countS_Finish )//第一種
        {
            // One clone per stored rotation, all placed at this object's current position.
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT1);
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT2);
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT3);
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT4);
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT5);
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT6);
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT7);
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT8);
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT9);
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT10);
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT11);
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT12);
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT13);
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT14);
            S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT15);

            countS++;

            // This check and the reschedule check below are complementary, so each call either
            // queues the next volley or ends the object, never both.
            if (countS >= countS_Finish)
            {
                Destroy(gameObject);
            }

            if (countS < countS_Finish)
            {
                Invoke("GreenS_Attack", 1F);
            }
        }
        else
        {
            CancelInvoke();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Public entry point that fires one more full volley of fifteen with the stored rotations,
    /// then destroys this object. Once the object is destroyed, any volley still queued by Invoke
    /// does not run.
    /// </summary>
    public void LastAttack()
    {
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT1);
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT2);
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT3);
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT4);
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT5);
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT6);
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT7);
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT8);
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT9);
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT10);
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT11);
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT12);
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT13);
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT14);
        S_BulletClone = Instantiate(weaponS_import, transform.position, refPlayerROT15);

        Destroy(gameObject);
    }
}
