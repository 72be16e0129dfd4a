/*
 * Spawns the stage-three boss once: when the main camera's collider enters this trigger it turns
 * off pausing, creates Boss3 at the set point and removes itself so it cannot trigger again.
 */
using UnityEngine;

public class Boss3Start: MonoBehaviour
{
    public GameObject Boss3;
    public Transform Boss3CreatePosition;

    void Start()
    {

    }

    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.tag == "MainCamera")
        {
            if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().canPause == true)
                {
                    FindObjectOfType<DontDestroyPlayerSelected>().canPause = false;
                }
            }
            Instantiate(Boss3, Boss3CreatePosition.position, Boss3CreatePosition.rotation);
            Destroy(gameObject);
        }
    }
}
