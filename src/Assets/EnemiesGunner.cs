/*
 * Drives a walking enemy that stays idle until the main camera's trigger reaches it, then faces
 * and shoots at one of the players. Start sets HP and fire timing from the persistent
 * DontDestroyPlayerSelected difficulty and picks which player to follow. Each active Update
 * refreshes targets, sets facing from the target's side, runs CheckBetween to decide whether the
 * target is in the sight cone, lets ChangeShootPoint pick muzzle and bullet rotation from that
 * result, and schedules Shoot. Movement and gravity run every frame whether or not the enemy is
 * active, and the flags set along the way feed the child Animators.
 */
using UnityEngine;

public class EnemiesGunner : MonoBehaviour
{
    /// <summary>
    /// Set only in Start from the difficulty table; it stays 0 when no DontDestroyPlayerSelected
    /// exists or difficultyStatus is outside 0 to 3, so the first Update destroys the enemy.
    /// </summary>
    private int HP;
    public GameObject EnemyDie;
    public GameObject EnemyBullet;
    public Transform groundSenior;
    public Transform ShootPoint0,ShootPoint1,ShootPoint2;
    private Transform finalShootPoint;
    public float gravity;
    /// <summary>
    /// Accumulated fall speed added onto the body's vertical velocity each frame; reset on ground
    /// or on touching Solid or OneWay.
    /// </summary>
    private float vsp;
    private bool onGround;
    /// <summary>
    /// True while the followed player is within shootDistance and inside the sight cone; rewritten
    /// every active frame by CheckBetween.
    /// </summary>
    public bool seeYouNow;
    private bool isUP, isDown;
    public LayerMask ground;
    private Rigidbody2D myBody;
    private Animator[] animators;
    public bool isON;
    public float moveSpeed,jumpHeight;
    private float distance;
    /// <summary>
    /// Fire timer that grows in Shoot and fires once it passes countshootTime. Its start value
    /// shortens the wait for the first bullet: 2 against 2.3 leaves about 0.3 s.
    /// </summary>
    private float countshootDelay;
    private float countshootTime;
    /// <summary>
    /// Sign of the target's x offset (-1, 0 or 1); its negation becomes localScale.x.
    /// </summary>
    private int scale;
    private Quaternion rotChange;
    private Transform target,target2P;
    private float shootDistance;
    private float shootAngles;
    private Vector3 norVec, temVec;
    /// <summary>
    /// Angle in degrees, 0 to 180, between the facing vector norVec and the direction to the
    /// target.
    /// </summary>
    private float jiajiao;
    private bool follow1P;

