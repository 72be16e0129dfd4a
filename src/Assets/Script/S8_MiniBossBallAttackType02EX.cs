/*
 * A launcher that idles for 3 seconds and then spawns ballType02 every countShootTime seconds. It
 * copies the boss's Rigidbody2D velocity each frame so it travels with the boss. It destroys
 * itself when shootBallTime reaches zero or the boss's HP is at or below zero.
 */
using UnityEngine;

public class S8_MiniBossBallAttackType02EX : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator[] animators;
    public GameObject ballType02;
    public int actionStatus;
    private float countStartShootDelay;
    private float countShootDelay;
    public float countShootTime;
    /// <summary>
    /// If this starts at 0 or less, the launcher is destroyed on its first Update.
    /// </summary>
    public int shootBallTime;

    // Use this for initialization

    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();
        countStartShootDelay = 0;
        countShootDelay = 0;
    }

    // Update is called once per frame

    void Update()
    {
        if (FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss>().HP <= 0 || shootBallTime <= 0)
        {
            Destroy(gameObject);
        }

        if (actionStatus == 0)
        {
            countStartShootDelay += Time.deltaTime;
            if(countStartShootDelay > 3f)
            {
                countStartShootDelay = 0;
                actionStatus = 1;
            }
        }
        else if (actionStatus == 1)
        {
            countShootDelay += Time.deltaTime;
            // With shootBallTime 3 and countShootTime 0.5, shots come about 3.5, 4 and 4.5 seconds
            // after spawn, and the next frame removes the launcher.
            if(countShootDelay > countShootTime && shootBallTime > 0)
            {
                // Each shot uses this launcher's rotation, which S8_MiniBossBallAttackType02 turns
                // into its launch direction.
                Instantiate(ballType02, transform.position, transform.rotation);
                countShootDelay = 0;
                shootBallTime --;
            }
        }

        if(FindObjectsOfType<S8_MiniBoss>().Length >= 1)
        {
            mybody.velocity = FindObjectOfType<S8_MiniBoss>().GetComponent<Rigidbody2D>().velocity;
        }

        Animate();
    }

    // Animate

    void Animate()
    {
        for(int a = 0; a < animators.Length; a++)
        {
            animators[a].SetInteger("ActionStatus", actionStatus);
        }
    }
}
