/*
 * Destroys any object entering this trigger that is tagged Enemy, EnemyWaiting or EnemyCreator.
 */
using UnityEngine;

public class EnemiesKiller : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.tag == "Enemy" || ifTouch.tag == "EnemyWaiting" || ifTouch.tag == "EnemyCreator")
        {
            Destroy(ifTouch.gameObject);
        }
    }
}
