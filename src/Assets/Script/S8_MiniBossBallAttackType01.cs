/*
 * A spinning ball that waits 2.5 seconds and then moves left at moveSpeed. Each frame it passes
 * actionStatus to every child Animator. It removes itself, spawning ballDeath if one is set, once
 * the boss's HP or an S8_MiniBossBallAttackType01EX's HP is at or below zero. It is also destroyed
 * when it leaves every camera's view.
 */
using UnityEngine;

public class S8_MiniBossBallAttackType01 : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator[] animators;
    public GameObject ballDeath;
    public int actionStatus;
    public float moveSpeed;
    private float countStartMoveDelay;
    public bool rotationLeft;
    private float rotChange;

    // Use this for initialization
    
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();
        transform.position = new Vector3(transform.position.x, transform.position.y, -1);
        countStartMoveDelay = 0;
        rotChange = 0;
        // An integer Random.Range excludes its upper bound, so this gives 0 or 1, and each spin
        // direction has an equal chance.
        RandomRotateLR(Random.Range(0, 2));
    }

    // Update is called once per frame

    void Update()
    {
        // Because && binds tighter than ||, either condition alone removes this ball.
        if(FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss>().HP <= 0 || 
           FindObjectsOfType<S8_MiniBossBallAttackType01EX>().Length >= 1 && FindObjectOfType<S8_MiniBossBallAttackType01EX>().HP <= 0)
        {
            if(ballDeath != null)
            {
                Instantiate(ballDeath, transform.position, transform.rotation);
            }
            Destroy(gameObject);
        }
        if (rotationLeft)
        {
            // The spin rate is 10 degrees per second, accumulated into rotChange without wrapping.
            rotChange -= 10 * Time.deltaTime;
        }
        else if(!rotationLeft)
        {
            rotChange += 10 * Time.deltaTime;
        }

        transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, rotChange);

        if (actionStatus == 0)
        {
            countStartMoveDelay += Time.deltaTime;
            // Status 0 lasts just over 2.5 seconds of frame time, then switches to 1 once and
            // resets the counter.
            if(countStartMoveDelay > 2.5f)
            {
                countStartMoveDelay = 0;
                actionStatus = 1;
            }

        }
        else if (actionStatus == 1)
        {
            // The velocity is reassigned every frame, so the speed stays at exactly moveSpeed to
            // the left.
            mybody.velocity = new Vector2(-moveSpeed, 0);
        }

        Animate();
    }

    // random rotate left or right while start

    private void RandomRotateLR(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                rotationLeft = true;
                break;
            case 1:
                rotationLeft = false;
                break;
        }
    }

    // animate settings

    private void Animate()
    {
        for(int a = 0; a < animators.Length; a++)
        {
            // The "ActionStatus" integer parameter lets each animator follow the 0-to-1 switch.
            animators[a].SetInteger("ActionStatus", actionStatus);
        }
    }

    // when bye bye

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
