/*
 * Plays a boss's entry sequence as a timed state machine on actionStatus once isON is set. Status
 * 0 slides the body left at a decaying speed and spawns random run effects. Status 1 gives three
 * upward pushes one second apart, each with an effect, a sound object and a camera shake. Status 2
 * fades the sprite out while rising, and status 3 destroys the object. Animate copies actionStatus
 * and isON into every child animator each frame.
 */
using UnityEngine;

public class Boss8_InStage01 : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator[] animators;
    private SpriteRenderer mySprite;

    public GameObject[] statusZeroRunEffect;
    public GameObject statusOneEffect;

    public GameObject earthquakeSoundEffect;
    public CameraShakeForStage8 cameraShake;

    public bool isON;
    public int actionStatus;
    public float moveSpeed;
    public float upSpeed;

    /// <summary>
    /// Sprite alpha. It starts at 1 and loses one unit per second in status 2, so the fade takes
    /// about one second.
    /// </summary>
    private float color;

    private float countRunEffectDelay;
    int countStatusOneTime;
    private float countNextStatusDelay;

    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();
        mySprite = GetComponent<SpriteRenderer>();

        countRunEffectDelay = 0;
        countStatusOneTime = 0;
        countNextStatusDelay = 0;
        color = 1;
    }

    void Update()
    {
        if (isON == true)
        {
            // One timer serves statuses 0 and 1. It is reset to a chosen value at each transition
            // instead of being restarted from zero.
            countNextStatusDelay += Time.deltaTime;

            if (actionStatus == 0)
            {
                countRunEffectDelay += Time.deltaTime;
                mybody.velocity = new Vector2(-moveSpeed, 0);
                if (moveSpeed > 0)
                {
                    // Speed drops by one unit per second. The clamp below keeps it from turning
                    // negative, which would flip the velocity and slide the body right.
                    moveSpeed -= Time.deltaTime;
                }
                else if(moveSpeed <= 0)
                {
                    moveSpeed = 0;
                }

                if(countNextStatusDelay > 2f)
                {
                    mybody.velocity = new Vector2(0, 0);
                    // Starting status 1 at 0.7 instead of 0 makes the first push come only 0.3 s
                    // later. Each later push comes a full second after the one before.
                    countNextStatusDelay = 0.7f;
                    actionStatus = 1;
                }
                else if(countNextStatusDelay <= 2f && countRunEffectDelay > 0.3f)
                {
                    // Run effects appear about every 0.3 s during the 2 s slide.
                    countRunEffectDelay = 0;
                    // The integer Random.Range excludes its upper bound, so this yields 0 or 1,
                    // one for each of the two run effect prefabs.
                    RandomRunEffect(Random.Range(0, 2));
                }
            }

            else if (actionStatus == 1)
            {
                // Pushes fire at about 0.3 s, 1.3 s and 2.3 s into status 1. After the third, the
                // counter is 3, so the next frame takes the branch below.
                if(countNextStatusDelay > 1f && countStatusOneTime < 3)
                {
                    countNextStatusDelay = 0f;
                    countStatusOneTime++;
                    // The upward velocity is never cleared here, so the body keeps rising between
                    // pushes and on into status 2.
                    mybody.velocity = new Vector2(0, upSpeed);

                    if(statusOneEffect != null)
                    {
                        Instantiate(statusOneEffect, transform.position, transform.rotation);
                    }

                    if(earthquakeSoundEffect != null)
                    {
                        Instantiate(earthquakeSoundEffect, transform.position, transform.rotation);
                    }

                    cameraShake.ShakeCameraFunction(0.45f, 1.4f);
                }
                else if(countStatusOneTime >= 3)
                {
                    // The counter is reset so a later return to status 1 would allow three pushes
                    // again.
                    countStatusOneTime = 0;
                    actionStatus = 2;
                }
            }

            else if (actionStatus == 2)
            {
                color -= Time.deltaTime;
                mySprite.color = new Color(1, 1, 1, color);
                mybody.velocity = new Vector2(0, upSpeed);
                // After status 3 is set, the object is destroyed on the next frame.
                if(color <= 0)
                {
                    actionStatus = 3;
                }
            }
            else if(actionStatus == 3)
            {
                Destroy(gameObject);
            }






        }

        // This runs even while isON is false, so the animators get the idle state too.
        Animate();
    }

    /// <summary>
    /// Any value other than 0 or 1 spawns nothing. statusZeroRunEffect needs at least two entries.
    /// </summary>
    void RandomRunEffect(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                Instantiate(statusZeroRunEffect[0], transform.position, transform.rotation);
                break;
            case 1:
                Instantiate(statusZeroRunEffect[1], transform.position, transform.rotation);
                break;
        }
    }

    void Animate()
    {
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].SetInteger("ActionStatus", actionStatus);
            animators[i].SetBool("isON", isON);
        }

    }


}
