/*
 * Each frame, checks the linked mini boss's HP; at zero or below, it spawns six death effects,
 * returns the stage camera to following, and destroys the group object.
 */
using UnityEngine;

public class s6_MiniBossWallR : MonoBehaviour
{
    public GameObject miniBoss1;
    public GameObject wallR_Death;
    public GameObject groupDeath;
    /// <summary>
    /// Must hold at least six points, because indexes 0 to 5 are read.
    /// </summary>
    public Transform[] deathEffectPosition;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //Die case.
        if (miniBoss1.GetComponent<s6_MiniBoss1>().HP <= 0)
        {
            // All six effects use this object's rotation; only their positions differ.
            Instantiate(wallR_Death, deathEffectPosition[0].position, transform.rotation);
            Instantiate(wallR_Death, deathEffectPosition[1].position, transform.rotation);
            Instantiate(wallR_Death, deathEffectPosition[2].position, transform.rotation);
            Instantiate(wallR_Death, deathEffectPosition[3].position, transform.rotation);
            Instantiate(wallR_Death, deathEffectPosition[4].position, transform.rotation);
            Instantiate(wallR_Death, deathEffectPosition[5].position, transform.rotation);
            // Stops the camera's rightward auto-scroll and switches it to following.
            FindObjectOfType<CameraControllerState6>().autoRunRight = false;
            FindObjectOfType<CameraControllerState6>().isFollowing = true;
            Destroy(groupDeath.gameObject);
        }
    }
}
