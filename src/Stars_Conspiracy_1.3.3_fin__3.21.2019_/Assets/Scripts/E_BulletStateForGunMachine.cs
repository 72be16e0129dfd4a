/*
 * Launches a gun-machine bullet once at spawn and removes it when it touches a "BulletKiller"
 * trigger. Start picks a target player from the first E_GunMachine found. It then gives the body
 * one impulse toward that player along its own rotated x axis, plus a constant spin.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using XInputDotNetPure;

public class E_BulletStateForGunMachine : MonoBehaviour
{
    private Rigidbody2D myRigidbody;
    public float BulletSpeed;
    public float BulletSpinningSpeed;
    Quaternion rotation;
    int countI;
    Vector3 lookAtPos;
    Vector3 relative;
    float angle;
    Transform myTransform;
    Vector3 targetDir;
    Vector3 newDir;

    //*********
    void Start()
    {
        myTransform = transform;
        myRigidbody = GetComponent<Rigidbody2D>();

        // With no E_GunMachine in the scene the bullet destroys itself. Destroy waits until the
        // end of the frame, so the spin below is still set.
        if (FindObjectsOfType(type: typeof(E_GunMachine)).Length >= 1)
        {
            // Player is chosen when the found gun machine follows 1P or no Player2P exists;
            // otherwise Player2P is chosen if present. The side test uses E_BulletLaserCreator's
            // x, and equal x values give no push at all.
            if (FindObjectsOfType(type: typeof(Player)).Length >= 1 && (FindObjectOfType<E_GunMachine>().follow1P || FindObjectsOfType(type: typeof(Player2P)).Length <= 0))
            {
                if (FindObjectOfType<E_BulletLaserCreator>().transform.position.x < FindObjectOfType<Player>().transform.position.x)
                {
                    // AddRelativeForce works in the body's local frame, so the rotation the bullet
                    // was spawned with tilts this impulse.
                    myRigidbody.AddRelativeForce(force: Vector3.right * BulletSpeed, mode: ForceMode2D.Impulse);
                }
                if (FindObjectOfType<E_BulletLaserCreator>().transform.position.x > FindObjectOfType<Player>().transform.position.x)
                {
                    myRigidbody.AddRelativeForce(force: Vector3.left * BulletSpeed, mode: ForceMode2D.Impulse);
                }
            }

            else if (!FindObjectOfType<E_GunMachine>().follow1P && FindObjectsOfType(type: typeof(Player2P)).Length >= 1)
            {
                if (FindObjectOfType<E_BulletLaserCreator>().transform.position.x < FindObjectOfType<Player2P>().transform.position.x)
                {
                    myRigidbody.AddRelativeForce(force: Vector3.right * BulletSpeed, mode: ForceMode2D.Impulse);
                }
                if (FindObjectOfType<E_BulletLaserCreator>().transform.position.x > FindObjectOfType<Player2P>().transform.position.x)
                {
                    myRigidbody.AddRelativeForce(force: Vector3.left * BulletSpeed, mode: ForceMode2D.Impulse);
                }
            }
        }

        else
        {
            Destroy(obj: gameObject);
        }

        //不固定方向
        myRigidbody.angularVelocity = -BulletSpinningSpeed;


    }

    //*********
    void OnTriggerEnter2D(Collider2D ifToung)
    {
        if (ifToung.tag == "BulletKiller")
        {
            Destroy(obj: gameObject);
        }
    }

}
