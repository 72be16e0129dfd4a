/*
 * Gives both players their shared behaviour. This covers lives set from the shared difficulty and
 * secret code, an extra life every lifeUpScore points, keyboard movement with per-frame gravity, a
 * weapon switch, and hit and invincibility handling. Subclasses supply the keys and the field
 * behind death, so when a boss sets isDeath or isDeath2P, that player's input stops while gravity
 * still acts. FindObjectOfType<Player> also returns derived types, so keeping Player2P a sibling
 * keeps the bosses' Player and Player2P lookups apart.
 */
using UnityEngine;

// What Player and Player2P share; Player2P must not derive from Player.
public abstract class PlayerBase : MonoBehaviour
{
    public int life;
    public int score;
    public float moveSpeed;
    public float jumpHeight;
    public float gravity;
    public bool jumped;
    public float vsp;
    public float KeyLeft;
    public float KeyRight;
    public bool spWeaponState;
    public int forStage8UsePositionPoint;
    public Quaternion rotChange;
    public Quaternion rotChangeWeaponGreen_S_1S, rotChangeWeaponGreen_S_2S, rotChangeWeaponGreen_S_3S, rotChangeWeaponGreen_S_4S, rotChangeWeaponGreen_S_5S, rotChangeWeaponGreen_S_6S, rotChangeWeaponGreen_S_7S;
    public Quaternion rotChangeWeaponGreen_S_11S, rotChangeWeaponGreen_S_12S, rotChangeWeaponGreen_S_13S, rotChangeWeaponGreen_S_14S, rotChangeWeaponGreen_S_15S, rotChangeWeaponGreen_S_16S, rotChangeWeaponGreen_S_17S;
    public float greenS_Angle = 10f;

    public KeyCode keyLeft, keyRight, keyJump, keyShoot;

    public Vector2 gunPoint;
    public GameObject bullet;
    public GameObject bulletM, bulletF, bulletS, bulletL;
    public GameObject yellowM, yellowF, yellowS, yellowL;
    public GameObject blueM, blueF, blueS, blueL;
    public GameObject greenM, greenF, greenS, greenL;
    public GameObject purpleM, purpleF, purpleS, purpleL;

    public float invincibleTime = 2f;
    public int lifeUpScore = 50000;
    public GameObject deathPoint;
    public GameObject playerDeath;

    // a new game's lives by difficulty and secret code, as GameOverComeBackToTitle gives them on a continue
    static readonly int[,] startLives = { { 20, 100, 200 }, { 10, 50, 100 }, { 5, 30, 60 }, { 15, 15, 15 } };

    int weaponType;
    bool onGround;
    float countInvincible;
    int nextLifeScore;

