/*
 * Runs a timed charge-and-fire attack for a mini-boss ball. Start reads the child animators and
 * shortens the wait in crazy mode. Update then moves actionStatus from 0 (waiting) to 1
 * (charging), spawns one charge effect, and fires a laser after half a second. A delayed BallDeath
 * call then removes the ball without reward. Each frame, Animate copies actionStatus to every
 * child animator, so the animation state follows the attack phase. Hits from player projectiles
 * lower HP, and a kill or the boss's death destroys the ball with a death effect and 100 points
 * per living player.
 */
using UnityEngine;
using UnityEngine.UI;

public class S8_MiniBossBallAttackType08 : MonoBehaviour
{
    Rigidbody2D mybody;
    private Animator[] animators;
    public GameObject ballDeath;
    public GameObject ballType8_Laser;
    /// <summary>
    /// Guards the charge effect so it spawns once, on the first frame of status 1.
    /// </summary>
    private bool effectCharge;
    public GameObject ballType8_Effect;
    /// <summary>
    /// Attack phase, also sent to the animators. Start does not reset it, so the value set on the
    /// prefab picks the starting phase.
    /// </summary>
    public int actionStatus;
    public int HP;
    private float countWaitDelay;
    public float countWaitTime;
    private float countReadyShootDelay;
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();
        transform.position = new Vector3(transform.position.x, transform.position.y, -1);

        effectCharge = true;

        countWaitDelay = 0;
        countReadyShootDelay = 0;
        // Crazy mode shortens the wait by half a second, for example 2 s becomes 1.5 s. A wait of
        // 0.5 or less leaves zero or a negative time, and the ball starts charging on the first
        // frame.
        if (FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss>().crazyMode == true)
        {
            countWaitTime = countWaitTime - 0.5f;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Destroy is deferred to the end of the frame, so the phase logic and Animate below still
        // run this frame.
        if ((FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss>().HP <= 0) || HP <= 0)
        {
            if (ballDeath != null)
            {
                Instantiate(ballDeath, transform.position, transform.rotation);
            }
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 100;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 100;
            }
            Destroy(gameObject);
        }

        #region Create - Mods

        if (actionStatus == 0)
        {
            countWaitDelay += Time.deltaTime;
            // The timer resets to 0 when it switches, so any overshoot past countWaitTime is
            // dropped.
            if(countWaitDelay > countWaitTime)
            {
                countWaitDelay = 0;
                actionStatus = 1;
            }
        }
        else if(actionStatus == 1)
        {
            if(effectCharge)
            {
                effectCharge = false;
                Instantiate(ballType8_Effect, transform.position, transform.rotation);
            }
            countReadyShootDelay += Time.deltaTime;
            // Timing example: with countWaitTime 2, the laser fires about 2.5 s after spawn, and
            // the ball is removed about 1 s after that.
            if (countReadyShootDelay > 0.5)
            {
                // Setting the timer to -99 keeps the 0.5 test false for about 99.5 more seconds.
                // The laser and the BallDeath call therefore happen once before the ball is gone.
                countReadyShootDelay = -99;
                Instantiate(ballType8_Laser, transform.position, transform.rotation);
                Invoke("BallDeath", 1f);
            }
        }
        #endregion
        Animate();
    }
    /// <summary>
    /// This exit spawns no death effect and gives no score, unlike the HP path in Update.
    /// </summary>
    void BallDeath()
    {
        Destroy(gameObject);
    }
    void Animate()
    {
        // The same integer is sent to every animator in this object and its children, so they stay
        // in step with the phase.
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].SetInteger("ActionStatus", actionStatus);
        }
    }
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // A hit subtracts the attack value read from the first matching state component found in
        // the scene and gives that side's player 1 point. Hits are ignored unless this object is
        // tagged Enemy.
        if (this.tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            HP = HP - FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 1;
            }
        }
        if (this.tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            HP = HP - FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 1;
            }
        }
        if (this.tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            HP = HP - FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 1;
            }
        }

        if (this.tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            HP = HP - FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 1;
            }
        }
        if (this.tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            HP = HP - FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 1;
            }
        }
        if (this.tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            HP = HP - FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 1;
            }
        }
    }
}
