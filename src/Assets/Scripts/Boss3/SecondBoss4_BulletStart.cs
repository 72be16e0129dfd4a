/*
 * Works as a delayed launcher: Start schedules Death after deathTime seconds and precomputes two
 * rotations offset on z by angles[0] and angles[1], so angles needs at least two entries. Death
 * fires one bullet at the launcher's rotation, adds the two offset ones only while a Boss4Second
 * is in crazyMode, then removes the launcher.
 */
using UnityEngine;

public class SecondBoss4_BulletStart : MonoBehaviour
{
    public float deathTime;
    public GameObject bullet;
    public float[] angles; 
    private Quaternion rotChange0;
    private Quaternion rotChange1;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("Death",deathTime);
        rotChange0 = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + angles[0]); 
        rotChange1 = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + angles[1]);

    }

    private void Death()
    {
        Instantiate(bullet, transform.position, transform.rotation);
        if(FindObjectsOfType<Boss4Second>().Length >=1 && FindObjectOfType<Boss4Second>().crazyMode)
        {
            Instantiate(bullet, transform.position, rotChange0);
            Instantiate(bullet, transform.position, rotChange1);
        }
        Destroy(this.gameObject);
    }
}
