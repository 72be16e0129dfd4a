/*
 * A ball that waits countStartToRunTime seconds and then runs left at moveSpeed, with child
 * Animators following actionStatus. In crazy mode it runs 5 faster and starts half a second
 * sooner. It spawns ballDeath if one is set and removes itself when the boss's HP or an
 * S8_MiniBossBallAttackType03EX's HP is at or below zero.
 */
using UnityEngine;

public class S8_MiniBossBallAttackType03 : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator[] animators;
    public GameObject ballDeath;
    public int actionStatus;
    public float moveSpeed;
    private float countStartToRunDelay;
    public float countStartToRunTime;

    // Use this for initialization
    
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();
        if (FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss>().crazyMode == true)
        {
            moveSpeed += 5;
            // For example, a wait of 1.5 becomes 1. A value at or below 0.5 would make it start
            // running on the first frame after spawning.
            countStartToRunTime -= 0.5f;
        }
    }

    // Update is called once per frame

    void Update()
    {
        // Because && binds tighter than ||, either condition alone removes the ball.
        if(FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss>().HP <= 0 ||
           FindObjectsOfType<S8_MiniBossBallAttackType03EX>().Length >= 1 && FindObjectOfType<S8_MiniBossBallAttackType03EX>().HP <= 0)
        {
            if (ballDeath != null)
            {
                Instantiate(ballDeath, transform.position, transform.rotation);
            }
            Destroy(gameObject);
        }

        if (actionStatus == 0)
        {
            countStartToRunDelay += Time.deltaTime;
            if(countStartToRunDelay > countStartToRunTime)
            {
                countStartToRunDelay = 0;
                actionStatus = 1;
            }
        }
        else if (actionStatus == 1)
        {
            // The velocity is reassigned every frame, so moveSpeed stays fixed from when the ball
            // starts running.
            mybody.velocity = new Vector2(-moveSpeed, 0);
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
