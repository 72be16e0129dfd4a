/*
 * A flying enemy that, while isON is true, drops toward one of the two players, drifts in a
 * slowing zig-zag, fires a three-bullet spread toward the side where its target is, waits, and
 * repeats. Start sets its stats from a persistent DontDestroyPlayerSelected object's
 * difficultyStatus and selected fields, then picks a random drift direction and a target player.
 * Update runs a state machine on actionStatus, driven by timers summed from Time.deltaTime, and
 * the follow1P flag decides whether Player or Player2P is tracked. The trigger callbacks subtract
 * damage from HP by the tag of what touched it and add score to the player the hit is credited to;
 * Update destroys the UFO once HP is zero or less.
 */
using UnityEngine;

public class MiniUFO : MonoBehaviour
{
    private Rigidbody2D mybody;

    public GameObject UFO_Death;
    /// <summary>
    /// Spawned in a volley when the target is to the left (positive localScale.x); UFO_BulletR is
    /// used when it is to the right.
    /// </summary>
    public GameObject UFO_BulletL;
    public GameObject UFO_BulletR;
    public GameObject UFO_ShootEffect;

    /// <summary>
    /// Only movement and shooting are gated by this flag; the death check and target switching in
    /// Update run even while it is false.
    /// </summary>
    public bool isON;
    /// <summary>
    /// The cycle runs 0, 1, 2, 3, then back to 0 or 1 depending on height above the target.
    /// </summary>
    public int actionStatus;      //0:down to player 1:moving around 2:shoot 3:wait after attack

    public int HP;
    public float moveSpeed;          //UFO normal horizontal moveSpeed during attack
    /// <summary>
    /// Captured after the difficulty override in Start, so each direction flip in state 1 restores
    /// the difficulty-adjusted speed, not the inspector value.
    /// </summary>
    private float originMoveSpeed;
    public float upAndDownMoveSpeed; //UFO vertical moveSpeed during attack
    private float originUpAndDownMoveSpeed;
    private bool isUP;               //Is UFO will up or down during attack
    private bool isLeft;             //Is UFO will left or right during attack
    private float countChangeIsUpDelay; //Count time to switch isUp 
    private float countChangeIsLeftDelay;  //Count time to switch isLeft 
    public float countChangeIsUpTime;     //Limited time to keep countChangeIsUpDelay > 0
    public float countChangeIsLeftTime;   //Limited time to keep countChangeIsLeftDelay > 0
    /// <summary>
    /// Needs at least two entries, since Start reads indexes 0 and 1 to build the two angled bullet
    /// rotations.
    /// </summary>
    public float[] rotChange;              //bullet offset rotation
    private Quaternion bulletRotate01;
    private Quaternion bulletRotate02;
    private float countLetsShootDelay;   //Count time to switch status
    public float countLetsShootTime;     //Limited time to switch from attack to shooting
    private float countBulletShootDelay;
    /// <summary>
    /// Delay inside state 2 before the volley; it is not changed by the difficulty table, so it
    /// keeps the inspector value.
    /// </summary>
    public float countBulletShootTime;
    private float countWaitAfterAttackDelay; //Count time to wait after shooting
    public float countWaitAfterAttackTime;   //Limited time to keep countWaitAfterAttackDelay > 0
    /// <summary>
    /// True tracks Player, false tracks Player2P.
    /// </summary>
    private bool follow1P;

    // Use this for initialization
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();

