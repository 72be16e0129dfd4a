using UnityEngine;

public class Boss8_StayZone : MonoBehaviour
{
    public float deathTime;

    // Start is called before the first frame update
    void Start()
    {
        // Invoke looks the method up by name, so renaming LetsDestroy silently stops the removal.
        Invoke("LetsDestroy", deathTime);

        // The zone spawns at half size while the boss is in status 7.
        if(FindObjectsOfType<Boss8>().Length >= 1 && FindObjectOfType<Boss8>().actionStatus == 7)
        {
            transform.localScale = new Vector3(0.5f, 0.5f, 1);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void LetsDestroy()
    {
        Destroy(gameObject);
    }
}
