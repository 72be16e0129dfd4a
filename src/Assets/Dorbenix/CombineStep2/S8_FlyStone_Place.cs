using UnityEngine;

public class S8_FlyStone_Place : MonoBehaviour
{
    public GameObject placeDeath;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Spawns placeDeath at this spot when one is assigned, then removes the stone place.
    /// </summary>
    public void LetsDestroy()
    {
        if(placeDeath != null)
        {
            Instantiate(placeDeath, transform.position, transform.rotation);
        }

        Destroy(gameObject);
    }
}
