/*
 * Drives a flying enemy through three actionStatus stages: 0 flies straight sideways, 1 flies
 * sideways and up or down while waiting to attack, and 2 hovers, spits saliva objects, then
 * returns to 1 two seconds later. Start sets stats from the difficulty and character in
 * DontDestroyPlayerSelected, picks a side from the camera position and, with two players, which
 * one to chase. FlyWormAttackZone writes HP, isLeft, isUP and actionStatus from its collisions,
 * which is how the worm turns and takes damage. Each frame ends by sending actionStatus to the
 * child animators.
 */
using UnityEngine;

public class FlyWorm : MonoBehaviour
{
    Animator[] animators;
    bool scanDone;
    bool startMoveChance;
    //性能＆移動
    Rigidbody2D mybody;
    CapsuleCollider2D myCapsule;
    public GameObject flyWormDeath;//怪物死亡動畫
    public GameObject flyWormAttackZone;//攻擊區
    public GameObject flyWormSaliva;//溶解液
    public bool isON;//開關
    public int actionStatus;//狀態切換
    public int HP;//怪物血量
    public int flyWormSalivaTime;//溶解液掉落次數
    public float moveSpeed;//左右移動速率
    public float upAndDownMoveSpeed;//上下飛行速率
    public bool isUP;//上下判斷
    public bool isLeft;//左右判斷
    float countTurnBackDelay;//返回移動狀態的倒計時
    public float countTurnBackTime;//倒數時間轉場
    float countCanAttackDelay;//可攻擊的倒計時
    public float countCanAttackTime;//可以攻擊所需要的時間
    bool follow1P;

