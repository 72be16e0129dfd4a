/*
 * After shootDelayTime seconds from Start, spawns one eyesLaserBullet at this object's position,
 * using the prefab's own rotation.
 */
using UnityEngine;


public class Boss6P2_2ModeEyesBullet : MonoBehaviour {
    public GameObject eyesLaserBullet;
    public float shootDelayTime;
	void Start () {
        Invoke("Shoot", shootDelayTime);
	}
	
	void Update () {
		
	}

    private void Shoot()
    {
        Instantiate(eyesLaserBullet, transform.position, eyesLaserBullet.transform.rotation);
    }
}