        // Stats are overridden only when a DontDestroyPlayerSelected exists and difficultyStatus
        // is 0 to 3; otherwise the inspector values stay. For example difficulty 1 with selected 0
        // gives HP 8, speeds of 4, shooting after 6.5 s of drifting and a 2.5 s wait.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
		{
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 10;
                    moveSpeed = 4.5f;
                    upAndDownMoveSpeed = 4.5f;
                    countLetsShootTime = 5.7f;
                    countWaitAfterAttackTime = 2f;
                }
                else
                {
                    HP = 15;
                    moveSpeed = 5f;
                    upAndDownMoveSpeed = 5f;
                    countLetsShootTime = 5.3f;
                    countWaitAfterAttackTime = 1.5f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 8;
                    moveSpeed = 4f;
                    upAndDownMoveSpeed = 4f;
                    countLetsShootTime = 6.5f;
                    countWaitAfterAttackTime = 2.5f;
                }
                else
                {
                    HP = 9;
                    moveSpeed = 4.2f;
                    upAndDownMoveSpeed = 4.2f;
                    countLetsShootTime = 6.2f;
                    countWaitAfterAttackTime = 2.2f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 5;
                    moveSpeed = 3.5f;
                    upAndDownMoveSpeed = 3.5f;
                    countLetsShootTime = 7.5f;
                    countWaitAfterAttackTime = 3.2f;
                }
                else
                {
                    HP = 7;
                    moveSpeed = 3.8f;
                    upAndDownMoveSpeed = 3.8f;
                    countLetsShootTime = 7f;
                    countWaitAfterAttackTime = 2.8f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                // Difficulty 3 ignores selected and uses one set of values.
                HP = 18;
                moveSpeed = 5.3f;
                upAndDownMoveSpeed = 5.3f;
                countLetsShootTime = 4.8f;
                countWaitAfterAttackTime = 1.35f;
            }
        }

        // Random.Range with ints excludes the upper bound, so 0 to 3 each pick one of the four
        // diagonal start directions.
        RandomDistance(Random.Range(0,4));

        originMoveSpeed = moveSpeed;
        originUpAndDownMoveSpeed = upAndDownMoveSpeed;

        //속도가 적용될 방향에 회전값을 사전에 배정
        bulletRotate01 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + rotChange[0]);
        // Both spread rotations are fixed here once and are not recomputed later; only localScale
        // changes afterward.
        bulletRotate02 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + rotChange[1]);

        // Starting this timer at 1.5 makes the first vertical flip come 1.5 s earlier than later
        // ones; with countChangeIsUpTime 3, the first flip is after 1.5 s of drifting, then every
        // 3 s.
        countChangeIsUpDelay = 1.5f;
        countChangeIsLeftDelay = 0;
        countLetsShootDelay = 0;
        countBulletShootDelay = 0;
        countWaitAfterAttackDelay = 0;

        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            // Values 0 and 1 target Player, 2 and 3 target Player2P, so each is equally likely.
            RandomFollowPlayer(Random.Range(0,4));
        }
        else
        {
            follow1P = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //set death function
        if (HP <= 0)
        {
            if (UFO_Death != null) {
                Instantiate(UFO_Death, transform.position, transform.rotation);
            }
            // Destroy takes effect at the end of the frame, so the rest of this Update still runs
            // once.
            Destroy(gameObject);
        }

        //target to 2p
        if (FindObjectsOfType<Player2P>().Length >= 1 && !follow1P && FindObjectOfType<Player2P>().isDeath2P)
        {
            // Retargets away from a dead 2P. If both players are dead, this branch and the next
            // alternate on each frame, flipping follow1P every frame.
            follow1P = true;
        }
        else if (FindObjectsOfType<Player2P>().Length >= 1 && follow1P && FindObjectOfType<Player>().isDeath)
        {
            follow1P = false;
        }else if(FindObjectsOfType<Player2P>().Length <= 0)
        {
            // Without a second player the UFO always tracks Player.
            follow1P = true;
        }

        //UFO action
        if (isON) {
            //if UFO is far right to player, UFO's look left
            if (follow1P)
            {
                // Scale x of 1 when the UFO is right of its target, -1 when left; state 2 reads
                // this sign to choose the bullet prefab.
                if (transform.position.x > FindObjectOfType<Player>().transform.position.x)
                {
                    transform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    transform.localScale = new Vector3(-1f, 1f, 1f);
                }
            }else if (!follow1P)
            {
                if (transform.position.x > FindObjectOfType<Player2P>().transform.position.x)
                {
                    transform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    transform.localScale = new Vector3(-1f, 1f, 1f);
                }
            }
            //down to player
            if (actionStatus == 0)
            {
                 //keep down
                mybody.velocity = new Vector2(0, -upAndDownMoveSpeed);
                // Velocity is set downward every frame first, so on the arriving frame it is
                // zeroed once the UFO is within 2.5 units above the target's y.
                if (follow1P) {
                    //if UFO is under position of player 
                    if (transform.position.y <= FindObjectOfType<Player>().transform.position.y + 2.5f)
                    {
                  //stop down
                        mybody.velocity = new Vector2(0, 0f);
                        actionStatus = 1;
                    }
                }else if(!follow1P)
                {
                    if (transform.position.y <= FindObjectOfType<Player2P>().transform.position.y + 2.5f)
                    {
                        //stop down
                        mybody.velocity = new Vector2(0, 0f);
                        actionStatus = 1;
                    }
                }
            }
            //UFO moves around before shooting
            else if (actionStatus == 1)
            {
                //time check
                countChangeIsUpDelay += Time.deltaTime;
                countChangeIsLeftDelay += Time.deltaTime;
                // This timer grows only in state 1, so the UFO drifts for countLetsShootTime in
                // total before each volley.
                countLetsShootDelay += Time.deltaTime;

              //if time to switch up and down
                if (countChangeIsUpDelay > countChangeIsUpTime)
                {
                    countChangeIsUpDelay = 0;
                    // Between flips the speed shrinks by 2 per second. With an original speed of 4
                    // and a 3 s interval it reaches 0 after 2 s and -2 at 3 s, so the UFO moves
                    // opposite to isUP until the flip resets it.
                    upAndDownMoveSpeed = originUpAndDownMoveSpeed;

                    if (isUP)
                    {
                        isUP = false;
                    }else{
                        isUP = true;
                    }
                   
                }
              //if time to switch Left and Right
                if (countChangeIsLeftDelay > countChangeIsLeftTime)
                {
                    countChangeIsLeftDelay = 0;
                    moveSpeed = originMoveSpeed;
                    if (isLeft)
                    {
                        isLeft = false;
                    }else
                    {
                        isLeft = true;
                    }
                }
            //move up or down
                if (isUP)
                {
                    // Both branches decay the speed the same way; only the sign of the applied y
                    // velocity differs, positive when isUP.
                    upAndDownMoveSpeed -= 2 * Time.deltaTime;
                    mybody.velocity = new Vector2(mybody.velocity.x, upAndDownMoveSpeed);
                }else if (!isUP)
                {
                    upAndDownMoveSpeed -= 2 * Time.deltaTime;
                    mybody.velocity = new Vector2(mybody.velocity.x, -upAndDownMoveSpeed);
                }
              //move left or right
                if (isLeft)
                {
                    moveSpeed -= 2 * Time.deltaTime;
                    // isLeft applies negative x velocity; the horizontal speed decays at 2 per
                    // second just like the vertical one.
                    mybody.velocity = new Vector2(-moveSpeed, mybody.velocity.y);
                }else if (!isLeft)
                {
                    moveSpeed -= 2 * Time.deltaTime;
                    mybody.velocity = new Vector2(moveSpeed, mybody.velocity.y);
                }
              //time to prepare switch status to shoot
                if (countLetsShootDelay > countLetsShootTime)
                {
                    countLetsShootDelay = 0;

                    //stop immediately
                    mybody.velocity = new Vector2(0, 0);

                    // Velocity was zeroed before entering state 2. States 2 and 3 never set
                    // velocity, so the UFO hovers there except for the upward push from Solid
                    // triggers. The flip timers are not reset, so the drift direction keeps its
                    // phase across attacks.
                    actionStatus = 2;
                }
            }
            else if (actionStatus == 2)
            {
                //time check
                countBulletShootDelay += Time.deltaTime;
                // One volley per visit to state 2: a shoot effect, one bullet at the UFO's own
                // rotation and two at the precomputed spread rotations.
                if (countBulletShootDelay > countBulletShootTime)
                {
                    countBulletShootDelay = 0;

                    //if UFO is in right side, UFO will shoot bullet to left side
                    if (transform.localScale.x > 0)
                    {
                        Instantiate(UFO_ShootEffect, transform.position, transform.rotation);
                        Instantiate(UFO_BulletL, transform.position, transform.rotation);
                        Instantiate(UFO_BulletL, transform.position, bulletRotate01);
                        Instantiate(UFO_BulletL, transform.position, bulletRotate02);
                    }
                    //if UFO is in left side, UFO will shoot bullet to right side
                    else
                    {
                        Instantiate(UFO_ShootEffect, transform.position, transform.rotation);
                        Instantiate(UFO_BulletR, transform.position, transform.rotation);
                        Instantiate(UFO_BulletR, transform.position, bulletRotate01);
                        Instantiate(UFO_BulletR, transform.position, bulletRotate02);
                    }
                    // The shoot timer was reset above, so the next visit to state 2 waits the full
                    // countBulletShootTime again.
                    actionStatus = 3;
                }
            }
        //wait phase, if bullet shooted
            else if (actionStatus == 3)
            {
                countWaitAfterAttackDelay += Time.deltaTime;
                // After the wait, a UFO more than 5 units above its target descends again (state
                // 0); otherwise it resumes drifting (state 1).
                if (countWaitAfterAttackDelay > countWaitAfterAttackTime)
                {
                    if (follow1P) {
                      //if UFO is more than 5 units above player, go back to 0(down to player)
                        if (transform.position.y > FindObjectOfType<Player>().transform.position.y + 5)
                        {
                            // The timer is reset here because the return skips the reset further
                            // down.
                            countWaitAfterAttackDelay = 0;
                            actionStatus = 0;
                            return;
                        }
                    }else if (!follow1P){
                        if (transform.position.y > FindObjectOfType<Player2P>().transform.position.y + 5)
                        {
                            countWaitAfterAttackDelay = 0;
                            actionStatus = 0;
                            return;
                        }
                    }

                    
                    countWaitAfterAttackDelay = 0;
                    actionStatus = 1;
                    
                }
            }
        }
    }

    void RandomFollowPlayer(int randomNumber)
    {
        // Start passes Random.Range(0,4), so values below 2 mean half of the outcomes.
        if (randomNumber < 2)
        {
            follow1P = true;
        }else
        {
            follow1P = false;
        }
    }

    void RandomDistance(int randomNumber)
    {
        // Any value outside 0 to 3 leaves isUP and isLeft unchanged.
        switch (randomNumber)
        {
            case 0:
                isUP = true;
                isLeft = true;
                break;
            case 1:
                isUP = true;
                isLeft = false;
                break;
            case 2:
                isUP = false;
                isLeft = true;
                break;
            case 3:
                isUP = false;
                isLeft = false;
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        //when object is collided wtih bullet, hp is descending
        if (gameObject.tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1) {
            // Damage comes from whichever BulletState instance FindObjectOfType returns, not from
            // a component on ifTouch. Score rises by 1 per hit, whatever the damage, only while
            // Player has life left.
            HP -= FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }

        if (gameObject.tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            // Same rule for special bullets: damage is read from a found SP_BulletState instance
            // and Player is credited.
            HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }

        if (gameObject.tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            // Bomb damage uses boomATK from a found BoomState instance and is also credited to
            // Player.
            HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }

        if (gameObject.tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            // Hits from the second player's weapons credit Player2P's score, with the same 1 point
            // per hit while its life is above 0.
            HP -= FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }

        if (gameObject.tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }

        if (gameObject.tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            HP -= FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }

        //if collide with solid
        if (ifTouch.tag == "Solid")
        {
            // Entering a Solid trigger sets upward speed to 1 while keeping horizontal speed; in
            // state 0 the next Update overrides this with its downward velocity.
            mybody.velocity = new Vector2(mybody.velocity.x, 1);
        }
    }

    void OnTriggerStay2D(Collider2D ifStay)
    {
        //if stay with solid
        if (ifStay.tag == "Solid")
        {
            // Repeats the upward push on every physics step while the UFO overlaps a Solid
            // trigger, so it keeps being lifted out.
            mybody.velocity = new Vector2(mybody.velocity.x, 1);
        }
    }

}
