/*
 * Runs a large snail that crawls horizontally at a speed and health set by the difficulty and
 * selection stored on DontDestroyPlayerSelected. Below a quarter of its health it speeds up, and
 * it ends with a drawn-out death. HP is lowered from outside by the attack zone, and Update
 * reacts: it sets isDeath, stops the body, spawns bursts of death effects at random points, then
 * awards points and removes itself. The snail is also removed as soon as snailAttackZone no longer
 * exists.
 */
using UnityEngine;

public class Snail : MonoBehaviour 
{
    Rigidbody2D mybody;
    Animator[] animators;
    public GameObject snailDeath;
    public GameObject snailAttackZone;

    public int actionStatus;

    public float HP;
    float originHP;
    bool isDeath;
    public float moveSpeed;     
    float originSpeed;

    public Transform[] deathEffectPoint;
    int deathEffectTime;
    float countDeathEffectDelay;     

    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();

        #region For Selected Stage 8
        // Stored settings override the inspector HP and moveSpeed. Difficulty 0, 1 and 2 give
        // 300/0.25, 700/0.4 and 1000/0.5 when selected is 0, and 500/0.4, 900/0.45 and 1250/0.6
        // otherwise. Difficulty 3 gives 1350/0.62 either way. Without that object, or with any
        // other difficulty value, the inspector values stay.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 1000;
                    moveSpeed = 0.5f;
                }
                else
                {
                    HP = 1250;
                    moveSpeed = 0.6f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 700;
                    moveSpeed = 0.4f;
                }
                else
                {
                    HP = 900;
                    moveSpeed = 0.45f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 300;
                    moveSpeed = 0.25f;
                }
                else
                {
                    HP = 500;
                    moveSpeed = 0.4f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 1350;
                moveSpeed = 0.62f;
            }
        }
        #endregion

        // These are captured before the direction flip. originHP is the base for the speed-up
        // threshold, and originSpeed keeps the unsigned speed.
        originHP = HP;
        originSpeed = moveSpeed;
        #region For Snail in 2 Player       
        // The x velocity is -moveSpeed, so a positive speed moves the snail left. A snail that
        // starts left of the CameraControllerState8 object is mirrored and given a negative speed,
        // so it crawls right.
        if (transform.position.x < FindObjectOfType<CameraControllerState8>().transform.position.x)
        {
            transform.localScale = new Vector3(-0.7f, 0.7f, 1);
            moveSpeed = -1 * moveSpeed;
        }
        #endregion
        isDeath = false;
        deathEffectTime = 0;         
        countDeathEffectDelay = 0;
    }

    void Update()
    {
        if (HP <= 0 && !isDeath)
        {
            isDeath = true;
        }
        else if (HP < (originHP / 4) && actionStatus == 0)
        {
            actionStatus = 1;
            moveSpeed *= 2;
        }
        // Unity's == null also holds after the referenced object is destroyed, so destroying the
        // attack zone removes the snail.
        if (snailAttackZone == null)
        {
            Destroy(gameObject);
        }
        if (actionStatus == 0 && !isDeath)
        {
            mybody.velocity = new Vector2(-1f * moveSpeed, 0f);
        }
        else if (actionStatus == 1 && !isDeath)
        {
            mybody.velocity = new Vector2(-1f * moveSpeed, 0f);
        }
        if (isDeath)
        {
            // Dropping the Enemy tag means any check that matches Enemy no longer matches this
            // object.
            tag = "Untagged";
            mybody.velocity = new Vector2(0f, 0f);            
            countDeathEffectDelay += Time.deltaTime;
            // Each wait of more than 0.15 s spawns two effects. Bursts are allowed while
            // deathEffectTime is 0 through 20, which gives 21 bursts and 42 effects over at least
            // about 3.15 s. After that the next branch awards 5000 to each living player and
            // destroys the snail.
            if (countDeathEffectDelay > 0.15f && deathEffectTime <= 20)
            {
                RandomDeathEffectPoint(Random.Range(0, 10));
                RandomDeathEffectPoint(Random.Range(0, 10));
                countDeathEffectDelay = 0;
                deathEffectTime++;
            }
            else if (deathEffectTime > 20)
            {
                if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 5000;
                }
                if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 5000;
                }
                Destroy(gameObject);
            }
        }
        Animate();
    }

    /// <summary>
    /// Range(0, 10) gives 0–9. Indexes 0–8 use deathEffectPoint entries, so the array needs at
    /// least nine, and 9 uses the snail's own position.
    /// </summary>
    void RandomDeathEffectPoint(int randomNumber)
    {
        switch(randomNumber)
        {
            case 0:
                Instantiate(snailDeath, deathEffectPoint[0].position, deathEffectPoint[0].rotation);
                break;
            case 1:
                Instantiate(snailDeath, deathEffectPoint[1].position, deathEffectPoint[1].rotation);
                break;
            case 2:
                Instantiate(snailDeath, deathEffectPoint[2].position, deathEffectPoint[2].rotation);
                break;
            case 3:
                Instantiate(snailDeath, deathEffectPoint[3].position, deathEffectPoint[3].rotation);
                break;
            case 4:
                Instantiate(snailDeath, deathEffectPoint[4].position, deathEffectPoint[4].rotation);
                break;
            case 5:
                Instantiate(snailDeath, deathEffectPoint[5].position, deathEffectPoint[5].rotation);
                break;
            case 6:
                Instantiate(snailDeath, deathEffectPoint[6].position, deathEffectPoint[6].rotation);
                break;
            case 7:
                Instantiate(snailDeath, deathEffectPoint[7].position, deathEffectPoint[7].rotation);
                break;
            case 8:
                Instantiate(snailDeath, deathEffectPoint[8].position, deathEffectPoint[8].rotation);
                break;
            case 9:
                Instantiate(snailDeath, transform.position, transform.rotation);
                break;
        }        
    }

    void Animate()
    {
        // Both the phase and the death flag go to every child Animator.
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].SetInteger("ActionStatus", actionStatus);
            animators[i].SetBool("isDeath", isDeath);
        }
    }
}
