/*
 * Spawns copies of a prefab at randomized intervals while switched on, using the same timing as
 * AlienRunnerCreator but with no facing logic. Update queues EnemyShoot on each active frame.
 * EnemyShoot adds frame time unless the game is stopped, and spawns once the total reaches
 * createEnemiesDelay.
 */
using UnityEngine;

public class AlienSCreator : MonoBehaviour
{
    public GameObject importEnemy;
    private float enemyShootDelay;
    public float createEnemiesDelay;
    public bool isON;
    // Use this for initialization
    void Start()
    {
        RamdomStartDelay(Random.Range(0, 4));
    }

    // Update is called once per frame
    void Update()
    {
        if (isON)
        {
            Invoke("EnemyShoot", 0.1f);
        }
    }

    private void EnemyShoot()
    {
        if (FindObjectsOfType(typeof(DontDestroyPlayerSelected)).Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().isStop == false)
            {
                enemyShootDelay += Time.deltaTime;
            }
        }
        if (enemyShootDelay >= createEnemiesDelay)
        {
            Instantiate(importEnemy, transform.position, transform.rotation);
            enemyShootDelay = 0;
            RamdomNumber(Random.Range(0, 4));
        }
    }

    /// <summary>
    /// Sets the time carried over after a spawn: 0 or 1 gives 0, 2 gives 4 and 3 gives 2. Example:
    /// with createEnemiesDelay 6, a result of 4 leaves 2 s until the next spawn.
    /// </summary>
    private void RamdomNumber(int randomNumber)
    {
        if (randomNumber <= 1)
        {
            enemyShootDelay = 0;
        }
        if (randomNumber >= 3)
        {
            enemyShootDelay = 2;
        }
        if (randomNumber == 2)
        {
            enemyShootDelay = 4;
        }
    }

    private void RamdomStartDelay(int randomNumber)
    {
        if (randomNumber <= 1)
        {
            enemyShootDelay = 1;
        }
        if (randomNumber >= 3)
        {
            enemyShootDelay = 3;
        }
        if (randomNumber == 2)
        {
            enemyShootDelay = 5;
        }
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Only the main camera pauses this creator. EnemyCreatorON restarts it and EnemyCreatorOFF
        // removes it.
        if (ifTouch.tag == "MainCamera")
        {
            isON = false;
        }
        if (ifTouch.tag == "EnemyCreatorON")
        {
            isON = true;
        }
        if (ifTouch.tag == "EnemyCreatorOFF")
        {
            Destroy(gameObject);
        }
    }
}
