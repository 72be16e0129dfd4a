/*
 * Holds boss 1's health and runs its death sequence. Start sets HP from the stored difficulty, and
 * OnTriggerEnter2D subtracts damage for each player projectile tag and awards score to the
 * shooter. When Update sees HP at or below zero, it plays the death effects, flags both players,
 * mutes the music and spawns state1_Finish. It then clears every Enemy-tagged object, awards the
 * kill bonus, and removes the boss group and the right wall.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Boss : MonoBehaviour {

    /// <summary>
    /// HP is private and set only in Start. With no DontDestroyPlayerSelected in the scene it stays
    /// 0, so the first Update runs the death sequence.
    /// </summary>
    int HP;
    public GameObject BossGroup;
    public GameObject BossDeathHaveSound;
    public GameObject BossDeathNoSound;
    public GameObject state1_Finish;
    public Transform DeathEffectP0;
    public Transform DeathEffectP1;
    public Transform DeathEffectP2;
    public Transform DeathEffectP3;
    public Transform DeathEffectP4;
    public GameObject leftGun;
    public GameObject rightGun;
    GameObject[] killALLEnemies;

    // Use this for initialization
    void Start () {
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                HP = 680;
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                HP = 400;
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                HP = 275;
            }
            // Difficulty 3 gives 800 HP, so the tiers run 275, 400, 680 and 800 for difficulties 0
            // to 3.
            if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 800;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (HP <= 0)
        {
            // One effect with sound plus four silent ones, so the explosion is heard once.
            Instantiate(BossDeathHaveSound, DeathEffectP0.position, transform.rotation);
            Instantiate(BossDeathNoSound, DeathEffectP1.position, transform.rotation);
            Instantiate(BossDeathNoSound, DeathEffectP2.position, transform.rotation);
            Instantiate(BossDeathNoSound, DeathEffectP3.position, transform.rotation);
            Instantiate(BossDeathNoSound, DeathEffectP4.position, transform.rotation);
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                // Each player is flagged only if it is present in the scene.
                FindObjectOfType<Player>().isDeath = true;
            }
            if(FindObjectsOfType<Player2P>().Length >= 1)
            {
                FindObjectOfType<Player2P>().isDeath2P = true;
            }
            // Assumes a BG_music object exists, since a null result makes this line throw.
            FindObjectOfType<BG_music>().BG_Audio.volume = 0;
            Instantiate(state1_Finish, DeathEffectP0.position, transform.rotation);
            // Collects every object tagged Enemy at this moment and destroys them along with the
            // boss.
            killALLEnemies = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject ENEMY in killALLEnemies)
            {
                Destroy(ENEMY);
            }
            // Each player with life above 0 gets 23000 points; a player whose life is 0 gets
            // nothing.
            if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 23000;
            }
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 23000;
            }
            Destroy(BossGroup.gameObject);
            // The right wall is removed only if one exists.
            if (FindObjectsOfType<WallRight>().Length >= 1)
            {
                Destroy(FindObjectOfType<WallRight>().gameObject);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Each hit from player one gives 5 points and each hit from player two gives 2. Damage is
        // read from the state object that FindObjectOfType returns for that projectile type.
        if (ifTouch.tag == "Bullet")
        {
            HP -= FindObjectOfType<BulletState>().BulletAtk;
            if(FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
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

        if(ifTouch.tag == "BOOM")
        {
            HP -= FindObjectOfType<BoomState>().boomATK;
            if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().life > 0)
            {
                FindObjectOfType<Player>().score += 5;
            }
        }

        if (ifTouch.tag == "Bullet2P")
        {
            HP -= FindObjectOfType<BulletState2P>().BulletAtk;
            if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 2;
            }
        }

        if (ifTouch.tag == "SP_Bullet2P")
        {
            HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;
            if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 2;
            }
        }

        if (ifTouch.tag == "BOOM2P")
        {
            HP -= FindObjectOfType<BoomState2P>().boomATK;
            if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().life > 0)
            {
                FindObjectOfType<Player2P>().score += 2;
            }
        }
    }
}
