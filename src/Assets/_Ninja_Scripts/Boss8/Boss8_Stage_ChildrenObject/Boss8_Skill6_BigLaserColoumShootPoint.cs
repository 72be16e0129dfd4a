/*
 * Marks where a big laser column will land and tracks a player along x before it fires.
 * LetsFollowReadyToShoot picks the target player and sets isON. While on, Update spawns a marker
 * effect every countEffectTime seconds and steers the body toward the target's x each time. Once
 * countEffect_Time markers are spent, it refills the count, turns itself off and spawns the column
 * at its current position. While off, it holds still and copies the target's x every frame.
 */
using UnityEngine;

public class Boss8_Skill6_BigLaserColoumShootPoint : MonoBehaviour
{
    //Boss8_M: "指標物件"，決定雷射柱的生成位置.

    //MyBody組件.
    private Rigidbody2D mybody;

    //物件執行開關.
    public bool isON;

    //"指標物件"之特效動態.
    public GameObject boss8_BigLaserColoumShootPointEffect;

    //在場景上的雷射柱.
    public GameObject boss8_BigLaserColoum;

    //"指標物件"跟踪移動速度.
    public float moveSpeed;

    //"指標物件"生成特效計算.
    private float countEffectDelay;
    public float countEffectTime;

    //"指標物件"生成特效總數量.
    public int countEffect_Time;
    /// <summary>
    /// Captured in Start from the inspector value, so the first volley always uses that count;
    /// later refills use it or one less.
    /// </summary>
    private int originCountEffect_Time;

    //追蹤對象1P.
    private bool follow1P;



    void Start ()
    {
        mybody = GetComponent<Rigidbody2D>();

        countEffectDelay = 0;
        originCountEffect_Time = countEffect_Time;

        follow1P = true;
	}
	

	void Update ()
    {
        if (isON == true)
        {
            countEffectDelay += Time.deltaTime;

            //開關為true時，就執行生成"指標物件"的特效.
            if (countEffectDelay > countEffectTime && countEffect_Time > 0)
            {
                Instantiate(boss8_BigLaserColoumShootPointEffect, transform.position, transform.rotation);

                //追蹤1P.
                if (follow1P == true)
                {
                    if (transform.position.x <= FindObjectOfType<Player>().transform.position.x)
                    {
                        // Velocity is set only on marker ticks, so between ticks the marker keeps
                        // drifting at the last speed and can pass the player.
                        mybody.velocity = new Vector2(moveSpeed, 0);
                    }
                    else if (transform.position.x > FindObjectOfType<Player>().transform.position.x)
                    {
                        mybody.velocity = new Vector2(-moveSpeed, 0);
                    }
                }

                //追蹤2P.
                else if (follow1P == false)
                {
                    // Before each lookup the 2P branch checks that a Player2P still exists; if
                    // none does, the velocity is left unchanged.
                    if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
                    {
                        if (transform.position.x <= FindObjectOfType<Player2P>().transform.position.x)
                        {
                            mybody.velocity = new Vector2(moveSpeed, 0);
                        }
                    }
                    if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
                    {
                        if (transform.position.x > FindObjectOfType<Player2P>().transform.position.x)
                        {
                            mybody.velocity = new Vector2(-moveSpeed, 0);
                        }
                    }
                }

                countEffectDelay = 0;
                // Example: countEffect_Time 3 with countEffectTime 0.4 gives markers at about 0.4,
                // 0.8 and 1.2 s after isON is set.
                countEffect_Time -= 1;
            }

            //當特效數量計算歸零後，切換開關.
            else if (countEffect_Time <= 0)
            {
                // This branch runs on the frame after the last marker, because the just-reset
                // delay fails the first test and the count is now 0. Turning isON off makes it run
                // once per volley.
                isON = false;

                //依Boss8狂暴狀態重設特效數量.
                if (FindObjectsOfType(typeof(Boss8)).Length >= 1)
                {
                    if (FindObjectOfType<Boss8>().crazyMode == false)
                    {
                        countEffect_Time = originCountEffect_Time;
                    }

                    else
                    {
                        // In crazy mode each later volley has one marker fewer, so the column
                        // fires one interval sooner. With no Boss8 the count is not refilled and
                        // stays 0, so the next volley fires on its first frame.
                        countEffect_Time = originCountEffect_Time - 1;
                    }

                    
                }
                
                Instantiate(boss8_BigLaserColoum, transform.position, transform.rotation);
            }
        }

        else if (isON == false)
        {
            //維持持續性的X軸追蹤：
            mybody.velocity = new Vector2(0, 0);

            if (follow1P == true)
            {
                // Copying the target's x while idle makes each new volley start at the chosen
                // player's x.
                transform.position = new Vector2(FindObjectOfType<Player>().transform.position.x, transform.position.y);
            }
            else if (FindObjectsOfType(typeof(Player2P)).Length >=1 && follow1P == false)
            {
                transform.position = new Vector2(FindObjectOfType<Player2P>().transform.position.x, transform.position.y);
            }
        }
    }



    //**************************************

    //開始追蹤並準備發射雷射柱，將開關切換為true.
    public void LetsFollowReadyToShoot()
    {
        //此物件是否為1P、2P的決定機制：
        if (FindObjectsOfType(typeof(Player2P)).Length >= 1)
        {
            // When a Player2P exists, a dead player is not chosen: 1P with life 0 or less sends
            // the marker to 2P, otherwise a dead 2P sends it to 1P. Only with both alive is the
            // choice random, and if both are dead the first test wins and 2P is chosen.
            if (FindObjectOfType<Player>().life <= 0)
            {
                follow1P = false;
            }

            else if (FindObjectOfType<Player2P>().life <= 0)
            {
                follow1P = true;
            }

            else
            {
                //0~1 -> true；2~3 -> false.
                RandomFollowPlayer(Random.Range(0, 4));
            }
        }
        else
        {
            follow1P = true;
        }
        isON = true;
    }

    //此物件是否為1P、2P的決定機制2：
    void RandomFollowPlayer(int randomNumber)
    {
        // Random.Range(0, 4) on ints returns 0 to 3, so 0 and 1 pick 1P and 2 and 3 pick 2P, an
        // even split.
        if (randomNumber < 2)
        {
            follow1P = true;
        }

        else
        {
            follow1P = false;
        }
    }
}
