/*
 * Until its launch 1.5 seconds after Start, this fireball copies the boss's velocity while the
 * start line is on. At launch it gets one horizontal impulse set by the boss's facing and one
 * downward impulse. Touching a Solid spawns an explosion, shakes the camera and destroys the
 * fireball. In crazy mode only the object named SolidPlace counts, and the boss's fireBallStep
 * chooses between the normal and the EX explosion.
 */
using UnityEngine;

public class Boss7FireBall : MonoBehaviour
{
    private Rigidbody2D mybody;
    private AudioSource myAudio;
    private Transform boss7;
    public bool shooting;
    public Transform readyPosition;

    public GameObject fireBallBoom;
    public GameObject fireBallBoomEX;
    private CameraShakeForStage7 cameraShake;

    public float moveSpeed;
    public float downSpeed;

    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        myAudio = GetComponent<AudioSource>();
        cameraShake = FindObjectOfType<CameraShakeForStage7>();
        boss7 = FindObjectOfType<Boss7>().transform;
        // The Invoke call names ShootNow as a string, so renaming that method would stop the
        // launch without a compile error.
        Invoke("ShootNow", 1.5f);
    }//Start

    void Update()
    {
        if (FindObjectsOfType<Boss7StartLine>().Length >= 1 && FindObjectOfType<Boss7StartLine>().isON && !shooting)
        {
            mybody.velocity = FindObjectOfType<Boss7>().GetComponent<Rigidbody2D>().velocity;
        }
    }//Update

    private void ShootNow()
    {
        myAudio.enabled = true;
        shooting = true;
        // A boss with positive x scale sends the ball left; zero or negative x scale sends it
        // right.
        if (boss7.transform.localScale.x > 0)
        {
            mybody.AddRelativeForce(Vector2.left * moveSpeed, ForceMode2D.Impulse);
        }
        else
        {
            mybody.AddRelativeForce(Vector2.right * moveSpeed, ForceMode2D.Impulse);
        }
        mybody.AddRelativeForce(Vector2.down * downSpeed, ForceMode2D.Impulse);
    }//ShootNow

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Outside crazy mode, any object tagged Solid ends the fireball.
        if (ifTouch.tag == "Solid" && !FindObjectOfType<Boss7>().crazyMode)
        {
            Instantiate(fireBallBoom, this.transform.position, this.transform.rotation);
            cameraShake.ShakeCameraFunction(0.8f, 2.25f);
            Destroy(this.gameObject);
        }

        if (ifTouch.tag == "Solid" && ifTouch.name == "SolidPlace" && FindObjectOfType<Boss7>().crazyMode)
        {
            // A fireBallStep of 0 gives the normal blast with shake (0.8, 2.25); any other value
            // gives the EX blast with a stronger shake (1, 2.9).
            if (FindObjectOfType<Boss7>().fireBallStep == 0)
            {
                Instantiate(fireBallBoom, this.transform.position, this.transform.rotation);
                cameraShake.ShakeCameraFunction(0.8f, 2.25f);
            }
            else
            {
                Instantiate(fireBallBoomEX, this.transform.position, this.transform.rotation);
                cameraShake.ShakeCameraFunction(1f, 2.9f);
            }
            Destroy(this.gameObject);
        }
    }//OnTriggerEnter2D
}//class
