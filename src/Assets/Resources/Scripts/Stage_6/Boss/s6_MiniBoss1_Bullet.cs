/*
 * A bullet that gets a forward push when it spawns and stops after a delay. For a set time it then
 * steps toward and circles one player, and at the end it flies off in a random direction. Start
 * picks the target player and doubles the speeds if the s6_MiniBoss1 is in crazyMode. Update runs
 * the timers in order: start delay, follow steps, then finish. It also removes the bullet group
 * and gives score once HP runs out, or once the s6_MiniBoss1 is gone or dead. OnTriggerEnter2D
 * lowers HP and adds score per hit, and the next Update checks the result.
 */
using UnityEngine;

public class s6_MiniBoss1_Bullet : MonoBehaviour
{
    private Rigidbody2D mybody;

    public GameObject BulletDeath;
    public GameObject BulletGroupDeath;
    public int HP;
    public float moveSpeed;
    public float rotateSpeed;
    /// <summary>
    /// Lerp factor used while the target is inside playerSensor; Start sets it to 2.25 times
    /// rotateSpeed.
    /// </summary>
    private float nearPlayerSpeed;
    public CircleCollider2D playerSensor;
    private bool scanDone;

    /// <summary>
    /// Starts at 1 and drops to 0 when the follow phase ends, which keeps the start check from
    /// opening the phase again.
    /// </summary>
    int followStatus;
    public bool followFunction;
    float countStartFollowDelay;
    public float countStartFollowTime;
    float countActionDelay;
    public float countActionTime;
    float countAllFinishDelay;
    public float countAllFinishTime;
    /// <summary>
    /// Guards RandomFinishSpeed so the exit push is applied once.
    /// </summary>
    bool finishChance;
    bool follow1P;

