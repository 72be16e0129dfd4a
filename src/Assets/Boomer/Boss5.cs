/*
 * Runs the fifth boss's life. Start sets HP from the shared DontDestroyPlayerSelected, trigger
 * hits subtract a projectile state object's attack and add score for the matching player, and
 * Update checks HP each frame. At zero the boss spawns its death effect and pays 40000 to each
 * living player. It then marks both players dead, mutes both music sources, removes the right
 * wall, spawns the finish music and destroys itself. Once HP first drops to 30 percent of its
 * starting value, is30HP turns true and stays true.
 */
using UnityEngine;

public class Boss5 : MonoBehaviour
{
    public int HP;
    private int originHP;
    public bool is30HP;
    public GameObject BossDeath;
    public GameObject Finish_Music;

	// Use this for initialization
	void Start () {
        // HP comes from a table. Difficulty 0, 1 or 2 with selected 0 gives 450, 650 or 900, and
        // any other selected value gives 520, 750 or 1050. Difficulty 3 gives 1250 whatever was
        // selected. With no shared object, or any other difficulty value, the inspector HP stays.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 900;
                }
                else
                {
                    HP = 1050;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 650;
                }
                else
                {
                    HP = 750;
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
                    HP = 520;
                }
            }
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 1250;
            }
        }
        // Recorded after the table, so the 30 percent mark follows the difficulty: 650 HP gives a
        // threshold of 195.0, which is crossed when HP reaches 195.
        originHP = HP;
        is30HP = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (HP <= 0)
        {
            if (BossDeath != null)
            {
                Instantiate(BossDeath, transform.position, transform.rotation);
            }
            // Points go only to a player who still has lives. The isDeath flags below are set on
            // every player present, so neither player keeps taking input after the boss falls.
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 40000;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 40000;
            }
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                FindObjectOfType<Player>().isDeath = true;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                FindObjectOfType<Player2P>().isDeath2P = true;
            }
            // These two lookups have no existence check, so a BG_music and a BossZone_Music must
            // both exist when HP reaches zero.
            FindObjectOfType<BG_music>().BG_Audio.volume = 0;
            FindObjectOfType<BossZone_Music>().BG_Audio.volume = 0;
            if (FindObjectsOfType<WallRight>().Length >= 1)
            {
                Destroy(FindObjectOfType<WallRight>().gameObject);
            }
            Instantiate(Finish_Music, transform.position, transform.rotation);
            Destroy(gameObject);
        }
        else if (HP <= originHP * 0.3 && !is30HP)
        {
            is30HP = true;
        }
	}

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if (ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            // The damage is read from whichever BulletState FindObjectOfType returns, not from the
            // collider that touched the boss. Each hit also gives player one 5 points.
            HP -= FindObjectOfType<BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 5;
            }
        }

        if (ifTouch.tag == "SP_Bullet")
        {
            HP -= FindObjectOfType<SP_BulletState>().BulletAtk;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 5;
            }
        }

        if (ifTouch.tag == "BOOM")
        {
            HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 5;
            }
        }

        if (ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            HP -= FindObjectOfType<BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 5;
            }
        }

        if (ifTouch.tag == "SP_Bullet2P")
        {
            HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 5;
            }
        }

        if (ifTouch.tag == "BOOM2P")
        {
            HP -= FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 5;
            }
        }
    }
}