    protected abstract bool death { get; set; }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Lives come from startLives[difficultyStatus, isSecretComplete], so difficulty must be 0
        // to 3 and the secret value 0 to 2. Difficulty 1 with secret 0 gives 10 lives, and
        // difficulty 3 gives 15 with any secret value.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
            life = startLives[FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus, FindObjectOfType<DontDestroyPlayerSelected>().isSecretComplete];
        // Sets the first threshold above the current score. For example, score 120000 with
        // lifeUpScore 50000 gives (2 + 1) * 50000 = 150000.
        nextLifeScore = (score / lifeUpScore + 1) * lifeUpScore;
        // Starting the counter at the limit leaves the player hittable from the first frame.
        countInvincible = invincibleTime;
        Aim();
    }

    void Update()
    {
        //PAUSE
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1 && FindObjectOfType<DontDestroyPlayerSelected>().isStop)
            return;

        countInvincible += Time.deltaTime;

        // At most one threshold is passed per frame. The threshold still advances when life is 0,
        // so no extra life is banked.
        if (score >= nextLifeScore)
        {
            nextLifeScore += lifeUpScore;
            if (life > 0)
                life++;
        }

        if (life <= 0)
            return;

        if (!death)
        {
            KeyLeft = Input.GetKey(keyLeft) ? 1f : 0f;
            KeyRight = Input.GetKey(keyRight) ? -1f : 0f;

            // Right is checked first, so holding both keys faces right. A positive x scale means
            // facing right.
            if (KeyRight < -0.5f)
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            else if (KeyLeft >= 0.5f)
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            Aim();

            if (Input.GetKeyDown(keyJump) && !jumped)
            {
                vsp = jumpHeight;
                jumped = true;
                onGround = false;
            }

            if (Input.GetKeyDown(keyShoot))
                Shoot();
        }
        else
        {
            KeyLeft = 0f;
            KeyRight = 0f;
        }

        // vsp falls by gravity per second, but the position step below adds vsp once per frame
        // without Time.deltaTime.
        if (!onGround)
            vsp -= gravity * Time.deltaTime;

        transform.position = new Vector3(transform.position.x - (KeyLeft + KeyRight) * moveSpeed * Time.deltaTime, transform.position.y + vsp, transform.position.z);
        // Cleared after moving. Contact sets it again through OnTriggerStay2D while a Solid or
        // OneWay collider is still being touched; otherwise gravity resumes next frame.
        onGround = false;
    }

    /// <summary>
    /// Rebuilds the firing rotations from the facing. With greenS_Angle 10 and facing right,
    /// rotChange is 0°, 1S to 7S run from 10° to 70°, and 11S to 17S run from -10° to -70°. Facing
    /// left, the base is 180° and the spread mirrors, so 1S is 170°.
    /// </summary>
    void Aim()
    {
        float facing = transform.localScale.x < 0 ? 180f : 0f;
        float up = transform.localScale.x < 0 ? -greenS_Angle : greenS_Angle;
        rotChange = Quaternion.Euler(0, 0, facing);
        rotChangeWeaponGreen_S_1S = Quaternion.Euler(0, 0, facing + up);
        rotChangeWeaponGreen_S_2S = Quaternion.Euler(0, 0, facing + up * 2);
        rotChangeWeaponGreen_S_3S = Quaternion.Euler(0, 0, facing + up * 3);
        rotChangeWeaponGreen_S_4S = Quaternion.Euler(0, 0, facing + up * 4);
        rotChangeWeaponGreen_S_5S = Quaternion.Euler(0, 0, facing + up * 5);
        rotChangeWeaponGreen_S_6S = Quaternion.Euler(0, 0, facing + up * 6);
        rotChangeWeaponGreen_S_7S = Quaternion.Euler(0, 0, facing + up * 7);
        rotChangeWeaponGreen_S_11S = Quaternion.Euler(0, 0, facing - up);
        rotChangeWeaponGreen_S_12S = Quaternion.Euler(0, 0, facing - up * 2);
        rotChangeWeaponGreen_S_13S = Quaternion.Euler(0, 0, facing - up * 3);
        rotChangeWeaponGreen_S_14S = Quaternion.Euler(0, 0, facing - up * 4);
        rotChangeWeaponGreen_S_15S = Quaternion.Euler(0, 0, facing - up * 5);
        rotChangeWeaponGreen_S_16S = Quaternion.Euler(0, 0, facing - up * 6);
        rotChangeWeaponGreen_S_17S = Quaternion.Euler(0, 0, facing - up * 7);
    }

    /// <summary>
    /// Weapon codes: 0 or any unlisted value uses bullet, and 1 to 4 use the plain M, F, S, L set.
    /// Codes 11 to 44 use the coloured sets, with tens digit 1 for yellow, 2 for blue, 3 for green
    /// and 4 for purple.
    /// </summary>
    void Shoot()
    {
        GameObject shot = bullet;
        switch (weaponType)
        {
            case 1: shot = bulletM; break;
            case 2: shot = bulletF; break;
            case 3: shot = bulletS; break;
            case 4: shot = bulletL; break;
            case 11: shot = yellowM; break;
            case 12: shot = yellowF; break;
            case 13: shot = yellowS; break;
            case 14: shot = yellowL; break;
            case 21: shot = blueM; break;
            case 22: shot = blueF; break;
            case 23: shot = blueS; break;
            case 24: shot = blueL; break;
            case 31: shot = greenM; break;
            case 32: shot = greenF; break;
            case 33: shot = greenS; break;
            case 34: shot = greenL; break;
            case 41: shot = purpleM; break;
            case 42: shot = purpleF; break;
            case 43: shot = purpleS; break;
            case 44: shot = purpleL; break;
        }
        if (shot != null)
            Instantiate(shot, transform.position + new Vector3(gunPoint.x * Mathf.Sign(transform.localScale.x), gunPoint.y, 0), rotChange);
    }

    public void ChangeWeapon(int weaponType) { SetWeapon(weaponType); }
    public void YellowChangeWeapon(int weaponType) { SetWeapon(10 + weaponType % 10); }
    public void BlueChangeWeapon(int weaponType) { SetWeapon(20 + weaponType % 10); }
    public void GreenChangeWeapon(int weaponType) { SetWeapon(30 + weaponType % 10); }
    public void PurpleChangeWeapon(int weaponType) { SetWeapon(40 + weaponType % 10); }

    void SetWeapon(int type)
    {
        weaponType = type;
        spWeaponState = type > 10;
    }

    /// <summary>
    /// Clears the death state and grants a fresh invincibleTime window. Life is left unchanged, and
    /// Update still stops early while life is 0 or below.
    /// </summary>
    public void ForContinueUse()
    {
        death = false;
        SetWeapon(0);
        vsp = 0;
        jumped = false;
        countInvincible = 0;
        Show(true);
    }

    void Show(bool isShow)
    {
        foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>())
            r.enabled = isShow;
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        Contact(ifTouch);
    }

    void OnTriggerStay2D(Collider2D ifStay)
    {
        Contact(ifStay);
    }

    void Contact(Collider2D ifTouch)
    {
        // Lands only while falling or at rest, so a rising jump passes up through OneWay and Solid
        // triggers alike.
        if ((ifTouch.tag == "Solid" || ifTouch.tag == "OneWay") && vsp <= 0)
        {
            onGround = true;
            vsp = 0;
            jumped = false;
        }

        // An enemy hit needs a player not flagged dead, with lives left and an expired
        // invincibility window. The effect is placed at the attacker's position.
        if ((ifTouch.tag == "Enemy" || ifTouch.tag == "EnemyAttack" || ifTouch.tag == "E_Bullet") && !death && life > 0 && countInvincible >= invincibleTime)
            BeKilled(ifTouch.transform.position);

        // A DeathZone skips the invincibility check and costs every remaining life: life is set to
        // 1, so BeKilled takes it to 0.
        if (ifTouch.tag == "DeathZone" && !death && life > 0)
        {
            life = 1;
            BeKilled(transform.position);
        }
    }

    void BeKilled(Vector3 killerPosition)
    {
        life--;
        countInvincible = 0;
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
            FindObjectOfType<DontDestroyPlayerSelected>().deathCount++;

        if (deathPoint != null)
            Destroy(Instantiate(deathPoint, killerPosition, Quaternion.identity), 1f);
        if (playerDeath != null)
            Instantiate(playerDeath, transform.position, Quaternion.identity);

        if (life <= 0)
        {
            death = true;
            vsp = 0;
            KeyLeft = 0;
            KeyRight = 0;
            Show(false);
        }
    }
}
