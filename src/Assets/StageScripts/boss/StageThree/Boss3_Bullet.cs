/*
 * Drives a boss shot that splits off sideways, drops and then turns toward a player. Start picks
 * the target, sets HP and speed from difficulty and pushes the shot horizontally away from the
 * boss. Update waits 0.85 s and sets the shot falling at moveSpeed. Once it reaches its target's
 * height, it gets one horizontal push toward that player. Player hits lower HP and pay 1 point; at
 * 0 HP it pays 5 points to each living player, spawns bulletDeath and removes itself.
 */
using UnityEngine;

public class Boss3_Bullet: MonoBehaviour
{

    Rigidbody2D myBody;
    CapsuleCollider2D myCapsule2D;

    public GameObject bulletDeath;

    Transform bossPosition, playerPosition, player2PPosition;

    /// <summary>
    /// Set by difficulty in Start; difficulty 3, or no DontDestroyPlayerSelected, keeps the
    /// inspector value.
    /// </summary>
    public int HP;
    public float moveSpeed;
    /// <summary>
    /// firstStart covers the first 0.85 s of sideways drift, attackChance allows a single turn
    /// toward the target, and follow1P chooses Player as the target.
    /// </summary>
    bool firstStart, attackChance, follow1P;
    float countDelayChange;

    void Start()
    {
        myBody = GetComponent<Rigidbody2D>();
        myCapsule2D = GetComponent<CapsuleCollider2D>();

        // Assumes a Boss3 exists when the shot spawns.
        bossPosition = FindObjectOfType<Boss3>().transform;
        if (FindObjectsOfType<Player>().Length >= 1)
        {
            playerPosition = FindObjectOfType<Player>().transform;
        }
        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            player2PPosition = FindObjectOfType<Player2P>().transform;
            // With a second player, Random.Range(0, 3) gives 0, 1 or 2, so Player is targeted two
            // times in three.
            RamdomFollowPlayer(Random.Range(0, 3));
        }
        else
        {
            // Without a second player, Player is always the target.
            follow1P = true;
        }

        firstStart = true;
        attackChance = true;

        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                // Only difficulty 2 randomizes speed: a roll of 2 out of 0 to 2 adds 2, about one
                // shot in three. Difficulties 0 and 1 pass 1 and keep moveSpeed.
                RandomSpeed(Random.Range(0, 3));
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 4;
                }
                else
                {
                    HP = 5;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                RandomSpeed(1);
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 3;
                }
                else
                {
                    HP = 4;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                RandomSpeed(1);
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 2;
                }
                else
                {
                    HP = 3;
                }
            }
        }
 
        countDelayChange = 0;

        // A shot spawned right of the boss is pushed right and one spawned left is pushed left, by
        // a moveSpeed impulse in its own frame; exactly level with the boss it gets no push.
        if (FindObjectsOfType<Boss3>().Length >= 1)
        {
            if (transform.position.x > bossPosition.position.x)
            {
                myBody.AddRelativeForce(Vector2.right * moveSpeed, ForceMode2D.Impulse);
            }


            if (transform.position.x < bossPosition.position.x)
            {
                myBody.AddRelativeForce(Vector2.left * moveSpeed, ForceMode2D.Impulse);
            }

        }


    }

    void Update()
    {
        if (HP <= 0)
        {
            if (bulletDeath != null)
            {
                Instantiate(bulletDeath, transform.position, transform.rotation);
            }
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 5;
                }
            }

            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 5;
                }
            }
            Destroy(gameObject);
        }

        // After 0.85 s the sideways drift is replaced by a straight fall at moveSpeed.
        if (firstStart == true)
        {
            countDelayChange += Time.deltaTime;
            if (countDelayChange > 0.85f)
            {
                firstStart = false;
                myBody.velocity = new Vector2(0, -moveSpeed);
            }
        }
        else if(firstStart == false && attackChance == true)
        {
            // Once the shot is at or below the target's y, its velocity is cleared and one impulse
            // pushes it toward the target's side, and attackChance false stops later turns. If the
            // x values match exactly it keeps falling and checks again next frame. If Player was
            // absent at Start, neither branch runs and the shot just falls.
            if (follow1P == true && playerPosition != null)
            {
                if (transform.position.y <= playerPosition.position.y)
                {
                    if (transform.position.x < playerPosition.position.x)
                    {
                        myBody.velocity = new Vector2(0f, 0f);
                        myBody.AddRelativeForce(Vector2.right * moveSpeed, ForceMode2D.Impulse);
                        attackChance = false;
                    }
                }

                if (transform.position.y <= playerPosition.position.y)
                {
                    if (transform.position.x > playerPosition.position.x)
                    {
                        myBody.velocity = new Vector2(0f, 0f);
                        myBody.AddRelativeForce(Vector2.left * moveSpeed, ForceMode2D.Impulse);
                        attackChance = false;
                    }
                }
            }
            else if (follow1P == false && FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (transform.position.y <= player2PPosition.position.y)
                {
                    if (transform.position.x < player2PPosition.position.x)
                    {
                        myBody.velocity = new Vector2(0f, 0f);
                        myBody.AddRelativeForce(Vector2.right * moveSpeed, ForceMode2D.Impulse);
                        attackChance = false;
                    }
                }

                if (transform.position.y <= player2PPosition.position.y)
                {
                    if (transform.position.x > player2PPosition.position.x)
                    {
                        myBody.velocity = new Vector2(0f, 0f);
                        myBody.AddRelativeForce(Vector2.left * moveSpeed, ForceMode2D.Impulse);
                        attackChance = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Values below 2 leave moveSpeed unchanged; 2 or more add 2.
    /// </summary>
    void RandomSpeed(int randomNumber)
    {
        if (randomNumber < 2)
        {
            moveSpeed *= 1f;
        }
        else
        {
            moveSpeed += 2f;
        }
    }

    /// <summary>
    /// 0 or 1 targets Player, 2 targets Player2P.
    /// </summary>
    void RamdomFollowPlayer(int randomNumber)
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
    /// Uses the same tag scheme as Boss3AttackZone, but damage goes to this shot's HP and each hit
    /// pays 1 point.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.tag == "Bullet")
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

        if (ifTouch.tag == "SP_Bullet")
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

        if (ifTouch.tag == "BOOM")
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

        if (ifTouch.tag == "Bullet2P")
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

        if (ifTouch.tag == "SP_Bullet2P")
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

        if (ifTouch.tag == "BOOM2P")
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
