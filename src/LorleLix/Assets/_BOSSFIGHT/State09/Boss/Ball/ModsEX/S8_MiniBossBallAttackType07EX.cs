/*
 * Moves an extra-mode mini-boss ball leftward in a tilting wave until damage or the boss's death
 * ends it. Start sets z to -1, halves HP in crazy mode and picks a random first tilt direction.
 * Each frame, Update checks for death, swings the z angle, and steps along the tilted local x
 * axis. OnTriggerEnter2D lowers HP from player projectile hits, and Update acts on it on the next
 * frame, giving 100 points per living player.
 */
using UnityEngine;
using UnityEngine.UI;

public class S8_MiniBossBallAttackType07EX : MonoBehaviour
{
    Rigidbody2D mybody;
    public GameObject ballDeath;
    /// <summary>
    /// True makes Update raise the tilt angle and false lowers it. Update flips it at each end of
    /// the swing.
    /// </summary>
    bool isUP;
    public int HP;
    private float rotChange;
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        transform.position = new Vector3(transform.position.x, transform.position.y, -1);
        if (FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss>().crazyMode == true)
        {
            // Integer division rounds down, so HP 5 becomes 2 and HP 1 becomes 0. A ball with 0 HP
            // is destroyed on its first Update.
            HP = HP / 2;
        }
        rotChange = 0;
        // The int overload of Random.Range excludes 2, so the value is 0 or 1.
        RandomUpAndDownDistance(UnityEngine.Random.Range(0, 2));
    }
    // Update is called once per frame
    void Update()
    {
        // Destroy runs at the end of the frame, so the tilt and move code below still executes
        // once after this branch.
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

        if (isUP == true)
        {
            rotChange += 2.5f;
            // With steps of 2.5 and a strict test, the angle peaks at 27.5 and bottoms out at
            // -27.5.
            if (rotChange > 25f)
            {
                isUP = false;
            }
        }
        else if(isUP == false)
        {
            rotChange -= 2.5f;
            if (rotChange < -25f)
            {
                isUP = true;
            }
        }
        // The step is in local space and follows the tilt. It is 0.065 units per frame regardless
        // of frame time.
        transform.Translate(-0.065f, 0, 0f);
        // Only the z angle is driven here, and rotChange sets it directly each frame.
        transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, rotChange);
    }

    void RandomUpAndDownDistance(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                isUP= true;
                break;
            case 1:
                isUP = false;
                break;
        }
    }
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Each branch subtracts the attack value of the state component FindObjectOfType returns
        // and adds 1 point for the side that fired. The Enemy tag check applies to every branch.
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
