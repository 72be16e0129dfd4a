/*
 * Shakes the attached object along one axis, Y through ShakeCameraFunction or X through
 * ShakeCameraXFunction, and then returns it to comeBackTarget. Each start call turns off the
 * target's full follow and turns on one of its axis flags. The target then keeps tracking the
 * State8 controller on the other axis. Update jitters the chosen axis until shakeTimer goes below
 * zero, while FixedUpdate eases that axis back with SmoothDamp. On expiry the follow flags are
 * restored, the axis snaps once to the target, and both shake flags are cleared.
 */
using UnityEngine;

public class CameraShakeForStage8 : MonoBehaviour
{
    public Vector2 myVector2;
    public float smoothTimeX;
    public float smoothTimeY;
    public GameObject comeBackTarget;


    public float shakeTimer;
    public float shakeAmount;
    public bool isShaking;
    public bool isShakingX;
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

        if (isShakingX)
        {
            //Follow target auto Come back
            float posX = Mathf.SmoothDamp(transform.position.x, comeBackTarget.transform.position.x, ref myVector2.x, smoothTimeX);
            transform.position = new Vector3(posX, transform.position.y, transform.position.z);
        }
    }


    void Update()
    {
        //Shake Logic
        if (shakeTimer >= 0)
        {
            turnBackChance = true;

            Vector2 myVector2 = Random.insideUnitCircle * shakeAmount;

            // If both flags are set, only the Y shake is applied here, although FixedUpdate eases
            // both axes.
            if (isShaking)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y + myVector2.y, transform.position.z);
            }
            else if (isShakingX)
            {
                transform.position = new Vector3(transform.position.x + myVector2.x, transform.position.y, transform.position.z);
            }

            shakeTimer -= Time.deltaTime;
        }
        else
        {

            //StartFollowCameraAgain
            comeBackTarget.GetComponent<CameraShakeComeBack>().startFollowCamera = true;
            // This block runs on every frame after expiry, not just once, so full follow stays on
            // and the axis flags stay off until the next start call.
            comeBackTarget.GetComponent<CameraShakeComeBack>().startFollowCameraX = false;
            comeBackTarget.GetComponent<CameraShakeComeBack>().startFollowCameraY = false;

            if (turnBackChance == true)
            {
                if (isShaking)
                {
                    //Follow Y vertical come back
                    transform.position = new Vector3(transform.position.x, comeBackTarget.transform.position.y, transform.position.z);

                }
                else if (isShakingX)
                {
                    //Follow X Horizon come back
                    transform.position = new Vector3(comeBackTarget.transform.position.x, transform.position.y, transform.position.z);
                }
            }

            turnBackChance = false;
            isShaking = false;
            isShakingX = false;


        }

    }

    //Do Shake Function
    public void ShakeCameraFunction(float shakePower, float shakeTime)
    {
        //Camera Shake
        comeBackTarget.GetComponent<CameraShakeComeBack>().startFollowCamera = false;
        // With only the Y flag on, CameraShakeComeBack keeps its own Y and follows the State8
        // controller's X, so the Y this shake returns to stays fixed.
        comeBackTarget.GetComponent<CameraShakeComeBack>().startFollowCameraY = true;
        shakeAmount = shakePower;
        shakeTimer = shakeTime;
        isShaking = true;
    }

    //Do Shake Function
    public void ShakeCameraXFunction(float shakePower, float shakeTime)
    {
        //Camera Shake
        comeBackTarget.GetComponent<CameraShakeComeBack>().startFollowCamera = false;
        // With only the X flag on, CameraShakeComeBack keeps its own X and follows the State8
        // controller's Y.
        comeBackTarget.GetComponent<CameraShakeComeBack>().startFollowCameraX = true;
        shakeAmount = shakePower;
        shakeTimer = shakeTime;
        isShakingX = true;
    }
}
