/*
 * Keeps this UI object, which survives scene loads, centred in x and y on whichever camera
 * controller exists, at a fixed depth of -5. Update checks the controller types in a fixed order,
 * CameraController and then CameraControllerState2 through CameraControllerState6, and follows the
 * first one it finds. With none present, it parks at (-999, -999, -5).
 */
using UnityEngine;

public class CameraFollowUI : MonoBehaviour
{
    void Awake()
    {
        // Carries this single instance over from scene to scene instead of letting each scene load
        // remove it.
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // Each branch searches the whole scene several times per frame. If more than one
        // controller type exists at once, the one earlier in this chain wins.
        if (FindObjectsOfType<CameraController>().Length >= 1)
        {
            transform.position = new Vector3(FindObjectOfType<CameraController>().transform.position.x, FindObjectOfType<CameraController>().transform.position.y, -5F);
        }
        else if (FindObjectsOfType<CameraControllerState2>().Length >= 1)
        {
            transform.position = new Vector3(FindObjectOfType<CameraControllerState2>().transform.position.x, FindObjectOfType<CameraControllerState2>().transform.position.y, -5F);
        }
        else if (FindObjectsOfType<CameraControllerState3>().Length >= 1)
        {
            transform.position = new Vector3(FindObjectOfType<CameraControllerState3>().transform.position.x, FindObjectOfType<CameraControllerState3>().transform.position.y, -5F);
        }
        else if (FindObjectsOfType<CameraControllerState4>().Length >= 1)
        {
            transform.position = new Vector3(FindObjectOfType<CameraControllerState4>().transform.position.x, FindObjectOfType<CameraControllerState4>().transform.position.y, -5F);
        }
        else if (FindObjectsOfType<CameraControllerState5>().Length >= 1)
        {
            transform.position = new Vector3(FindObjectOfType<CameraControllerState5>().transform.position.x, FindObjectOfType<CameraControllerState5>().transform.position.y, -5F);
        }
        else if (FindObjectsOfType<CameraControllerState6>().Length >= 1)
        {
            transform.position = new Vector3(FindObjectOfType<CameraControllerState6>().transform.position.x, FindObjectOfType<CameraControllerState6>().transform.position.y, -5F);
        }
        else
        {
            transform.position = new Vector3(-999F, -999F, -5F);
        }

    }
}
