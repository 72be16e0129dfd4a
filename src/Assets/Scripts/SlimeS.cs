/*
 * Runs a ground slime that chases one of two players, leaps at them at intervals, then moves
 * slowly for a while after landing. Update first handles death and scoring, then picks which
 * player to follow and senses the ground. It may then start a jump, applies the script's own
 * gravity through GetGravity and sets the velocity by the phase in actionStatus: 0 chase, 1 jump
 * attack, 2 slowed chase after landing. OnTriggerEnter2D ends the jump on a Solid or OneWay
 * contact and subtracts HP on player hits, so death itself happens in a later Update. Animate
 * passes the phase to every child Animator.
 */
using UnityEngine;

public class SlimeS : MonoBehaviour 
{
    Rigidbody2D mybody;
    Animator[] animators;
    public GameObject slimeS_Death;     

    public int actionStatus;
    public int HP;
    public float moveSpeed;   
    float moveLowSpeed;
    float moveJumpAttackSpeed;
    public float jumpHeight;   

    bool jumped;            
    bool onGround;      
    public Transform groundSensor;     
    public LayerMask ground;    
    public float gravity;   
    float vsp;                 

    /// <summary>
    /// Seconds spent in phase 0. A jump starts once this exceeds countJumpTime while the slime is
    /// grounded.
    /// </summary>
    float countJumpDelay;     
    public float countJumpTime;
    /// <summary>
    /// Becomes true one second into a jump and gates the landing check in OnTriggerEnter2D. Solid
    /// or OneWay contacts during the first second therefore do not end the leap.
    /// </summary>
    bool canOnGround;       
    float countCanOnGroundDelay; 
    /// <summary>
    /// Seconds spent in phase 2. After 5 s the slime returns to phase 0.
    /// </summary>
    float countComeBackActionDelay;  