    // Use this for initialization
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        // This push uses moveSpeed before the crazyMode doubling below, so only the later exit
        // push sees the doubled value.
        mybody.AddRelativeForce(Vector3.up * moveSpeed,ForceMode2D.Impulse);
        if (FindObjectsOfType<s6_MiniBoss1>().Length >= 1)
        {
            if (FindObjectOfType<s6_MiniBoss1>().crazyMode)
            {
                moveSpeed = moveSpeed * 2;
                rotateSpeed = rotateSpeed * 2;
            }
        }
        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            if (!FindObjectOfType<Player2P>().isDeath2P)
            {
                // Random.Range with ints leaves out the upper bound, giving 0 to 343. Only 0 and 1
                // pick 1P, so 2 of 344 rolls follow 1P and the rest follow 2P.
                RandomFollowPlayer(Random.Range(0, 344));
            }
            else
            {
                // With 2P dead or absent, the bullet always targets 1P.
                follow1P = true;
            }
        }
        else
        {
            follow1P = true;
        }
        // Worked out after any crazyMode doubling; e.g. rotateSpeed 0.2 gives 0.4 + 0.05 = 0.45.
        nearPlayerSpeed = rotateSpeed * 2 + rotateSpeed / 4;
        followStatus = 1;
        finishChance = true;
    }

    private void Update()
    {
        //Drop item.
        if (HP <= 0 || FindObjectOfType<s6_MiniBoss1>() == null || FindObjectOfType<s6_MiniBoss1>().HP <= 0)
        {
            // This block runs on every frame the condition holds. Destroy takes effect at the end
            // of the frame, so the follow code below still runs this frame.
            if (BulletDeath != null)
            {
                Instantiate(BulletDeath, transform.position, transform.rotation);
            }

            // Each living player gets 3 points when the bullet is cleared, whether by damage or
            // because the s6_MiniBoss1 is gone or dead.
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 3;
                }
            }
            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 3;
                }
            }
            Destroy(BulletGroupDeath.gameObject);
        }


        //START
        if (followFunction==false && countStartFollowDelay < countStartFollowTime)
        {
            // Counts up only until the limit is reached, so after the follow phase ends the delay
            // stays past the limit and adds no more.
            countStartFollowDelay += Time.deltaTime;
        }
        if (countStartFollowDelay > countStartFollowTime)
        {
            // followStatus is 1 only before the first follow phase, so stopping the body and
            // turning following on happens once.
            if (followStatus == 1)
            {
                // Zeroing velocity cancels the launch push, so from here the lerp steps alone move
                // the bullet.
                mybody.velocity = new Vector3(0, 0, 0);
                followFunction = true;
            }
        }
        //END

        if (followFunction)
        {
            // Both timers run only while following: countActionDelay paces the steps and
            // countAllFinishDelay limits the whole phase.
            countActionDelay += Time.deltaTime;
            countAllFinishDelay += Time.deltaTime;
            // Moves in separate steps every countActionTime seconds rather than every frame; the
            // bullet sits still between steps.
            if (countActionDelay > countActionTime)
            {
                //Follow
                if (follow1P)
                {
                    scanDone = playerSensor.OverlapPoint(FindObjectOfType<Player>().transform.position);
                    if (scanDone)
                    {
                        // LerpUnclamped with factor t moves t of the way to the player; e.g. t
                        // 0.45 from 10 units away lands 5.5 away, and t above 1 overshoots past
                        // the player. Inside the sensor the larger nearPlayerSpeed factor is used.
                        transform.position = Vector3.LerpUnclamped(transform.position, FindObjectOfType<Player>().transform.position, nearPlayerSpeed);
                        // RotateAround turns both position and facing by rotateSpeed times
                        // deltaTime degrees about the player, which also sets the facing used by
                        // the exit push.
                        transform.RotateAround(FindObjectOfType<Player>().transform.position, Vector3.forward, rotateSpeed * Time.deltaTime);
                    }
                    else
                    {
                        transform.position = Vector3.LerpUnclamped(transform.position, FindObjectOfType<Player>().transform.position, rotateSpeed);
                        transform.RotateAround(FindObjectOfType<Player>().transform.position, Vector3.forward, rotateSpeed * Time.deltaTime);
                    }
                }
                else
                {
                    // Same stepping as above, with 2P as the target.
                    scanDone = playerSensor.OverlapPoint(FindObjectOfType<Player2P>().transform.position);
                    if (scanDone)
                    {
                        transform.position = Vector3.LerpUnclamped(transform.position, FindObjectOfType<Player2P>().transform.position, nearPlayerSpeed);
                        transform.RotateAround(FindObjectOfType<Player2P>().transform.position, Vector3.forward, rotateSpeed * Time.deltaTime);
                    }
                    else
                    {
                        transform.position = Vector3.LerpUnclamped(transform.position, FindObjectOfType<Player2P>().transform.position, rotateSpeed);
                        transform.RotateAround(FindObjectOfType<Player2P>().transform.position, Vector3.forward, rotateSpeed * Time.deltaTime);
                    }
                }

                countActionDelay = 0;
            }

            //All finish
            if (countAllFinishDelay > countAllFinishTime)
            {
                // followStatus drops from 1 to 0 and followFunction goes false, so neither the
                // follow block nor the start check runs again.
                followStatus -= 1;
                followFunction = false;
                if (finishChance)
                {
                    // Random.Range(0, 8) gives 0 to 7, one case per exit direction.
                    RandomFinishSpeed(Random.Range(0, 8));
                }
            }
        }

    }

    /// <summary>
    /// Applies one exit push relative to the bullet's current facing. Cases 0 to 3 push along one
    /// axis, and 4 to 7 push on a diagonal with two pushes, so diagonal exits are about 1.41 times
    /// as fast. A number outside 0 to 7 still clears finishChance but adds no force.
    /// </summary>
    void RandomFinishSpeed(int randomNumber)
    {
        finishChance = false;
        switch(randomNumber)
        {
            case 0:
                mybody.AddRelativeForce(Vector3.up * moveSpeed, ForceMode2D.Impulse);
                break;
            case 1:
                mybody.AddRelativeForce(Vector3.down * moveSpeed, ForceMode2D.Impulse);
                break;
            case 2:
                mybody.AddRelativeForce(Vector3.left * moveSpeed, ForceMode2D.Impulse);
                break;
            case 3:
                mybody.AddRelativeForce(Vector3.right * moveSpeed, ForceMode2D.Impulse);
                break;
            case 4:
                mybody.AddRelativeForce(Vector3.up * moveSpeed, ForceMode2D.Impulse);
                mybody.AddRelativeForce(Vector3.left * moveSpeed, ForceMode2D.Impulse);
                break;
            case 5:
                mybody.AddRelativeForce(Vector3.down * moveSpeed, ForceMode2D.Impulse);
                mybody.AddRelativeForce(Vector3.left * moveSpeed, ForceMode2D.Impulse);
                break;
            case 6:
                mybody.AddRelativeForce(Vector3.up * moveSpeed, ForceMode2D.Impulse);
                mybody.AddRelativeForce(Vector3.right * moveSpeed, ForceMode2D.Impulse);
                break;
            case 7:
                mybody.AddRelativeForce(Vector3.down * moveSpeed, ForceMode2D.Impulse);
                mybody.AddRelativeForce(Vector3.right * moveSpeed, ForceMode2D.Impulse);
                break;
        }
    }

    /// <summary>
    /// Targets 1P only for inputs below 2.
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
    /// Every branch needs this object's tag to be Enemy. 1P weapons credit 1P and 2P weapons credit
    /// 2P, one point per hit while that player has lives. The damage is read from the first
    /// matching weapon component found in the scene, not from ifTouch.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        //Destroy radar when hit by enemy killer.
        if (tag == "Enemy" && ifTouch.tag == "EnemiesKiller")
        {
            // Clears the group with no death effect and no score, unlike the HP path in Update.
            Destroy(BulletGroupDeath.gameObject);
        }

        //Get damage from 1P weapons.
        if (tag == "Enemy" && ifTouch.tag == "Bullet")
        {
            if (FindObjectsOfType<BulletState>().Length >= 1)
            {
                HP -= FindObjectOfType<BulletState>().BulletAtk;
                if (FindObjectsOfType<Player>().Length >= 1)
                {
                    if (FindObjectOfType<Player>().life > 0)
                    {
                        FindObjectOfType<Player>().score += 1;
                    }
                }
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 1;
                }
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 1;
                }
            }
        }

        //Get damage from 2P weapons.
        if (tag == "Enemy" && ifTouch.tag == "Bullet2P")
        {
            if (FindObjectsOfType<BulletState2P>().Length >= 1)
            {
                HP -= FindObjectOfType<BulletState2P>().BulletAtk;
                if (FindObjectsOfType<Player2P>().Length >= 1)
                {
                    if (FindObjectOfType<Player2P>().life > 0)
                    {
                        FindObjectOfType<Player2P>().score += 1;
                    }
                }
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 1;
                }
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            HP -= FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 1;
                }
            }
        }


    }
}
