/*
 * Ball type 6, starting at 225 degrees, shares every rule with the other ball types except its
 * angle and the status it reports. Its life runs in order: Start finds the boss, and ChangeToEnemy
 * arms the ball after a second. A player hit then selects it and zeroes the other seven types' HP.
 * Three seconds later FinishSelectBall writes 6 to ballAttackStatus and lets Update destroy the
 * ball.
 */
using UnityEngine;

public class S8_MiniBossBallType6 : MonoBehaviour {

    Animator[] animators;
    public GameObject ballDeath;
    public Transform ballDeathEffectPoint;

    CircleCollider2D myCircle;

    bool selected;
    bool ballMove;
    bool canHurt;

    GameObject s8_MiniBoss;

    public int HP;

    float ballRotSpeed;

	// Use this for initialization
	void Start () {
        // Start needs an S8_MiniBoss in the scene; this reference is read every frame for the
        // boss's HP and ballRotLeft.
        s8_MiniBoss = FindObjectOfType<S8_MiniBoss>().gameObject;

        animators = GetComponentsInChildren<Animator>();
        myCircle = GetComponent<CircleCollider2D>();
        selected = false;
        ballMove = true;
        canHurt = true;

        ballRotSpeed = 225;

        Invoke("ChangeToEnemy", 1);
    }
	
	// Update is called once per frame
	void Update () {
        // Once the boss's HP is zero, the ball is removed in its next Update whether or not one
        // was selected.
        if (HP <= 0 || canHurt == false || s8_MiniBoss.GetComponent<S8_MiniBoss>().HP <= 0)
        {
            if (ballDeath != null)
            {
                Instantiate(ballDeath, ballDeathEffectPoint.position, ballDeathEffectPoint.rotation);
            }

            Destroy(this.gameObject);

        }

        if (ballMove)
        {

            if (s8_MiniBoss.GetComponent<S8_MiniBoss>().ballRotLeft)
            {
                ballRotSpeed -= 15;
            }
            else if (s8_MiniBoss.GetComponent<S8_MiniBoss>().ballRotLeft == false)
            {
                // With ballRotLeft false the angle climbs 15 per frame: from 225, two frames give
                // 240, then 255.
                ballRotSpeed += 15;
            }

            transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, ballRotSpeed);

        }

        Animate();
    }

    void FinishSelectBall()
    {
        CancelInvoke();
        s8_MiniBoss.GetComponent<S8_MiniBoss>().ballAttackStatus = 6;
        canHurt = false;
    }

    void ChangeToEnemy()
    {
        GetComponent<Bulletkiller>().enabled = false;
        tag = "Enemy";
    }

    void Animate()
    {
        for (int i = 0; i < animators.Length; i++)
        {

            animators[i].SetBool("Selected", selected);


        }
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1 || tag == "Enemy" && ifTouch.tag == "SP_Bullet" || tag == "Enemy" && ifTouch.tag == "BOOM" || tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1 || tag == "Enemy" && ifTouch.tag == "SP_Bullet2P" || tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            tag = "Untagged";
            myCircle.enabled = false;
            myCircle.isTrigger = false;
            FindObjectOfType<S8_MiniBossBallType1>().HP = 0;
            FindObjectOfType<S8_MiniBossBallType2>().HP = 0;
            FindObjectOfType<S8_MiniBossBallType3>().HP = 0;
            FindObjectOfType<S8_MiniBossBallType4>().HP = 0;
            FindObjectOfType<S8_MiniBossBallType5>().HP = 0;
            FindObjectOfType<S8_MiniBossBallType7>().HP = 0;
            FindObjectOfType<S8_MiniBossBallType8>().HP = 0;
            // selected drives the Selected bool on every child animator, and clearing ballMove
            // freezes the angle where the hit found it.
            selected = true;
            ballMove = false;
            Invoke("FinishSelectBall", 3);
        }
    }
}
