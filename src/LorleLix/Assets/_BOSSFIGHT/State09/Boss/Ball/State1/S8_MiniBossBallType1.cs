/*
 * Handles a selectable ball that spins with the mini-boss and, when first hit, chooses the boss's
 * next ball attack. For its first second it is not tagged Enemy, so hits are ignored until
 * ChangeToEnemy runs. The first qualifying hit clears its tag and collider, zeroes the HP of one
 * ball of each of types 2 to 8, stops the spin, and plays the Selected animation. Three seconds
 * later, FinishSelectBall sets the boss's ballAttackStatus to 1 and clears canHurt. The next
 * Update then destroys this ball with its death effect.
 */
using UnityEngine;

public class S8_MiniBossBallType1 : MonoBehaviour
{
    private Animator[] animators;
    private CircleCollider2D myCircle;
    private GameObject s8_MiniBoss;
    public GameObject ballDeath;
    public Transform ballDeathEffectPoint;

    bool selected;
    bool ballMove;
    /// <summary>
    /// While true, the ball stays alive. FinishSelectBall sets it false, and the next Update
    /// destroys the ball.
    /// </summary>
    bool canHurt;
    public int HP;
    private float ballRotSpeed;

    void Start()
    {
        s8_MiniBoss = FindObjectOfType<S8_MiniBoss>().gameObject;
        animators = GetComponentsInChildren<Animator>();
        myCircle = GetComponent<CircleCollider2D>();

        selected = false;
        ballMove = true;
        canHurt = true;
        ballRotSpeed = 0;
        // The Enemy tag is needed by every branch of OnTriggerEnter2D, so the ball cannot be
        // selected during this first second.
        Invoke("ChangeToEnemy", 1);
    }

    // Update is called once per frame
    void Update()
    {
        // This also ends the ball when the boss reaches 0 HP. The death effect uses
        // ballDeathEffectPoint, which must be assigned whenever ballDeath is set.
        if (HP <= 0 ||  !canHurt || s8_MiniBoss.GetComponent<S8_MiniBoss>().HP <= 0)
        {
            if (ballDeath != null)
            {
                Instantiate(ballDeath, ballDeathEffectPoint.position, ballDeathEffectPoint.rotation);
            }
            Destroy(gameObject);
        }

        if (ballMove == true)
        {
            if (s8_MiniBoss.GetComponent<S8_MiniBoss>().ballRotLeft)
            {
                // rotChange accumulates 15 degrees per frame, so the spin speed depends on frame
                // rate. The boss's ballRotLeft flag picks the direction each frame.
                ballRotSpeed = ballRotSpeed - 15;
            }
            else if (s8_MiniBoss.GetComponent<S8_MiniBoss>().ballRotLeft == false)
            {
                ballRotSpeed = ballRotSpeed + 15;
            }
            transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, ballRotSpeed);
        }

        Animate();
    }

    private void FinishSelectBall()
    {
        // Cancels any Invoke calls still pending on this behaviour before the boss is told to
        // continue.
        CancelInvoke();
        s8_MiniBoss.GetComponent<S8_MiniBoss>().ballAttackStatus = 1;
        canHurt = false;
    }

    void Animate()
    {
        for(int a = 0; a < animators.Length;a++)
        {
            animators[a].SetBool("Selected", selected);
        }
    }

    void ChangeToEnemy()
    {
        GetComponent<Bulletkiller>().enabled = false;
        this.tag = "Enemy";
    }
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // && binds tighter than ||, so this is true for any of the six player projectile tags
        // while this object is tagged Enemy. The two plain-bullet tags also need their state
        // component to exist.
        if ((this.tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1) ||
            (this.tag == "Enemy" && ifTouch.tag == "SP_Bullet" ||
            (this.tag == "Enemy" && ifTouch.tag == "BOOM") ||
            (this.tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1) ||
            (this.tag == "Enemy" && ifTouch.tag == "SP_Bullet2P" || 
            this.tag == "Enemy" && ifTouch.tag == "BOOM2P")))
        {
            // Clearing the tag makes every branch above fail, so later hits cannot select again
            // during the 3 s wait.
            this.tag = "Untagged";
            myCircle.enabled = false;
            myCircle.isTrigger = false;
            // FindObjectOfType returns one instance of each type, so only that single ball of each
            // type is set to 0 HP.
            FindObjectOfType<S8_MiniBossBallType2>().HP = 0;
            FindObjectOfType<S8_MiniBossBallType3>().HP = 0;
            FindObjectOfType<S8_MiniBossBallType4>().HP = 0;
            FindObjectOfType<S8_MiniBossBallType5>().HP = 0;
            FindObjectOfType<S8_MiniBossBallType6>().HP = 0;
            FindObjectOfType<S8_MiniBossBallType7>().HP = 0;
            FindObjectOfType<S8_MiniBossBallType8>().HP = 0;
            ballMove = false;
            selected = true;
            Invoke("FinishSelectBall", 3f);
        }
    }



}
