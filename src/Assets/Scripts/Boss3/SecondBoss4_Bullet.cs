/*
 * Gives a destructible boss projectile its health and launch speed from the chosen difficulty,
 * pushes it once along its local down axis, and removes it once player shots wear its health down.
 * OnTriggerEnter2D lowers HP and adds 1 point per hit. Update checks HP each frame and, at zero or
 * below, spawns the death effect, adds 10 points to each living player and destroys the object.
 */
using UnityEngine;

public class SecondBoss4_Bullet : MonoBehaviour
{
    private Rigidbody2D mybody;
    private CircleCollider2D myCircle2D;
    public GameObject bulletDeath;
    public int HP;
    public float moveSpeed;

    // Start is called before the first frame update
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        myCircle2D = GetComponent<CircleCollider2D>();
        // Difficulty 0 to 3 maps to HP 3, 4, 5, 6 and speed 3.5, 5, 6, 6.5; with no
        // DontDestroyPlayerSelected present, or any other status, the Inspector values of HP and
        // moveSpeed stay as they are.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                HP = 5;
                moveSpeed = 6;
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                HP = 4;
                moveSpeed = 5;
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                HP = 3;
                moveSpeed = 3.5f;
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 6;
                moveSpeed = 6.5f;
            }

        }
        // A single impulse sets the velocity once. Relative force makes the push follow the
        // object's rotation: for example, rotated 90 degrees on z, down becomes world +x.
        mybody.AddRelativeForce(Vector2.down * moveSpeed, ForceMode2D.Impulse);
        
    }

    // Update is called once per frame
    void Update()
    {
        if(HP <=0)
        {
            if (bulletDeath != null)
            {
                Instantiate(bulletDeath, transform.position, transform.rotation);
            }
            // Each player whose life is above zero gets the 10-point kill bonus, so in two-player
            // mode both scores rise.
            if(FindObjectsOfType<Player>().Length >=1 && FindObjectOfType<Player>().life>0)
            {
                FindObjectOfType<Player>().score += 10;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 10;
            }

                    
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.tag == "Bullet")
        {
            // Damage is read from whichever BulletState FindObjectOfType returns, not from the
            // collider that entered; tags ending in 2P credit the second player, the others the
            // first.
            if (FindObjectsOfType<BulletState>().Length >= 1)
            {
                HP -= FindObjectOfType<BulletState>().BulletAtk;
                if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 1;
                }

            }
        }

        if (ifTouch.tag == "SP_Bullet")
        {
                HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
                if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 1;
                }

        }
        if (ifTouch.tag == "BOOM")
        {
            HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 1;
            }
        }


        if (ifTouch.tag == "Bullet2P")
        {
            if (FindObjectsOfType<BulletState2P>().Length >= 1)
            {
                HP -= FindObjectOfType<BulletState2P>().BulletAtk;

                if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 1;
                }
            }

        }

        if (ifTouch.tag == "SP_Bullet2P")
        {
                HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
                if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 1;
                }

        }

        if (ifTouch.tag == "BOOM2P")
        {
            HP -= FindObjectOfType<BoomState2P>().boomATK;
            
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 1;
            }
        }
    }
}
