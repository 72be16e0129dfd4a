/*
 * Drives an egg that is launched with a random sideways speed, a random upward kick and a random
 * spin, falls under the script's own gravity and hatches after it lands. Update writes the
 * velocity straight from moveSpeed and vsp every frame. actionStatus holds the phase: 0 while
 * airborne and spinning, and 1 once OnTriggerEnter2D touches Solid or OneWay. In phase 1 the egg
 * spawns the slimeS prefab once and later removes itself, and Animate copies the phase to every
 * child Animator.
 */
using UnityEngine;

public class SlimeEgg : MonoBehaviour 
{
    Rigidbody2D mybody;
    Animator[] animators;
    CapsuleCollider2D myCapsule;

    public GameObject slimeS;   

    /// <summary>
    /// Phase shared with the animators: 0 is airborne and 1 is landed. Within this class only
    /// OnTriggerEnter2D changes it.
    /// </summary>
    public int actionStatus;

    bool isLeft;   

    float angles;    
    public float moveSpeed;     
    float upSpeed;      
    bool jumped;                
    public float gravity;     
    /// <summary>
    /// Vertical speed kept by this script rather than by the physics engine. Update copies it into
    /// the Rigidbody's velocity each frame.
    /// </summary>
    float vsp;                    

    bool canCreateSlime;        
    /// <summary>
    /// Seconds since landing. It drives both the hatch at 0.4 s and the removal at 2 s.
    /// </summary>
    float countFinishEggDelay;     

    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();
        myCapsule = GetComponent<CapsuleCollider2D>();       

