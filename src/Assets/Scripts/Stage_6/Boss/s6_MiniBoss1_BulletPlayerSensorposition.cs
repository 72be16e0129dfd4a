/*
 * Each frame, snaps this object to the BulletPosition transform's position.
 */
using UnityEngine;

public class s6_MiniBoss1_BulletPlayerSensorposition : MonoBehaviour
{
    public Transform BulletPosition;

    void Start()
    {

    }

    
    void Update()
    {
        transform.position = BulletPosition.position;
    }
}
