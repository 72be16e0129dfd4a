/*
 * A sword projectile. It waits countStartGoTime before sliding sideways each frame, plays its
 * sound once after soundStartTime, and leaves a sword effect every countEffectTime seconds. Its
 * direction follows the x scale of Boss8, unless a Boss8_WaterHole exists, in which case it keeps
 * its base speed and an unflipped scale.
 */
using UnityEngine;

public class Boss8_Skill8_Bullet : MonoBehaviour
{
    private Rigidbody2D mybody;

    private GameObject boss8;

    public GameObject boss8_Skill8_SoundEffect;
    public GameObject boss8_Skill8_SwordEffect;

    public float moveSpeed;

    private bool canPlaySoundEffect;
    private float soundStartDelay;
    public float soundStartTime;

    private float countStartGoDelay;
    public float countStartGoTime;

    private float countEffectDelay;
    public float countEffectTime;
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();

        // With no Boss8 in the scene, the bullet schedules its own destruction.
        if (FindObjectsOfType<Boss8>().Length >= 1)
        {
            boss8 = FindObjectOfType<Boss8>().gameObject;
        }
        else
            Destroy(gameObject);

        if(FindObjectsOfType<Boss8_WaterHole>().Length >= 1)
        {
            // Translate moves in local space, so without a speed flip the bullet travels along the
            // rotation it was spawned with.
            transform.localScale = new Vector3(0.3f, 0.25f, 1);
        }
        else
        {
            if (boss8.transform.localScale.x > 0)
            {
                // A positive boss x scale reverses the speed and mirrors the sprite to match.
                moveSpeed = -moveSpeed;
                transform.localScale = new Vector3(-0.3f, 0.25f, 1);
            }
        }

        soundStartDelay = 0;
        countStartGoDelay = 0;
        countEffectDelay = 0;

        canPlaySoundEffect = true;
    }

    void Update()
    {
        countStartGoDelay += Time.deltaTime;
        soundStartDelay += Time.deltaTime;
        countEffectDelay += Time.deltaTime;

        if (countStartGoDelay > countStartGoTime)
        {
            // moveSpeed is applied per frame, not scaled by deltaTime.
            transform.Translate(moveSpeed, 0, 0);
        }

        if (soundStartDelay > soundStartTime)
        {
            // Pushing the timer to -999 keeps this branch from firing again for a long time, and
            // canPlaySoundEffect limits the sound to one play.
            soundStartDelay = -999;
            if (canPlaySoundEffect)
            {
                canPlaySoundEffect = false;
                Instantiate(boss8_Skill8_SoundEffect);
            }
        }

        if(countEffectDelay > countEffectTime)
        {
            countEffectDelay = 0f;
            // Each effect spawns at the bullet's current position, leaving a trail.
            Instantiate(boss8_Skill8_SwordEffect, transform.position, transform.rotation);
        }

    }

}
