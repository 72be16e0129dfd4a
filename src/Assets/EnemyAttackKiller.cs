/*
 * Destroys any object tagged EnemyAttack that enters this trigger.
 */
using UnityEngine;

public class EnemyAttackKiller : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.tag == "EnemyAttack")
        {
            Destroy(ifTouch.gameObject);
        }
    }
}
