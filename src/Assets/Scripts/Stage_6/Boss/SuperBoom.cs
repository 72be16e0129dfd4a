/*
 * A bomb that waits countChangeDownTime seconds, then falls with growing force. It stops on
 * touching Solid, OneWay or Player and explodes 0.85 seconds later. actionStatus is the shared
 * state: Update moves it forward, OnTriggerEnter2D jumps it to 2, and Animate copies it to every
 * child Animator each frame.
 */
using UnityEngine;

public class SuperBoom : MonoBehaviour
{
    Rigidbody2D mybody;
    AudioSource myAudio;
    Animator[] animators;
    public GameObject boom;
    public GameObject boomEffect;
    public GameObject superBoomReadySound;
    public float moveSpeed;
    float vsp;

    public int actionStatus;
    float countChangeDownDelay;
    public float countChangeDownTime;
    float countFinishDelay;

    // Use this for initialization
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        myAudio = GetComponent<AudioSource>();
        animators = GetComponentsInChildren<Animator>();
        Instantiate(superBoomReadySound, transform.position, transform.rotation);
    }

    // Update is called once per frame
    void Update()
    {
        if (actionStatus == 0)
        {
            countChangeDownDelay += Time.deltaTime;
            if (countChangeDownDelay > countChangeDownTime)
            {
                countChangeDownDelay = 0;
                myAudio.enabled = true;
                actionStatus = 1;
            }
        }
        else if (actionStatus == 1)
        {
            // vsp grows by moveSpeed per second and is applied as a push each frame, so the push
            // keeps growing; e.g. moveSpeed 2 gives vsp 1 after half a second.
            vsp += moveSpeed * Time.deltaTime;
            mybody.AddRelativeForce(Vector2.down * vsp, ForceMode2D.Impulse);
        }
        else if (actionStatus == 2)
        {
            countFinishDelay += Time.deltaTime;
            if (countFinishDelay > 0.85f)
            {
                // Destroy in Boom takes effect at the end of the frame, so Animate below still
                // runs once more.
                Boom();
            }
        }

        Animate();
    }

    void Boom()
    {
        Instantiate(boom, transform.position, transform.rotation);
        Instantiate(boomEffect, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetInteger("ActionStatus", actionStatus);
        }
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.tag == "Solid" || ifTouch.tag == "OneWay" || ifTouch.tag == "Player")
        {
            // Contact in any state, even during the first wait, stops the bomb and starts its
            // fuse.
            mybody.velocity = new Vector2(0, 0);
            actionStatus = 2;
        }
    }



}
