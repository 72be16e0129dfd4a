/*
 * Shakes the attached object vertically only, leaving X alone, and returns it to comeBackTarget's
 * Y. ShakeCameraFunction starts a run and stops the target's CameraShakeComeBack from following.
 * Update adds the Y part of a random offset each frame until shakeTimer goes below zero, while
 * FixedUpdate eases Y toward the target. On expiry, Y snaps once to the target and isShaking is
 * cleared.
 */
using UnityEngine;

public class CameraShakeForStage7 : MonoBehaviour
{
    public Vector2 myVector2;
    public float smoothTimeX;
    public float smoothTimeY;
    public GameObject comeBackTarget;


    public float shakeTimer;
    public float shakeAmount;
    public bool isShaking;
    bool turnBackChance;



    void Start()
    {
        turnBackChance = true;
    }


    void FixedUpdate()
    {
        if (isShaking)
        {
            //Follow target auto Come back
            float posY = Mathf.SmoothDamp(transform.position.y, comeBackTarget.transform.position.y, ref myVector2.y, smoothTimeY);
            transform.position = new Vector3(transform.position.x, posY, transform.position.z);
        }
    }


    void Update()
    {
        if (shakeTimer >= 0)
        {
            turnBackChance = true;

            Vector2 myVector2 = Random.insideUnitCircle * shakeAmount;
            transform.position = new Vector3(transform.position.x, transform.position.y + myVector2.y, transform.position.z);
            shakeTimer -= Time.deltaTime;
        }
        else
        {
            if (turnBackChance == true)
            {
                //Follow Y vertical come back
                transform.position = new Vector3(transform.position.x, comeBackTarget.transform.position.y, transform.position.z);
            }

            // turnBackChance makes the snap happen only on the first frame after expiry; later
            // frames leave the position alone.
            turnBackChance = false;
            isShaking = false;
        }


    }

    //Do Shake Function
    public void ShakeCameraFunction(float shakePower, float shakeTime)
    {
        //Camera Shake
        comeBackTarget.GetComponent<CameraShakeComeBack>().startFollowCamera = false;
        shakeAmount = shakePower;
        shakeTimer = shakeTime;
        isShaking = true;
    }
}