    /// <summary>
    /// True to chase the Player object, false to chase Player2P.
    /// </summary>
    bool follow1P;              

    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();
        // Range(0, 4) gives 0–3, and RandomFollowPlayer maps 0–1 to the first player, so each
        // target is chosen half the time.
        RandomFollowPlayer(Random.Range(0, 4));        
        jumped = false;
        countJumpDelay = 0;
        vsp = 0;
        countCanOnGroundDelay = 0;
        canOnGround = false;
        countComeBackActionDelay = 0;
        // Both speeds are derived once from moveSpeed: half for the slowed phase and plus 3 for
        // the leap. Example: moveSpeed 2 gives 1 and 5.
        moveLowSpeed = moveSpeed / 2;
        moveJumpAttackSpeed = moveSpeed + 3;
    }
    void Update()
    {
        //Slime Death 
        if (HP <= 0)
        {
            if (slimeS_Death != null)
            {
                Instantiate(slimeS_Death, transform.position, transform.rotation);
            }
            //Add Score Player
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                // Every living player gets 5 points for the kill, whichever one dealt the last
                // hit.
                FindObjectOfType<Player>().score += 5;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 5;
            }
            Destroy(gameObject);
        }
        //Follow 1P or 2P
        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            // With both players present, the target changes only when the current one is flagged
            // dead. A dead Player2P sends the slime to Player, and a dead Player sends it to
            // Player2P.
            if (!follow1P && FindObjectOfType<Player2P>().isDeath2P)
            {
                follow1P = true;
            }
            else if (follow1P && FindObjectOfType<Player>().isDeath)
            {
                follow1P = false;                
            }
        }
        else if (FindObjectsOfType<Player2P>().Length <= 0)
        {
            // Without a Player2P in the scene, the slime follows the first player.
            follow1P = true;            
        }
        //Slime touch ground -> stop gravity and change sprite
        onGround = Physics2D.OverlapCircle(groundSensor.transform.position, 0.01f, ground);
        // A jump needs the delay to have elapsed, no jump in progress and ground under the sensor.
        // Setting the y velocity here starts the leap before phase 1 takes over.
        if (countJumpDelay > countJumpTime && jumped == false && onGround == true)
        {
            jumped = true;
            countJumpDelay = 0;
            actionStatus = 1;         
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHeight);
        }
        // This runs after the jump check, so vsp starts accumulating in the same frame the leap
        // begins.
        GetGravity();
        if (actionStatus == 0)
        {            
            // The jump timer advances only in phase 0, so time in the slowed phase does not count
            // toward the next leap.
            countJumpDelay += Time.deltaTime;
            // The slime faces and moves toward the target's x. The sign of localScale stores the
            // facing that phase 1 reads. If the x values are exactly equal, nothing is set unless
            // the target is dead, in which case the slime stops.
            if (follow1P)
            {
                //follow and flip player
                if (transform.position.x < FindObjectOfType<Player>().transform.position.x)
                {
                    transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                    mybody.velocity = new Vector2(moveSpeed, vsp);
                }
                else if (transform.position.x > FindObjectOfType<Player>().transform.position.x)
                {
                    transform.localScale = new Vector3(-0.7f, 0.7f, 1f);
                    mybody.velocity = new Vector2(-1f * moveSpeed, vsp);
                }
                else if (FindObjectOfType<Player>().life <= 0)
                {
                    transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
                    mybody.velocity = new Vector2(0, 0);
                }
            }
            else if (!follow1P)
            {
                if (transform.position.x < FindObjectOfType<Player2P>().transform.position.x)
                {
                    transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                    mybody.velocity = new Vector2(moveSpeed, vsp);
                }
                else if (transform.position.x > FindObjectOfType<Player2P>().transform.position.x)
                {
                    transform.localScale = new Vector3(-0.7f, 0.7f, 1f);
                    mybody.velocity = new Vector2(-1f * moveSpeed, vsp);
                }
                else if (FindObjectOfType<Player2P>().life <= 0)
                {
                    transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
                    mybody.velocity = new Vector2(0, 0);
                }
            }
        }
        else if (actionStatus == 1)
        {               
            if (transform.localScale.x > 0)
            {
                // The vertical speed is the current one plus vsp, and vsp grows more negative each
                // frame, so the fall speeds up. Example: jumpHeight 5 and gravity 10 at 0.02 s per
                // frame give vsp -0.2, -0.4 and -0.6, and a y velocity of 4.8, 4.4 and 3.8,
                // leaving aside any physics change between frames.
                mybody.velocity = new Vector2(moveJumpAttackSpeed, mybody.velocity.y + vsp);                
            }
            else
            {
                mybody.velocity = new Vector2(-1f * moveJumpAttackSpeed, mybody.velocity.y + vsp);
            }            
        }
        else if (actionStatus == 2)
        {
            // Phase 2 is a five-second slowed chase after a landing. Resetting the counter gives
            // the next landing the full time.
            countComeBackActionDelay += Time.deltaTime;
            if (countComeBackActionDelay > 5f)
            {
                actionStatus = 0;
                countComeBackActionDelay = 0;
            }
            if (follow1P)
            {
                //follow and flip player
                if (transform.position.x < FindObjectOfType<Player>().transform.position.x)
                {
                    transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                    mybody.velocity = new Vector2(moveLowSpeed, vsp);
                }
                else if (transform.position.x > FindObjectOfType<Player>().transform.position.x)
                {
                    transform.localScale = new Vector3(-0.7f, 0.7f, 1f);
                    mybody.velocity = new Vector2(-1f * moveLowSpeed, vsp);
                }
                else if (FindObjectOfType<Player>().life <= 0)
                {
                    transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
                    mybody.velocity = new Vector2(0, 0);
                }
            }
            else if (!follow1P)
            {
                if (transform.position.x < FindObjectOfType<Player2P>().transform.position.x)
                {
                    transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                    mybody.velocity = new Vector2(moveLowSpeed, vsp);
                }
                else if (transform.position.x > FindObjectOfType<Player2P>().transform.position.x)
                {
                    transform.localScale = new Vector3(-0.7f, 0.7f, 1f);
                    mybody.velocity = new Vector2(-1f * moveLowSpeed, vsp);
                }
                else if (FindObjectOfType<Player2P>().life <= 0)
                {
                    transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
                    mybody.velocity = new Vector2(0, 0);
                }
            }
        }
        //Animation
        Animate();
    }
    #region Main Func    
    /// <summary>
    /// Values below 2 choose the first player; anything else chooses the second.
    /// </summary>
    void RandomFollowPlayer(int randomNumber)
    {
        if (randomNumber < 2)
        {
            follow1P = true;
        }
        else
        {
            follow1P = false;
        }
    }
    /// <summary>
    /// Integrates the script's vertical speed. While jumping or airborne it subtracts gravity ×
    /// deltaTime, and only resting on ground with no jump zeroes it. The landing timer also runs
    /// here; it sets canOnGround only during a jump and resets to 0 at that moment.
    /// </summary>
    void GetGravity()
    {
        if (jumped || !onGround)
        {
            vsp -= (gravity) * Time.deltaTime;
            countCanOnGroundDelay += Time.deltaTime;
            if (countCanOnGroundDelay > 1f && canOnGround == false && jumped == true)
            {
                countCanOnGroundDelay = 0;
                canOnGround = true;
            }
        }
        else if (jumped == false && onGround)
        {
            // Resting on ground keeps vsp at zero, so phase 0 and phase 2 velocities have no
            // vertical part.
            vsp = 0;           
        }
    }   
    void Animate()
    {
        for (int i = 0; i < animators.Length; i++)
        {          
            // Child animators read the phase through the ActionStatus parameter.
            animators[i].SetInteger("ActionStatus", actionStatus);            
        }
    }
    #endregion
    #region Trigger
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.tag == "Solid" || ifTouch.tag == "OneWay")
        {
            // A landing needs a jump in progress for at least one second. It switches to phase 2
            // and clears canOnGround for the next jump.
            if (jumped == true && canOnGround == true)
            {
                jumped = false;                
                canOnGround = false;
                actionStatus = 2;
            }
        }
        // Hits count only while this object is tagged Enemy. Each hit lowers HP by the value on
        // the instance FindObjectOfType returns, and gives the owning player 1 point if that
        // player is alive.
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            HP -= FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;             
            }            
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;             
            }            
        }
        if(tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;                
            }            
        }

        if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            HP -= FindObjectOfType<BulletState2P>().BulletAtk;           
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;               
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;          
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;              
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            HP -= FindObjectOfType<BoomState2P>().boomATK;           
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;               
            }
        }

        // A DeathZone only zeroes HP, so the next Update still runs the death effect and the
        // 5-point award.
        if (ifTouch.tag == "DeathZone")
        {
            HP = 0;
        }
        // An EnemiesKiller removes the slime directly, skipping the death effect and the score.
        if (ifTouch.tag == "EnemiesKiller")
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// This also removes the slime on any physics step while the overlap with an EnemiesKiller
    /// continues, not only on first contact.
    /// </summary>
    void OnTriggerStay2D(Collider2D ifStay)
    {
        if (ifStay.tag == "EnemiesKiller")
        {
            Destroy(gameObject);
        }
    }
    #endregion
}
