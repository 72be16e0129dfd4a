/*
 * Relays trigger contacts from a hit zone to the FlyWorm object referenced by flyWorm. While this
 * zone is tagged Enemy, bullets, special bullets and bombs of either player lower the worm's HP
 * and give that player 3 score if its life is above 0. EnemiesKiller contact destroys the worm,
 * and named stop lines turn it sideways or vertically and move it from stage 0 to stage 1.
 */
using UnityEngine;

public class FlyWormAttackZone : MonoBehaviour
{
   public GameObject flyWorm;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        //被1p子弹攻击，扣血
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            // The damage is read from the first BulletState found in the scene, not from ifTouch,
            // and the score goes to 1P only while its life is above 0.
            flyWorm.GetComponent<FlyWorm>().HP = flyWorm.GetComponent<FlyWorm>().HP - 
                FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 3;
                }
            }
        }

        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            flyWorm.GetComponent<FlyWorm>().HP = flyWorm.GetComponent<FlyWorm>().HP - FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 3;
                }
            }
        }

        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            flyWorm.GetComponent<FlyWorm>().HP = flyWorm.GetComponent<FlyWorm>().HP - FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 3;
                }
            }
        }



        //被2p子彈攻擊，減血
        if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            // The 2P checks mirror the 1P ones, using the 2P state types and crediting Player2P's
            // score.
            flyWorm.GetComponent<FlyWorm>().HP = flyWorm.GetComponent<FlyWorm>().HP - 
                FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 3;
                }
            }
        }

        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            flyWorm.GetComponent<FlyWorm>().HP = flyWorm.GetComponent<FlyWorm>().HP - FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 3;
                }
            }
        }

        if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            flyWorm.GetComponent<FlyWorm>().HP = flyWorm.GetComponent<FlyWorm>().HP - FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 3;
                }
            }
        }


        // Entering or staying in an EnemiesKiller area destroys the whole worm object, not just
        // this zone.
        if (ifTouch.tag == "EnemiesKiller")
        {
            Destroy(flyWorm.gameObject);
        }

        //在左線的地方調整成朝左的判定
        if (ifTouch.name == "FlyWornStopLineL" && flyWorm.GetComponent<FlyWorm>().actionStatus == 0)
        {
            // A positive localScale x means the worm faces left. Reaching the left line while
            // still in stage 0 turns it right, gives it a random vertical direction and starts
            // stage 1.
            if (flyWorm.transform.localScale.x > 0)
            {
                // Random.Range(0, 2) returns 0 or 1, which RandomUpAndDown maps to up or down.
                flyWorm.GetComponent<FlyWorm>().RandomUpAndDown(Random.Range(0, 2));
                flyWorm.GetComponent<FlyWorm>().isLeft = false;
                flyWorm.GetComponent<FlyWorm>().actionStatus = 1;
            }

        }
        //在右線的地方，調整成朝右的方向，兩個都是為了解決一開始怪物飛行方向判定的錯誤
        if (ifTouch.name == "FlyWornStopLineR" && flyWorm.GetComponent<FlyWorm>().actionStatus == 0)
        {
            if (flyWorm.transform.localScale.x < 0)
            {
                flyWorm.GetComponent<FlyWorm>().RandomUpAndDown(Random.Range(0, 2));
                flyWorm.GetComponent<FlyWorm>().isLeft = true;
                flyWorm.GetComponent<FlyWorm>().actionStatus = 1;
            }
        }
  




        // In stage 1 the side lines only reverse horizontal direction. These checks also run right
        // after the stage 0 block above has set stage 1, but they only repeat the same isLeft
        // value, since localScale changes later in FlyWorm's Update.
        if (ifTouch.name == "FlyWornStopLineL" && flyWorm.GetComponent<FlyWorm>().actionStatus == 1)
        {
            if (flyWorm.transform.localScale.x > 0)
            {
                flyWorm.GetComponent<FlyWorm>().isLeft = false;
            }

        }

        if (ifTouch.name == "FlyWornStopLineR" && flyWorm.GetComponent<FlyWorm>().actionStatus == 1)
        {
            if (flyWorm.transform.localScale.x < 0)
            {
                flyWorm.GetComponent<FlyWorm>().isLeft = true;
            }
        }

        
        // The top and bottom lines reverse vertical direction in stage 1, keeping the worm between
        // them.
        if (ifTouch.name == "FlyWornStopLineTop" && flyWorm.GetComponent<FlyWorm>().actionStatus == 1)
        {
            flyWorm.GetComponent<FlyWorm>().isUP = false;
        }
        else if (ifTouch.name == "FlyWornStopLineUnder" && flyWorm.GetComponent<FlyWorm>().actionStatus == 1)
        {
            flyWorm.GetComponent<FlyWorm>().isUP = true;
        }
    }

    private void OnTriggerStay2D(Collider2D ifStay)
    {
        if (ifStay.tag == "EnemiesKiller")
        {
            Destroy(flyWorm.gameObject);
        }

        
    }

}
