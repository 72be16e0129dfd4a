using UnityEngine;

public class WallMonsterBullet : MonoBehaviour
{
    private Rigidbody2D mybody;
    public GameObject bulletBoom;
    public GameObject BoomPoint;
    public GameObject BoomPoint2P;
    private Transform BoomPosition;
    private Transform BoomPosition2P;
    private Transform playerPosition;
    private Transform player2PPosition;
    private int startAttackStatus;
    private bool follow1P;
    public float startmoveSpeed;
    public float moveSpeed;
    private float countStartActionDelay;
    public float countStartActionTime;
    private float countStartCreatorPointDelay;
    public float countStartCreatorPointTime;
    private float countStartAttackDelay;
    public float countStartAttackTime;
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        if(FindObjectsOfType<Player>().Length >= 1)
        {
            playerPosition = FindObjectOfType<Player>().transform;
        }
        if(FindObjectsOfType<Player2P>().Length >= 1)
        {
            player2PPosition = FindObjectOfType<Player2P>().transform;
            RandomFollowPlayer(Random.Range(0,4));
        }else
        {
            follow1P = true;
        }
        if(follow1P == true)
        {
            if(FindObjectsOfType<Boss6>().Length >= 1)
            {
                if(FindObjectOfType<Boss6>().bossZoneMonsters == null)
                {
                    mybody.AddRelativeForce(Vector2.up * startmoveSpeed, ForceMode2D.Impulse);
                }else
                {
                    if(transform.position.y < playerPosition.position.y)
                    {
                        mybody.AddRelativeForce(Vector2.up * startmoveSpeed, ForceMode2D.Impulse);
                    }else if(transform.position.y > playerPosition.position.y)
                    {
                        mybody.AddRelativeForce(Vector2.down * startmoveSpeed, ForceMode2D.Impulse);
                    }
                }
                
            }else if(FindObjectsOfType<WallMonsterP2>().Length >= 1 && FindObjectOfType<WallMonsterP2>().isON == true)
            {
                mybody.AddRelativeForce(Vector2.up * startmoveSpeed, ForceMode2D.Impulse);
            }else
            {
                if(transform.position.y < playerPosition.position.y)
                {
                    mybody.AddRelativeForce(Vector2.up * startmoveSpeed, ForceMode2D.Impulse);
                }else if(transform.position.y > playerPosition.position.y)
                {
                    mybody.AddRelativeForce(Vector2.down * startmoveSpeed, ForceMode2D.Impulse);
                }
            }

        }else if(follow1P == false && FindObjectsOfType<Player2P>().Length >= 1)
        {
            if(FindObjectsOfType<Boss6>().Length >= 1)
            {
                if(FindObjectOfType<Boss6>().bossZoneMonsters == null)
                {
                    mybody.AddRelativeForce(Vector2.up * startmoveSpeed, ForceMode2D.Impulse);
                }else
                {
                    if(transform.position.y < player2PPosition.position.y)
                    {
                        mybody.AddRelativeForce(Vector2.up * startmoveSpeed, ForceMode2D.Impulse);
                    }else if(transform.position.y > player2PPosition.position.y)
                    {
                        mybody.AddRelativeForce(Vector2.down * startmoveSpeed, ForceMode2D.Impulse);
                    }
                }
            }else if(FindObjectsOfType<WallMonsterP2>().Length >= 1 && FindObjectOfType<WallMonsterP2>().isON == true)
            {
                mybody.AddRelativeForce(Vector2.up * startmoveSpeed, ForceMode2D.Impulse);
            }else
            {
                if(transform.position.y < player2PPosition.position.y)
                {
                    mybody.AddRelativeForce(Vector2.up * startmoveSpeed, ForceMode2D.Impulse);
                }else if(transform.position.y > player2PPosition.position.y)
                {
                    mybody.AddRelativeForce(Vector2.down * startmoveSpeed, ForceMode2D.Impulse);
                }
            }
            
        }

        startAttackStatus = 2;
    }

    // Update is called once per frame
    void Update()
    {
        
        if(startAttackStatus == 2)
        {
            countStartActionDelay += Time.deltaTime;
            if(countStartActionDelay > countStartActionTime)
            {
                startAttackStatus = 1;
                mybody.velocity = new Vector3(0f, 0f, 0f);
            }

        }
         if(startAttackStatus == 1)
        {
            countStartCreatorPointDelay += Time.deltaTime;
            if(countStartCreatorPointDelay > countStartCreatorPointTime)
            {
                startAttackStatus = 0;
                if(follow1P == true)
                {
                    Instantiate(BoomPoint, playerPosition.position, playerPosition.rotation);
                }else
                {
                    Instantiate(BoomPoint2P, player2PPosition.position, player2PPosition.rotation);
                }
                
            }
        }
        if(startAttackStatus == 0)
        {
            countStartAttackDelay += Time.deltaTime;
            if(countStartAttackDelay > countStartAttackTime)
            {
                if(FindObjectsOfType<WallMonsterBullet_BoomPoint>().Length >= 1 && follow1P == true)
                {
                    BoomPosition = FindObjectOfType<WallMonsterBullet_BoomPoint>().transform;
                    transform.position = Vector3.Lerp(transform.position, BoomPosition.position, moveSpeed);
                }else if(FindObjectsOfType<WallMonsterBullet_BoomPoint2P>().Length >= 1 && follow1P == false)
                {
                    BoomPosition2P = FindObjectOfType<WallMonsterBullet_BoomPoint2P>().transform;
                    transform.position = Vector3.Lerp(transform.position, BoomPosition2P.position, moveSpeed);
                }else
                {
                     if(bulletBoom != null)
                    {
                        Instantiate(bulletBoom, transform.position, transform.rotation);
                    }
                    Destroy(this.gameObject);
                }
               
                
                
            }
        }  
    }
    void RandomFollowPlayer(int randomNumber)
    {
        if(randomNumber < 2)
        {
            follow1P = true;
        }else
        {
            follow1P = false;
        }
    }



    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if(this.tag == "E_Bullet" && ifTouch.tag == "PathPoint")
        {
             if(bulletBoom != null)
            {
                Instantiate(bulletBoom, transform.position, transform.rotation);
            }
            Destroy(ifTouch.gameObject);
            Destroy(this.gameObject);
        }

    }

   
}
