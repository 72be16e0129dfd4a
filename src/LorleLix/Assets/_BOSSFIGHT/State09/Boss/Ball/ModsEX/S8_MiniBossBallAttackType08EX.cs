/*
 * Drives an extra-mode mini-boss ball that flies forward along its local up axis and curves,
 * dropping smaller balls and trail effects as it goes. On the first frame that its spawn rotation
 * falls in a known band, Update picks one of four turn patterns (actionStatus 1 to 4). From then
 * on it rewrites the z angle each frame by a fixed step. Timers in Update spawn a limited number
 * of ballType8 balls and an unlimited trail of effects. Start schedules Death after ballDeathTime
 * as a timeout. Damage, or the boss reaching 0 HP, ends the ball earlier with a death effect and
 * score.
 */
using UnityEngine;
using UnityEngine.UI;

public class S8_MiniBossBallAttackType08EX : MonoBehaviour
{
    Rigidbody2D mybody;
    public GameObject ballDeath;
    public GameObject ballType8;
    public GameObject ballType8EX_Effect;
    /// <summary>
    /// 0 means no turn pattern has been chosen yet. Values 1 to 4 select the turn direction and
    /// rate in Update.
    /// </summary>
    public int actionStatus;
    public float ballDeathTime;
    public int HP;
    private float rotChange;
    private float countEffectCreateDelay;
    private float countCreateBallDelay;
    public float countCreateBallTime;
    /// <summary>
    /// Number of ballType8 spawns left. Update counts it down, and spawning stops at 0.
    /// </summary>
    public int countCreateTime;
    /// <summary>
    /// Limits the pattern choice to one decision, together with actionStatus still being 0.
    /// </summary>
    private bool firstChangeDistance;
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        transform.position = new Vector3(transform.position.x, transform.position.y, -1);

        rotChange = 0;
        countEffectCreateDelay = 0;
        countCreateBallDelay = 0;
        firstChangeDistance = true;

        // Crazy mode example: HP 10, interval 0.5 s and 3 spawns become HP 15, 0.3 s and 5 spawns.
        if (FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss>().crazyMode == true)
        {
            HP = HP + 5;
            countCreateBallTime = countCreateBallTime - 0.2f;
            countCreateTime = countCreateTime + 2;
        }

        // Timeout removal: Death spawns no effect and gives no score, unlike a kill.
        Invoke("Death", ballDeathTime);
    }
    // Update is called once per frame
    void Update()
    {
        // Destroy is deferred to the end of the frame, so steering and spawning below still run
        // once after this.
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

        if (actionStatus == 0 && firstChangeDistance == true)
        {
            // localRotation.z is the quaternion component, not degrees. For a pure z rotation it
            // equals sin(angle/2), so 0.9 is about 128 degrees and 0.4 is about 47 degrees. Steep
            // spawn angles start at ±140 degrees, and shallow ones start at ±40.
            if (transform.localRotation.z > 0.9f)
            {
                rotChange = 140;
                actionStatus = 1;
                firstChangeDistance = false;
            }
            else if (transform.localRotation.z < -0.9f)
            {
                rotChange = -140f;
                actionStatus = 2;
                firstChangeDistance = false;
            }
            else
            { 
                // A value between 0.4 and 0.9 in size, or exactly 0, matches no branch.
                // actionStatus then stays 0, this check repeats next frame, and the rotation is
                // never rewritten.
                if (transform.localRotation.z < 0.4f && transform.localRotation.z > 0)
                {
                    rotChange = 40;
                    actionStatus = 3;
                    firstChangeDistance = false;
                }
                else if(transform.localRotation.z > -0.4f && transform.localRotation.z < 0)
                {
                    rotChange = -40;
                    actionStatus = 4;
                    firstChangeDistance = false;
                }
            }
        }
        else if (actionStatus == 1)
        {
            // Per-frame turn rates: patterns 1 and 3 move the angle by 0.4 degrees, and patterns 2
            // and 4 by 0.55. Patterns 3 and 4 turn opposite to 1 and 2.
            rotChange = rotChange + 0.4f;
        }
        else if (actionStatus == 2)
        {
            rotChange = rotChange - 0.55f;
        }
        else if (actionStatus == 3)
        {
            rotChange = rotChange - 0.4f;
        }
        else if (actionStatus == 4)
        {
            rotChange = rotChange + 0.55f;
        }
        // This moves forward along the local up axis by 0.1 units per frame, so the curve comes
        // from the changing z angle.
        transform.Translate(0, 0.1f, 0);
        // While no pattern is chosen, the spawn rotation is left as it is. That also keeps the
        // quaternion test above reading the spawn angle.
        if(actionStatus != 0)
        {
            transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, rotChange);
        }

        countCreateBallDelay += Time.deltaTime;
        // The timer keeps growing after the count reaches 0, but nothing more spawns. Resetting to
        // 0 drops any overshoot, so the gaps are slightly longer than countCreateBallTime.
        if(countCreateBallDelay > countCreateBallTime && countCreateTime > 0)
        {

            countCreateBallDelay = 0;
            countCreateTime--;
            // The new ball takes the prefab's own rotation, not this ball's current heading.
            Instantiate(ballType8, transform.position, ballType8.transform.rotation);
        }
        countEffectCreateDelay += Time.deltaTime;
        // A trail effect appears about every 0.32 s for the ball's whole life, with no count
        // limit.
        if(countEffectCreateDelay > 0.32f)
        {
            countEffectCreateDelay = 0;
            Instantiate(ballType8EX_Effect, transform.position, transform.rotation);
        }
    }

    void Death()
    {
        Destroy(gameObject);

    }
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Each hit subtracts the attack value from the state component FindObjectOfType returns
        // and gives the side that fired 1 point, but only while this object is tagged Enemy.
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
