/*
 * Runs the first part of the sixth boss. Start sets HP from the shared DontDestroyPlayerSelected,
 * and Update checks HP each frame. At zero the boss pays 40000 to each living player and flags
 * both players dead. It then disables the boss-zone music source and the WallRight component,
 * destroys the bossZoneMonsters group, spawns part1_Finish and destroys itself. While isON is set,
 * the first Boss6_AttackZone found is retagged Enemy each frame.
 */
using UnityEngine;

public class Boss6 : MonoBehaviour
{
    public int HP;
    // 開啟 (s6_FinalLine)
    public bool isON;
    // 魔王區的怪物
    public GameObject bossZoneMonsters;
    // 死亡特效
    public GameObject bossDeath;
    // 第一部到第二部 (S6_part1_Finish)
    public GameObject part1_Finish;

    // Use this for initialization
    void Start()
    {
        // Difficulty 0, 1 or 2 gives 450, 750 or 1000 HP with selected 0, and 550, 850 or 1150
        // otherwise. Difficulty 3 gives 1400. Unlike Boss5, no starting HP is stored.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 1000;
                }
                else
                {
                    HP = 1150;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 750;
                }
                else
                {
                    HP = 850;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 450;
                }
                else
                {
                    HP = 550;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 1400;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (HP <= 0)
        {
            if (bossDeath != null)
            {
                Instantiate(bossDeath, transform.position, transform.rotation);
            }

            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 40000;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 40000;
            }

            // 死亡後不可再開槍射撃 (S6_part1_Finish 還原)
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                FindObjectOfType<Player>().isDeath = true;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                FindObjectOfType<Player2P>().isDeath2P = true;
            }

            // 關閉魔王音樂、右牆 (S6_part1_Finish 開啟第二部音樂與右牆)
            if (FindObjectsOfType<BossZone_Music>().Length >= 1)
            {
                // The music and wall objects stay in the scene; only their AudioSource and
                // WallRight component are switched off, whereas Boss5 destroys its wall.
                FindObjectOfType<BossZone_Music>().GetComponent<AudioSource>().enabled = false;
            }
            if (FindObjectsOfType<WallRight>().Length >= 1)
            {
                FindObjectOfType<WallRight>().enabled = false;
            }

            if (bossZoneMonsters != null)
            {
                Destroy(bossZoneMonsters);
            }
            Instantiate(part1_Finish, transform.position, transform.rotation);
            // Destroy is deferred to the end of the frame, so the isON check below still runs in
            // this Update.
            Destroy(gameObject);
        }

        // 開啟後才可被攻擊
        if (isON && FindObjectsOfType<Boss6_AttackZone>().Length >= 1)
        {
            // Only the first Boss6_AttackZone that FindObjectOfType returns is retagged. The tag
            // is not set back when isON turns false.
            FindObjectOfType<Boss6_AttackZone>().tag = "Enemy";
        }
    }
}
