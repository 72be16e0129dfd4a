/*
 * Runs a mini-boss whose HP and fire interval start from inspector values and are shifted by the
 * shared difficulty and player choice. While isON, Update fires one bossBullet from each shoot
 * point every countShootTime seconds and copies isON and crazyMode into every child Animator.
 * Below a third of its starting HP it enters crazy mode once. At zero HP it pays 5000 to each
 * living player, turns pausing on in the shared state and destroys itself. Hits count only while
 * this object's own tag is Enemy.
 */
using UnityEngine;

public class s6_MiniBoss1 : MonoBehaviour
{
    public GameObject miniBossDeath;

    // 追蹤子彈 (s6_MiniBoss1_Bullet 的群組)
    public GameObject bossBullet;
    public Transform[] shootPoint;

    /// <summary>s6_MiniBoss1_Line 開啟，並把 tag 設為 "Enemy"</summary>
    public bool isON;
    public int HP;
    private int originHP;
    public bool crazyMode;

    private float countShootDelay;
    public float countShootTime;

    private Animator[] animators;

    // Use this for initialization
    void Start()
    {
        animators = GetComponentsInChildren<Animator>();

        // These are offsets, not fixed values. With inspector HP 600 and a 3 s interval,
        // difficulty 0 with selected 0 gives 300 HP and 5 s, and difficulty 3 gives 750 HP and 2
        // s. Difficulty 2 with selected 0 keeps 600 HP and 3 s.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected != 0)
                {
                    HP = HP + 80;
                    countShootTime = countShootTime - 0.5f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = HP - 150;
                    countShootTime = countShootTime + 1.0f;
                }
                else
                {
                    HP = HP - 60;
                    countShootTime = countShootTime + 0.3f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = HP - 300;
                    countShootTime = countShootTime + 2.0f;
                }
                else
                {
                    HP = HP - 200;
                    countShootTime = countShootTime + 1.5f;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = HP + 150;
                countShootTime = countShootTime - 1.0f;
            }
        }

        // Taken after the offsets, so the crazy-mode threshold follows the difficulty.
        originHP = HP;
    }

    // Update is called once per frame
    void Update()
    {
        if (HP <= 0)
        {
            if (miniBossDeath != null)
            {
                Instantiate(miniBossDeath, transform.position, transform.rotation);
            }

            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 5000;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 5000;
            }

            if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().canPause == false)
            {
                FindObjectOfType<DontDestroyPlayerSelected>().canPause = true;
            }

            Destroy(gameObject);
            // Returns at once, so a dying mini-boss neither shoots nor updates its animators this
            // frame.
            return;
        }
        else if (HP < (originHP / 3) && crazyMode == false)
        {
            // Uses integer division: with originHP 600 the mark is 200, so HP 199 triggers crazy
            // mode and becomes 249. crazyMode then stays true, so the 50 HP and the 1 s faster
            // fire are given once.
            HP = HP + 50;
            crazyMode = true;
            countShootTime = countShootTime - 1.0f;
        }

        if (isON)
        {
            // The delay grows only while isON, so time spent switched off does not count toward
            // the first volley.
            countShootDelay += Time.deltaTime;

            // If the offsets drive countShootTime to zero or below, every frame with positive
            // deltaTime fires a volley.
            if (countShootDelay > countShootTime)
            {
                for (int i = 0; i < shootPoint.Length; i++)
                {
                    Instantiate(bossBullet, shootPoint[i].position, shootPoint[i].rotation);
                }
                countShootDelay = 0;
            }
        }

        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetBool("isON", isON);
            animators[a].SetBool("CrazyMode", crazyMode);
        }
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Here, tag is this object's own tag, so no hit lands until the mini-boss has been tagged
        // Enemy. Damage is read from whichever BulletState FindObjectOfType returns, and player
        // one gains 10 points.
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            HP = HP - FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 10;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            HP = HP - FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 10;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            HP = HP - FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score = FindObjectOfType<Player>().score + 10;
            }
        }
        //-----------------------------------
        if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            HP = HP - FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 10;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            HP = HP - FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 10;
            }
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            HP = HP - FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score = FindObjectOfType<Player2P>().score + 10;
            }
        }
    }
}
