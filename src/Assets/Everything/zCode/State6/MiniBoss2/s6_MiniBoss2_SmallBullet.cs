/*
 * A small enemy bullet that is thrown in a random arc and then falls. Start randomizes its
 * direction, speed and jump height, and may lower its HP by difficulty. It launches with two
 * impulses and schedules GoDownNow, which stops it and turns on a hand-made gravity used by
 * Update. Hits from either player's shots lower HP and add one to that player's score. At zero HP
 * it spawns smallBulletDeath, if set, and destroys itself.
 */
using UnityEngine;

public class s6_MiniBoss2_SmallBullet : MonoBehaviour
{
    private Rigidbody2D mybody;
    public GameObject smallBulletDeath;
    public float moveSpeed;
    public float jumpHeight;
    public float gravity;
    private float vsp;
    public int HP;
    /// <summary>
    /// nowDown stays false during the rising phase, so vsp is held at 0 until GoDownNow runs.
    /// </summary>
    public bool nowDown;

    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        RamdomMoveAndJumpValue();
        // Any difficultyStatus other than 2 takes one HP away. Without a DontDestroyPlayerSelected
        // object, HP stays as set in the inspector.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus != 2)
                HP--;
        }
        
        // Both impulses use the randomized values, so the randomizing must run first.
        mybody.AddRelativeForce(Vector2.up * jumpHeight, ForceMode2D.Impulse);
        mybody.AddRelativeForce(Vector2.right * moveSpeed, ForceMode2D.Impulse);
        // The method is called by name, so renaming GoDownNow means changing this string too.
        Invoke("GoDownNow", 0.85f);
    }

    void Update()
    {
        if (HP <= 0)
        {
            if (smallBulletDeath != null)
                Instantiate(smallBulletDeath, transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
        // Each frame, vsp grows more negative and is added onto the current y velocity, so the
        // fall speeds up over time.
        if (nowDown)
        {
            vsp -= gravity * Time.deltaTime;
        }
        else
            vsp = 0;
        mybody.velocity = new Vector2(mybody.velocity.x,mybody.velocity.y + vsp);
    }

    void RamdomMoveAndJumpValue()
    {
        // Direction is settled before the speed change, so the additions below act on a value that
        // may already be negative.
        RamdomOppositeDirection(UnityEngine.Random.Range(0, 3));
        RamdomMoveSpeed(UnityEngine.Random.Range(0, 20));
        RamdomJumpHeight(UnityEngine.Random.Range(0, 20));
    }

    /// <summary>
    /// Values 0 and 1 keep the direction and 2 reverses it, so it reverses one time in three.
    /// </summary>
    void RamdomOppositeDirection(int randomNumber)
    {
        if (randomNumber <= 1)
            moveSpeed *= 1;
        if (randomNumber >= 2)
            moveSpeed = -moveSpeed;
    }

    /// <summary>
    /// Each case adds a fraction of the speed plus a constant. For example, case 7 with 6 gives 6 +
    /// 3 + 2 = 11. With -6 it gives -6 - 3 + 2 = -7, so the constant shrinks a negative speed.
    /// </summary>
    void RamdomMoveSpeed(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0: moveSpeed = moveSpeed; break;
            case 1: moveSpeed += 1; break;
            case 2: moveSpeed += 3; break;
            case 3: moveSpeed += 4; break;
            case 4: moveSpeed += 5; break;
            case 5: moveSpeed += moveSpeed / 2; break;
            case 6: moveSpeed += moveSpeed / 2 + 1; break;
            case 7: moveSpeed += moveSpeed / 2 + 2; break;
            case 8: moveSpeed += moveSpeed / 2 + 3; break;
            case 9: moveSpeed += moveSpeed / 2 + 4; break;
            case 10: moveSpeed += moveSpeed / 2 + 5; break;
            case 11: moveSpeed += moveSpeed / 3 + 1; break;
            case 12: moveSpeed += moveSpeed / 3 + 2; break;
            case 13: moveSpeed += moveSpeed / 3 + 3; break;
            case 14: moveSpeed += moveSpeed / 3 + 4; break;
            case 15: moveSpeed += moveSpeed / 3 + 5; break;
            case 16: moveSpeed += moveSpeed / 4 + 1; break;
            case 17: moveSpeed += moveSpeed / 4 + 2; break;
            case 18: moveSpeed += moveSpeed / 4 + 3; break;
            case 19: moveSpeed += moveSpeed / 4 + 4; break;
            case 20: moveSpeed += moveSpeed / 4 + 5; break;
        }
    }

    /// <summary>
    /// Same scheme as the speed table. For example, case 12 with jumpHeight 10 gives 10 + 10/3 + 2,
    /// about 15.33.
    /// </summary>
    void RamdomJumpHeight(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0: jumpHeight = jumpHeight; break;
            case 1: jumpHeight += 1; break;
            case 2: jumpHeight += 3; break;
            case 3: jumpHeight += 4; break;
            case 4: jumpHeight += 5; break;
            case 5: jumpHeight += jumpHeight / 2; break;
            case 6: jumpHeight += jumpHeight / 2 + 1; break;
            case 7: jumpHeight += jumpHeight / 2 + 2; break;
            case 8: jumpHeight += jumpHeight / 2 + 3; break;
            case 9: jumpHeight += jumpHeight / 2 + 4; break;
            case 10: jumpHeight += jumpHeight / 2 + 5; break;
            case 11: jumpHeight += jumpHeight / 3 + 1; break;
            case 12: jumpHeight += jumpHeight / 3 + 2; break;
            case 13: jumpHeight += jumpHeight / 3 + 3; break;
            case 14: jumpHeight += jumpHeight / 3 + 4; break;
            case 15: jumpHeight += jumpHeight / 3 + 5; break;
            case 16: jumpHeight += jumpHeight / 4 + 1; break;
            case 17: jumpHeight += jumpHeight / 4 + 2; break;
            case 18: jumpHeight += jumpHeight / 4 + 3; break;
            case 19: jumpHeight += jumpHeight / 4 + 4; break;
            case 20: jumpHeight += jumpHeight / 4 + 5; break;
        }
    }

    /// <summary>
    /// Clearing the velocity ends the launch arc, so the fall starts from rest under the
    /// accumulated vsp.
    /// </summary>
    void GoDownNow()
    {
        mybody.velocity = new Vector2(0, 0);
        nowDown = true;
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Each hit adds one point whatever the damage, and only while the scoring player exists
        // and is alive.
        if (tag == "Enemy" && ifTouch.tag == "Bullet")
        {
            if (FindObjectsOfType<BulletState>().Length >= 1)
            {
                HP -= FindObjectOfType<BulletState>().BulletAtk;
                if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 1;
                }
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
        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }
        //2P
        if (tag == "Enemy" && ifTouch.tag == "Bullet2P")
        {
            // The 2P tags mirror the cases above but read the 2P state objects and credit
            // Player2P.
            if (FindObjectsOfType<BulletState2P>().Length >= 1)
            {
                HP -= FindObjectOfType<BulletState2P>().BulletAtk;
                if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 1;
                }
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
    }
}