    // Start is called before the first frame update
    void Start()
    {
        animators = GetComponentsInChildren<Animator>();
        mybody = GetComponent<Rigidbody2D>();
        myCapsule = GetComponent<CapsuleCollider2D>();


        // Without a DontDestroyPlayerSelected object the inspector values stay. Difficulty 3
        // ignores the selected character, and a difficulty outside 0 to 3 also keeps the inspector
        // values.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                // Character 0 gets the weaker set at each difficulty. For example, difficulty 2
                // with character 0 gives 30 HP and an attack wait of 3 seconds, and any other
                // character gets 40 HP and 2.5 seconds.
                switch (FindObjectOfType<DontDestroyPlayerSelected>().selected)
                {
                    case 0:
                        HP = 30;
                        moveSpeed = 6;
                        upAndDownMoveSpeed = 2.5f;
                        countCanAttackTime = 3f;
                        break;

                    default:
                        HP = 40;
                        moveSpeed = 8;
                        upAndDownMoveSpeed = 3.5f;
                        countCanAttackTime = 2.5f;
                        break;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 26;
                    moveSpeed = 5.5f;
                    upAndDownMoveSpeed = 2f;
                    countCanAttackTime = 3.2f;
                }
                else
                {
                    HP = 30;
                    moveSpeed = 6;
                    upAndDownMoveSpeed = 2.5f;
                    countCanAttackTime = 3f;
                }

            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 20;
                    moveSpeed = 4.5f;
                    upAndDownMoveSpeed = 1.5f;
                    countCanAttackTime = 4f;
                }
                else
                {
                    HP = 24;
                    moveSpeed = 5f;
                    upAndDownMoveSpeed = 2f;
                    countCanAttackTime = 3.3f;
                }


            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                    HP = 45;
                    moveSpeed = 9.5f;
                    upAndDownMoveSpeed = 4.2f;
                    countCanAttackTime = 2f;
            }


        }



        // Spawning right of the camera makes the worm fly left toward it. At exactly the camera's
        // x neither branch runs, and isLeft keeps its inspector value.
        if (transform.position.x > FindObjectOfType<CameraControllerState8>().transform.position.x)
        {
            isLeft = true;
        }
        else if(transform.position.x < FindObjectOfType<CameraControllerState8>().transform.position.x)
        {
            isLeft = false;
        }
        





        startMoveChance = true;
        countTurnBackDelay = 0;//返回移動狀態的倒計時
        countCanAttackDelay = 0;//可攻擊的倒計時

        if (FindObjectsOfType<Player2P>().Length >= 1)
        {
            // Random.Range with integers excludes the upper bound, so 0 to 3 is drawn and
            // RandomFollowPlayer gives each player an even chance.
            RandomFollowPlayer(Random.Range(0, 4));
        }
        else
        {
            follow1P = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
        //怪物死亡
        if (HP <= 0)
        {
            // Destroy takes effect at the end of the frame, so the rest of this Update still runs
            // once after death.
            if (flyWormDeath != null)
            {
                Instantiate(flyWormDeath, transform.position, transform.rotation);
            }
            Destroy(this.gameObject);
        }
        //無攻擊區，怪物自滅
        if (flyWormAttackZone == null)
        {
            Destroy(this.gameObject);
        }

        //使用兩人進行遊玩
        if (FindObjectsOfType<Player2P>().Length >= 1 && !follow1P && FindObjectOfType<Player2P>().isDeath2P == true)
        {
            // Switches the chased player when the current one is dead: to 1P when 2P is dead, to
            // 2P when 1P is dead, and back to 1P when no Player2P exists.
            follow1P = true;
        }
        else if (FindObjectsOfType<Player2P>().Length >= 1 && follow1P && FindObjectOfType<Player>().isDeath == true)
        {
            follow1P = false;
        }
        else if (FindObjectsOfType<Player2P>().Length <= 0)
        {
            follow1P = true;
        }


        //使用單獨一人遊玩
        if (follow1P == true)
        {
            // scanDone is true when the chased player's position lies inside the worm's own
            // capsule collider. Only stage 1 uses it.
            scanDone = myCapsule.OverlapPoint(FindObjectOfType<Player>().transform.position);
        }
        else 
        {
            scanDone = scanDone = myCapsule.OverlapPoint(FindObjectOfType<Player2P>().transform.position);
        }




            if (isON)
        {

            switch (actionStatus)
            {
                //左右
                case 0:

                    if (isLeft)
                    {
                        // A localScale x of 1 faces left and -1 faces right. FlyWormAttackZone
                        // reads this sign to decide which stop line flips the worm.
                        transform.localScale = new Vector3(1, 1, 1);
                        startMoveChance = false;
                        mybody.velocity = new Vector2(-moveSpeed, 0);
                    }
                    else if (isLeft == false)
                    {
                        transform.localScale = new Vector3(-1, 1, 1);
                        mybody.velocity = new Vector2(moveSpeed, 0);
                    }
                        break;

                //上下左右
                case 1:

                    if (isLeft)
                    {
                        transform.localScale = new Vector3(1, 1, 1);
                        mybody.velocity = new Vector2(-moveSpeed, mybody.velocity.y);
                    }
                    else  if (isLeft == false)
                    {
                        transform.localScale = new Vector3(-1, 1, 1);
                        mybody.velocity = new Vector2(moveSpeed, mybody.velocity.y);
                    }

                    if (isUP == true)
                    {
                        mybody.velocity = new Vector2(mybody.velocity.x, upAndDownMoveSpeed);
                    }
                    else if (isUP == false)
                    {
                        mybody.velocity = new Vector2(mybody.velocity.x, -upAndDownMoveSpeed);
                    }

                    //怪物找到玩家可以射出溶解液
                    if (scanDone == true && countCanAttackDelay > countCanAttackTime)
                    {
                        // The attack wait only counts up on frames where no attack starts. So
                        // after countCanAttackTime, the worm attacks the next time the player is
                        // inside its capsule, however long that takes.
                        countCanAttackDelay = 0;
                        actionStatus = 2;
                    }
                    else
                    {
                        countCanAttackDelay = countCanAttackDelay + Time.deltaTime;
                    }
                    break;
                case 2:
                    mybody.velocity = new Vector2(0, 0);
                    // Stage 2 runs its own timer: after countTurnBackTime seconds it spawns
                    // flyWormSalivaTime saliva objects at once at the worm's position.
                    countTurnBackDelay = countTurnBackDelay + Time.deltaTime;
                    //開始射出溶解液，並且稍後回歸移動狀態
                    if (countTurnBackDelay > countTurnBackTime)
                    {
                       
                        //溶解液
                        for (int z = 0; z < flyWormSalivaTime; z++)
                        {
                            if (flyWormSaliva != null)
                            {
                                Instantiate(flyWormSaliva, transform.position, transform.rotation);
                            }
                        }
                        // Setting -99 keeps this spawn from repeating during the two seconds
                        // before ReturnMoveStatus, since the counter would need about 99 more
                        // seconds to pass the limit again.
                        countTurnBackDelay = -99f;
                        Invoke("ReturnMoveStatus", 2);
                    }
                    
                    break;
            }
        }


        Animate();
    }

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
    public void RandomUpAndDown(int randomNumber) 
    {
        // 0 sets upward and 1 downward flight; any other value leaves isUP unchanged.
        switch (randomNumber)
        {
            case 0:
                isUP = true;
                break;
            case 1:
                isUP = false;
                break;

        }
    }
    void ReturnMoveStatus()
    {
        // CancelInvoke clears every pending Invoke on this component before the worm resumes stage
        // 1 with a fresh spit timer.
        CancelInvoke();
        countTurnBackDelay = 0;
        actionStatus = 1;
    }

    
    #region Animation
    void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetInteger("ActionStatus", actionStatus);
        }
    }
    #endregion
}
