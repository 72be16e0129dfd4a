/*
 * Destroys its own GameObject deathTime seconds after Start.
 */
using UnityEngine;

public class DeathEffect : MonoBehaviour
{
    public float deathTime;

    void Start()
    {
        Invoke("Death", deathTime);
    }

    void Death()
    {
        Destroy(gameObject);
    }
}
