/*
 * Controls one saliva blob spawned by FlyWorm. Start randomly picks a flying type, start angle,
 * spin direction, upward push and sideways speed, and Update then spins the blob and moves it
 * under its own gravity. Touching a Solid or OneWay collider switches it to type 0, where it
 * stops, loses its Enemy tag and is destroyed after 2.2 seconds. Hits from either player's shots
 * lower HP and score for the shooter; at 0 HP it plays a death sound, stops and is destroyed after
 * 1 second. Animate mirrors typeStatus and isDeath to the child animators.
 */
using UnityEngine;

public class FlyWormSalivaAttack : MonoBehaviour
{
    Animator[] animators;
    //物理運動
    Rigidbody2D mybody;
    public int HP;//血量
    public int typeStatus;//0是動畫，其餘的是移動狀態
    float moveSpeed;//左右移動
    public float gravity;//重力
    float vsp;//生成一個上下的力度
    bool isLeft;//非每個狀態都會用到
    float rotChange;//旋轉角度
    public GameObject smailWormDeathSound;

    bool isDeath;
    float countDestroyDelay;
    // Start is called before the first frame update
    void Start()
    {
        animators = GetComponentsInChildren<Animator>();
        mybody = GetComponent<Rigidbody2D>();
        // Forces z to -1 whatever the spawn point's depth.
        transform.position = new Vector3(transform.position.x, transform.position.y, -1);
        //亂數選擇出特定的溶解液狀態

        RandomWormType(Random.Range(0, 6));
        // Random.Range with integers excludes the upper bound, so each draw matches the case count
        // of its method: 6 types, 15 angles, 2 spin directions, 6 push values and 11 speeds.
        RandomRotChange(Random.Range(0, 15));
        RandomRotChangeDistance(Random.Range(0, 2));
        RandomVSP(Random.Range(0, 6));
        RandomMoveSpeed(Random.Range(0, 11));
        countDestroyDelay = 0;

        isDeath = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (HP <= 0 && !isDeath)
        {
            // Runs once, because isDeath is set here. The blob is turned upright before entering
            // its death state.
            transform.rotation = Quaternion.Euler(0, 0, 0);
            Instantiate(smailWormDeathSound);
            isDeath = true;
        }

        //如果是動畫，就不會移動並且自毀
        if (typeStatus != 0 && !isDeath)
        {
            if (isLeft)
            {
                // The spin is 8 degrees per frame, not per second, so it turns faster at higher
                // frame rates.
                rotChange = rotChange - 8;
                transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, rotChange);
            }
            else if (isLeft == false)
            {
                rotChange = rotChange + 8;
                transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, rotChange);
            }