    void Start()
    {
        if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                // difficultyStatus picks the row and selected the column: in difficulties 0 to 2,
                // selected 0 gets one less HP and a longer interval between shots; difficulty 3
                // ignores selected.
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 5;
                    countshootDelay = 2f;
                    countshootTime = 2.3f;
                }
                else
                {
                    HP = 6;
                    countshootDelay = 2f;
                    countshootTime = 2f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 3;
                    countshootDelay = 1.8f;
                    countshootTime = 2.8f;
                }
                else
                {
                    HP = 4;
                    countshootDelay = 1.8f;
                    countshootTime = 2.5f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 1;
                    countshootDelay = 1.5f;
                    countshootTime = 3.5f;
                }
                else
                {
                    HP = 2;
                    countshootDelay = 1.5f;
                    countshootTime = 3f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 9;
                countshootDelay = 1.5f;
                countshootTime = 1.5f;
            }

        }
        myBody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();
        shootDistance = 10f;
        shootAngles = 50f;
        if(FindObjectsOfType<Player2P>().Length >= 1)
        {
            // Integer Random.Range excludes the upper bound, so values 0 to 3 give an even chance
            // of following either player.
            RandomFollowPlayer(Random.Range(0, 4));
        }
        else
        {
            // With no Player2P the switching logic in Update never runs, so the enemy keeps
            // following Player.
            follow1P = true;
        }
        

    }

    
    void Update()
    {
        // Destroy is deferred to the end of the frame, so the rest of this Update still runs once
        // after death; each living player gets 5 points.
        if (HP <= 0)
        {
            Instantiate(EnemyDie, this.transform.position, this.transform.rotation);
            if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0) {
                FindObjectOfType<Player>().score += 5;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0) {
                FindObjectOfType<Player2P>().score += 5;
            }
            Destroy(this.gameObject);
        }
        if (isON)
        {
            // Targets are fetched again every active frame so they track the current Player and
            // Player2P objects.
            if(FindObjectsOfType<Player>().Length >= 1){
                target = FindObjectOfType<Player>().transform;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1) {
                target2P = FindObjectOfType<Player2P>().transform;
            }
            // Switches target when the followed player is dead: 2P death moves to 1P, 1P death
            // moves to 2P. The else-if allows one switch per frame, so with both dead the target
            // alternates each frame.
            if(FindObjectsOfType<Player2P>().Length >= 1 && !follow1P && FindObjectOfType<Player2P>().isDeath2P)
            {
                follow1P = true;
            }
            else if(FindObjectsOfType<Player2P>().Length >= 1 && follow1P && FindObjectOfType<Player>().isDeath) {
                follow1P = false;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1 && !follow1P)
            {
                // Multiplying by 10000 before the int cast keeps small offsets from truncating to
                // 0: target x 3 and enemy x 5 give -20000, clamped to -1, so localScale.x becomes
                // 1 and velocity x is -moveSpeed, walking left toward the target. Offsets under
                // 0.0001 still give 0.
                scale = Mathf.Clamp((int)(FindObjectOfType<Player2P>().transform.position.x * 10000f - this.transform.position.x * 10000f), -1, 1);
            }
            else
            {
                scale = Mathf.Clamp((int)(FindObjectOfType<Player>().transform.position.x * 10000f - this.transform.position.x * 10000f), -1, 1);
            }
            
            transform.localScale = new Vector3(-scale, 1, 1);
            // CheckBetween must run first because ChangeShootPoint picks the muzzle from the
            // seeYouNow it sets.
            CheckBetween();
            ChangeShootPoint();
            // Invoke schedules one Shoot call 0.1 s later on every active frame, so the calls
            // overlap and the timer grows by about one frame's deltaTime per frame.
            Invoke("Shoot", 0.1f);
        }
        // Ground check is a circle of radius 0.05 at groundSenior against the ground layers.
        onGround = Physics2D.OverlapCircle(groundSenior.position, 0.05f, ground);
        GetGravity();
        // Horizontal speed follows facing: negative localScale.x moves right, positive moves left.
        // vsp is added onto the existing vertical velocity rather than replacing it.
        myBody.velocity = new Vector2(-moveSpeed * transform.localScale.x , myBody.velocity.y + vsp );
        Animate();
    }

    /// <summary>
    /// vsp grows downward by gravity per second while airborne and snaps to 0 on ground.
    /// </summary>
    private void GetGravity()
    {
        if (onGround == false)
        {
            vsp -= gravity * Time.deltaTime;
        }
        else
        {
            vsp = 0;
        }
    }

    /// <summary>
    /// Uses finalShootPoint and rotChange as last set by ChangeShootPoint, then restarts the timer
    /// at 0, so later shots come every countshootTime seconds.
    /// </summary>
    private void Shoot()
    {
        countshootDelay += Time.deltaTime;
        if(countshootDelay > countshootTime)
        {
            Instantiate(EnemyBullet, finalShootPoint.position, rotChange);
            countshootDelay = 0;
        }
    }

    /// <summary>
    /// In sight, shoots straight from ShootPoint1 at 90 degrees; otherwise aims from ShootPoint0 at
    /// 41 degrees when the target is higher, or from ShootPoint2 at 140 degrees when it is lower.
    /// The sign of the angle follows facing.
    /// </summary>
    private void ChangeShootPoint()
    {
        if (seeYouNow)
        {
            if (transform.localScale.x < 0 )
            {
                rotChange = Quaternion.Euler(transform.rotation.x, transform.rotation.y, -90);
            }
            if (transform.localScale.x > 0)
            {
                rotChange = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 90);
            }
            finalShootPoint = ShootPoint1;
        }
        else
        {
            if ((FindObjectsOfType<Player2P>().Length >= 1 && !follow1P ? target2P : target).position.y > transform.position.y)
            {
                // isUP and isDown are cleared only in CheckBetween when the target is in sight, so
                // both can be true at once while it is out of sight.
                isUP = true;
                if (transform.localScale.x < 0)
                {
                    rotChange = Quaternion.Euler(transform.rotation.x, transform.rotation.y, -41);
                }
                if (transform.localScale.x > 0)
                {
                    rotChange = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 41);
                }
                finalShootPoint = ShootPoint0;
            }
            // If the target is at exactly the same height, neither branch runs and the previous
            // shoot point and rotation remain.
            if ((FindObjectsOfType<Player2P>().Length >= 1 && !follow1P ? target2P : target).position.y < transform.position.y)
            {
                isDown = true;
                if (transform.localScale.x < 0)
                {
                    rotChange = Quaternion.Euler(transform.rotation.x, transform.rotation.y, -140);
                }
                if (transform.localScale.x > 0)
                {
                    rotChange = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 140);
                }
                finalShootPoint = ShootPoint2;
            }
        }
    }

    /// <summary>
    /// Sight test: the target must be closer than shootDistance (10) and within half of shootAngles
    /// (25 degrees) of the facing direction. A target 8 units away at 30 degrees off facing is not
    /// seen; at 20 degrees it is.
    /// </summary>
    private void CheckBetween()
    {
        if (FindObjectsOfType<Player2P>().Length >= 1 && !follow1P)
        {
            distance = Vector3.Distance(transform.position, target2P.position);
            if (transform.localScale.x < 0)
            {
                // norVec points the way the enemy walks: right when localScale.x is negative, left
                // when positive; at 0 it keeps its previous value.
                norVec = transform.rotation * Vector3.right * 15;
            }
            if (transform.localScale.x > 0)
            {
                norVec = transform.rotation * Vector3.left * 15;
            }
            temVec = target2P.position - transform.position;
            // These debug lines only show up in the editor.
            Debug.DrawLine(transform.position, norVec, Color.red);
            Debug.DrawLine(transform.position, target2P.position, Color.green);
            // Acos of the dot product of two unit vectors gives the angle between them.
            jiajiao = Mathf.Acos(Vector3.Dot(norVec.normalized, temVec.normalized)) * Mathf.Rad2Deg;
        }
        else
        {
            distance = Vector3.Distance(transform.position, target.position);
            if (transform.localScale.x < 0)
            {
                norVec = transform.rotation * Vector3.right * 15;
            }
            if (transform.localScale.x > 0)
            {
                norVec = transform.rotation * Vector3.left * 15;
            }
            temVec = target.position - transform.position;
            Debug.DrawLine(transform.position, norVec, Color.red);
            Debug.DrawLine(transform.position, target.position, Color.green);
            jiajiao = Mathf.Acos(Vector3.Dot(norVec.normalized, temVec.normalized)) * Mathf.Rad2Deg;
        }
        if (distance < shootDistance)
        {
            if (jiajiao <= shootAngles * 0.5f)
            {
                isUP = false;
                isDown = false;
                seeYouNow = true;
            }
            else
            {
                seeYouNow = false;
            }
        }
        else
        {
            seeYouNow = false;
        }
    }

    private void RandomFollowPlayer(int randomNumber)
    {
        if(randomNumber < 2)
        {
            follow1P = true;
        }
        else
        {
            follow1P = false;
        }
    }

    /// <summary>
    /// Pushes the three flags to every Animator under this object each frame.
    /// </summary>
    private void Animate()
    {
        for(int a = 0; a < animators.Length; a++)
        {
            animators[a].SetBool("seeYouNow", seeYouNow);
            animators[a].SetBool("isUP", isUP);
            animators[a].SetBool("isDown", isDown);
        }
    }

    /// <summary>
    /// Entering the main camera's trigger activates the enemy. Each hit subtracts the attack value
    /// of the first matching state component in the scene and gives that shooter 2 points while
    /// alive.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if(ifTouch.tag == "MainCamera")
        {
            isON = true;
        }
        if(ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            HP -= FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0) {
                FindObjectOfType<Player>().score += 2;
            }
        }
        if(ifTouch.tag == "SP_Bullet")
        {
            HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0) {
                FindObjectOfType<Player>().score += 2;
            }
        }
        if (ifTouch.tag == "BOOM")
        {
            HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0) {
                FindObjectOfType<Player>().score += 2;
            }
        }
        if(ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            HP -= FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0) {
                FindObjectOfType<Player2P>().score += 2;
            }
        }
        if(ifTouch.tag == "SP_Bullet2P")
        {
            HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0) {
                FindObjectOfType<Player2P>().score += 2;
            }
        }
        if (ifTouch.tag == "BOOM2P")
        {
            HP -= FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0) {
                FindObjectOfType<Player2P>().score += 2;
            }
        }
        // Touching Solid or OneWay cancels vertical speed and the accumulated fall so the enemy
        // rests on it.
        if (ifTouch.tag == "Solid" || ifTouch.tag == "OneWay")
        {
            myBody.velocity = new Vector2(myBody.velocity.x, 0);
            vsp = 0;
        }
    }
}
