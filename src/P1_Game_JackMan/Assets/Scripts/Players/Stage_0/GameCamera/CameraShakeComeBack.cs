/*
 * Keeps this object lined up with whichever stage camera controller is present, giving the shake
 * scripts a point to settle back to. While startFollowCamera is set, it copies the State6
 * controller's full position, or only the X of the State7 or State8 controller. The shake scripts
 * clear that flag while shaking. CameraShakeForStage8 sets the axis flags instead, and each of
 * those copies one axis from the State8 controller.
 */
using UnityEngine;

public class CameraShakeComeBack : MonoBehaviour
{
    public bool startFollowCamera;
    public bool startFollowCameraX;
    public bool startFollowCameraY;


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // 1P or 2P
        if (startFollowCamera)
        {
            // State6 MiniBoss2
            if (FindObjectsOfType<CameraControllerState6>().Length >= 1)
            {
                // While the Stage 6 shake is running, this object holds still.
                if (FindObjectOfType<CameraShakeForS6MiniBoss2>().isShaking == false)
                {
                    transform.position = FindObjectOfType<CameraControllerState6>().transform.position;
                }
            }
            // For Stage7
            else if (FindObjectsOfType<CameraControllerState7>().Length >= 1)
            {
                transform.position = new Vector2(FindObjectOfType<CameraControllerState7>().transform.position.x, transform.position.y);
            }
            // For Stage8
            else if (FindObjectsOfType<CameraControllerState8>().Length >= 1)
            {
                transform.position = new Vector2(FindObjectOfType<CameraControllerState8>().transform.position.x, transform.position.y);
            }
        }

        // With only the X flag set, X is kept and Y comes from the State8 controller. With only
        // the Y flag set, the reverse happens. With both flags set, or neither, this does nothing.
        if (startFollowCameraX && !startFollowCameraY)
        {
            transform.position = new Vector2(transform.position.x, FindObjectOfType<CameraControllerState8>().transform.position.y);
        }
        else if (startFollowCameraY && !startFollowCameraX)
        {
            transform.position = new Vector2(FindObjectOfType<CameraControllerState8>().transform.position.x, transform.position.y);
        }


    }



    //Call this function in the end of state sync delegate animation key
    public void StayOnePointForStage6MiniBoss2()
    {
        transform.position = FindObjectOfType<CameraControllerState6>().transform.position;
    }
}