        // Random.Range with int arguments excludes the upper bound, so these calls give 0–25, 0–5
        // and 0–1, which match the cases in each picker exactly.
        RandomSpeed(Random.Range(0, 26));
        RandomUpSpeed(Random.Range(0, 6));
        rotLR(Random.Range(0, 2));
        // The impulse is applied along the egg's own up axis, so any rotation it starts with tilts
        // the kick.
        mybody.AddRelativeForce(Vector2.up * upSpeed, ForceMode2D.Impulse);
        angles = 0;
        // Starting with jumped true lets Update switch the collider on once, in the first frame
        // vsp turns negative.
        jumped = true;
        RandomVSP(Random.Range(0, 3));
        canCreateSlime = true;
        countFinishEggDelay = 0;       
    }

    void Update()
    {
        //Get Gravity
        if (vsp > -2.0f && actionStatus == 0)
        {
            // Gravity pulls only while vsp is above -2. Once a frame takes it to -2 or below it
            // stops changing, and the -4 clamp acts only if a single large step pushed it that
            // far. Example: gravity 5 at 60 fps lowers vsp by about 0.083 per frame.
            vsp -= (gravity) * Time.deltaTime;
        }
        else if (vsp <= -4.0f && actionStatus == 0)
        {
            vsp = -4.0f;
        }
        else if (actionStatus == 1)
        {
            // A landed egg holds still vertically.
            vsp = 0;
        }
        if (actionStatus == 0)
        {
            if (isLeft)
            {
                // The spin is 10.5 degrees per frame and is not scaled by Time.deltaTime, so its
                // rate follows the frame rate.
                angles -= 10.5f;
            }
            else
            {
                angles += 10.5f;
            }
            transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, angles);
        }
        else if (actionStatus == 1)
        {
            // The 0.4 s branch runs once because it clears canCreateSlime. After that only the 2 s
            // check can match, so the egg spawns at most one slime and lasts about 2 s after
            // landing.
            countFinishEggDelay += Time.deltaTime;
            if (countFinishEggDelay > 0.4f && canCreateSlime)
            {
                canCreateSlime = false;
                if (slimeS != null)
                {
                    Instantiate(slimeS, transform.position, transform.rotation);                  
                }
            }
            else if (countFinishEggDelay > 2f)
            {
                Destroy(gameObject);
            }            
        }
        if (vsp < 0.0f && jumped)
        {
            // Clearing jumped makes this block run only once per egg.
            jumped = false;    
            //for prevent player push other enemy
            myCapsule.enabled = true;
            myCapsule.isTrigger = true;
        }
        // This runs in both phases. After landing both terms are zero, which holds the egg in
        // place.
        mybody.velocity = new Vector2(moveSpeed, vsp);        

        //Animation
        Animate();
    }
    #region Main Func
    /// <summary>
    /// Chooses the spin direction: 0 spins with a decreasing angle, 1 with an increasing one.
    /// </summary>
    void rotLR(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                isLeft = true;
                break;
            case 1:
                isLeft = false;
                break;
        }
    }
    /// <summary>
    /// Scales the inspector moveSpeed by a factor picked from the index. Indexes 0–12 give 1.0 to
    /// 2.2 in steps of 0.1, and 13–25 give the same magnitudes negated, which flips the horizontal
    /// direction. Example: moveSpeed 2 with index 14 becomes -2.2. It multiplies in place, so each
    /// call compounds on the current value.
    /// </summary>
    void RandomSpeed(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                moveSpeed *= 1.0f;
                break;
            case 1:
                moveSpeed *= 1.1f;
                break;
            case 2:
                moveSpeed *= 1.2f;
                break;
            case 3:
                moveSpeed *= 1.3f;
                break;
            case 4:
                moveSpeed *= 1.4f;
                break;
            case 5:
                moveSpeed *= 1.5f;
                break;
            case 6:
                moveSpeed *= 1.6f;
                break;
            case 7:
                moveSpeed *= 1.7f;
                break;
            case 8:
                moveSpeed *= 1.8f;
                break;
            case 9:
                moveSpeed *= 1.9f;
                break;
            case 10:
                moveSpeed *= 2.0f;
                break;
            case 11:
                moveSpeed *= 2.1f;
                break;
            case 12:
                moveSpeed *= 2.2f;
                break;
            case 13:
                moveSpeed *= -1.0f;
                break;
            case 14:
                moveSpeed *= -1.1f;
                break;
            case 15:
                moveSpeed *= -1.2f;
                break;
            case 16:
                moveSpeed *= -1.3f;
                break;
            case 17:
                moveSpeed *= -1.4f;
                break;
            case 18:
                moveSpeed *= -1.5f;
                break;
            case 19:
                moveSpeed *= -1.6f;
                break;
            case 20:
                moveSpeed *= -1.7f;
                break;
            case 21:
                moveSpeed *= -1.8f;
                break;
            case 22:
                moveSpeed *= -1.9f;
                break;
            case 23:
                moveSpeed *= -2.0f;
                break;
            case 24:
                moveSpeed *= -2.1f;
                break;
            case 25:
                moveSpeed *= -2.2f;
                break;
        }
    }
    /// <summary>
    /// Maps 0–5 to the strength of the upward impulse applied in Start.
    /// </summary>
    void RandomUpSpeed(int randomNumber)
    {        
        switch (randomNumber)
        {
            case 0:
                upSpeed = 1.3f;
                break;
            case 1:
                upSpeed = 1.8f;
                break;
            case 2:
                upSpeed = 2.0f;
                break;
            case 3:
                upSpeed = 2.2f;
                break;
            case 4:
                upSpeed = 2.4f;
                break;
            case 5:
                upSpeed = 2.6f;
                break;
        }
    }
    /// <summary>
    /// Sets the starting vertical speed to one of three values, so eggs rise for different times
    /// before gravity takes vsp below zero.
    /// </summary>
    void RandomVSP(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                vsp = 1.0f;
                break;
            case 1:
                vsp = 1.6f;
                break;
            case 2:
                vsp = 2.3f;
                break;
        }
    }
    void Animate()
    {
        for (int i = 0; i < animators.Length; i++)
        {
            // Child animators read the phase through the ActionStatus integer parameter.
            animators[i].SetInteger("ActionStatus", actionStatus);            
        }
    }
    #endregion
    #region Trigger
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // && binds tighter than ||, so either tag counts only while the egg is still airborne.
        // This keeps a second contact from resetting the landed state.
        if (ifTouch.tag == "Solid" && actionStatus == 0 || ifTouch.tag == "OneWay" && actionStatus == 0)
        {
            actionStatus = 1;
            vsp = 0f;
            moveSpeed = 0f;
            mybody.velocity = new Vector2(0f, 0f);
            transform.rotation = Quaternion.Euler(0, 0, 0);
            // The landed egg is set to 0.4 scale with no rotation.
            transform.localScale = new Vector3(0.4f, 0.4f, 1);
        }
    }
    #endregion
}
