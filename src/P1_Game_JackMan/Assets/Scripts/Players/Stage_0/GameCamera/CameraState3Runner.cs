/*
 * Pushes a Rigidbody2D to the right with impulses, at a speed chosen from the selected difficulty.
 * It pauses while an EnemyCar exists and the AttackZone is tagged Enemy. It stops for good once a
 * Boss3 exists.
 */
using UnityEngine;
using UnityEngine.UI;


public class CameraState3Runner : MonoBehaviour
{
    BoxCollider2D myBox2D;
    Rigidbody2D myBody;
    public float cameraRunSpeed;
    float originrunSpeed;
    bool isStop;


    void Start()
    {
        myBox2D = GetComponent<BoxCollider2D>();
        myBody = GetComponent<Rigidbody2D>();



        //Level Resolver
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            // Difficulty 3, 2, 1 and 0 give speeds 5, 3.5, 3 and 2. Any other value, or no
            // DontDestroyPlayerSelected, keeps the Inspector value.
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                cameraRunSpeed = 5.0f;
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                cameraRunSpeed = 3.5f;
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                cameraRunSpeed = 3.0f;
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                cameraRunSpeed = 2.0f;
            }
        }

        isStop = false;
        originrunSpeed = cameraRunSpeed;
    }

    void Update()
    {
        if (FindObjectsOfType<EnemyCar>().Length >= 1 && FindObjectOfType<AttackZone>().tag == "Enemy")
        {
            cameraRunSpeed = 0.0f;
            //StopBodyVelocity
            myBody.velocity = new Vector2(0, 0);
            isStop = true;
        }
        else
        {
            cameraRunSpeed = originrunSpeed;
            isStop = false;
        }

        if (FindObjectsOfType<Boss3>().Length >= 1)
        {
            cameraRunSpeed = 0.0f;
            // Zeroing originrunSpeed as well means the restore above yields 0 on later frames, so
            // the stop lasts even after Boss3 is gone.
            originrunSpeed = 0.0f;
            //StopBodyVelocity
            myBody.velocity = new Vector2(0, 0);
            isStop = true;
        }

        //Add Force Right
        if (myBody.velocity.x < 0.6 && (isStop == false))
        {
            // Impulses are added only while X velocity is under 0.6, along the body's local right;
            // one impulse can carry the body past that threshold.
            myBody.AddRelativeForce(Vector2.right * cameraRunSpeed, ForceMode2D.Impulse);

        }



    }


    void OnTriggerEnter2D(Collider2D ifTouch)
    {


    }
}