            // vsp is added to the current y velocity every frame, so it acts as a per-frame push
            // that gravity turns negative. For example, vsp 0.12 with gravity 0.6 reaches 0 after
            // 0.2 seconds, after which the blob falls faster each frame.
            vsp = vsp - gravity * Time.deltaTime;//加上重力
            mybody.velocity = new Vector2(moveSpeed, mybody.velocity.y + vsp);//移動和上下，都是以原本Y軸的速度基礎再進行加減速度

        }
        else if (typeStatus == 0 && !isDeath)
        {
            mybody.velocity = new Vector2(0, 0);
            // Removing the Enemy tag makes every hit check in OnTriggerEnter2D fail, so a landed
            // or dead blob takes no damage and gives no score.
            tag = "Untagged";
            countDestroyDelay = countDestroyDelay + Time.deltaTime;

            // A landed blob is kept 2.2 seconds and a dead one 1 second. Both times are counted in
            // countDestroyDelay, which starts at 0.
            if (countDestroyDelay > 2.2f)
            {
                Destroy(this.gameObject);
            }
        }
        else if (isDeath)
        {
            mybody.velocity = new Vector2(0, 0);
            tag = "Untagged";
            countDestroyDelay = countDestroyDelay + Time.deltaTime;

            if (countDestroyDelay > 1f)
            {
                Destroy(this.gameObject);
            }
        }




        Animate();
    }

    #region 七種類型功能選擇
    void RandomWormType(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                // Draws 0 to 5 become types 1 to 6, so a new blob never starts in type 0, the
                // landed state.
                typeStatus = 1;
                break;
            case 1:
                typeStatus = 2;
                break;
            case 2:
                typeStatus = 3;
                break;
            case 3:
                typeStatus = 4;
                break;
            case 4:
                typeStatus = 5;
                break;
            case 5:
                typeStatus = 6;
                break;
        }
    }
    void RandomRotChange(int randomNumber)
    {
        switch (randomNumber)
        {
            // Start angles run from -175 to 175 degrees in steps of 25.
            case 0:
                rotChange = 0;
                break;
            case 1:
                rotChange = 25;
                break;
            case 2:
                rotChange = 50;
                break;
            case 3:
                rotChange = 75;
                break;
            case 4:
                rotChange = 100;
                break;
            case 5:
                rotChange = 125;
                break;
            case 6:
                rotChange = 150;
                break;
            case 7:
                rotChange = 175;
                break;
            case 8:
                rotChange = -25;
                break;
            case 9:
                rotChange = -50;
                break;
            case 10:
                rotChange = -75;
                break;
            case 11:
                rotChange = -100;
                break;
            case 12:
                rotChange = -125;
                break;
            case 13:
                rotChange = -150;
                break;
            case 14:
                rotChange = -175;
                break;
        }
    }

    void RandomRotChangeDistance(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                // True lowers the z angle each frame; false raises it.
                isLeft = true;
                break;
            case 1:
                isLeft = false;
                break;
        }
    }
    void RandomVSP(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                // Initial push values run from 0 to 0.15 in steps of 0.03.
                vsp = 0;
                break;
            case 1:
                vsp = 0.03f;
                break;
            case 2:
                vsp = 0.06f;
                break;
            case 3:
                vsp = 0.09f;
                break;
            case 4:
                vsp = 0.12f;
                break;
            case 5:
                vsp = 0.15f;
                break;
        }
    }
    void RandomMoveSpeed(int randomNumber)
    {
        switch (randomNumber)
        {
            // Sideways speeds run from -2.5 to 2.5 in steps of 0.5, with 0 possible; negative
            // values move left.
            case 0:
                moveSpeed = 0;
                break;
            case 1:
                moveSpeed = -0.5f;
                break;
            case 2:
                moveSpeed = -1;
                break;
            case 3:
                moveSpeed = -1.5f;
                break;
            case 4:
                moveSpeed = -2;
                break;
            case 5:
                moveSpeed = -2.5f;
                break;
            case 6:
                moveSpeed = 0.5f;
                break;
            case 7:
                moveSpeed = 1;
                break;
            case 8:
                moveSpeed = 1.5f;
                break;
            case 9:
                moveSpeed = 2;
                break;
            case 10:
                moveSpeed = 2.5f;
                break;

        }
    }
    #endregion
    #region Animation
    void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            // TypeStatus and isDeath are sent every frame, so the animators always follow the
            // latest state.
            animators[a].SetInteger("TypeStatus", typeStatus);
            animators[a].SetBool("isDeath", isDeath);
        }
    }
    #endregion

    #region 擊中機制
    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        //被1p子弹攻击，扣血
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            // Damage comes from the first BulletState found in the scene, not from ifTouch, and 1P
            // gains 3 score only while its life is above 0. The other five checks follow the same
            // pattern for special bullets, bombs and the 2P types.
            HP = HP - FindObjectOfType<BulletState>().BulletAtk;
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
            HP = HP - FindObjectOfType<SP_BulletState>().BulletAtk;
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
            HP = HP - FindObjectOfType<BoomState>().boomATK;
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
            HP = HP - FindObjectOfType<BulletState2P>().BulletAtk;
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
            HP = HP - FindObjectOfType<SP_BulletState2P>().BulletAtk;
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
            HP = HP - FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 3;
                }
            }
        }




        //接觸到平面會進行動畫
        if (tag == "Enemy" && ifTouch.tag == "Solid" && typeStatus != 0 || tag == "Enemy" && ifTouch.tag == "OneWay" && typeStatus != 0)
        {
    
            // Because && binds tighter than ||, this is reached only by a blob still tagged Enemy
            // and in a flying type, so landing happens once. The next Update then stops the blob
            // and untags it.
            typeStatus = 0;
            // Clearing the rotation makes the landed blob sit level, however it was spinning.
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }



        #endregion
    }
}
