/*
 * Runs the stage-three boss as a timed cycle of flags. The boss waits hidden, comes in, stands,
 * opens, fires, closes, jumps to a random spawn point and hides again. Each phase is timed by its
 * own counter against a public duration. Update first checks HP for death or the one-time switch
 * to crazy mode, then steps the phase blocks in order, and finally Animate copies every flag and
 * animateStatus into all child Animators. Boss3AttackZone lowers HP from outside, and the cycle
 * sets that zone's tag to "Enemy" while the attack runs and to "Untagged" when closing begins.
 */
using UnityEngine;

public class Boss3: MonoBehaviour
{
    /// <summary>
    /// Every Animator on this object and its children, gathered once in Start; Animate writes to
    /// all of them each frame.
    /// </summary>
    Animator[] animators;
    /// <summary>
    /// Value of the Animator "Status" integer: 0 hidden or reset, 1 coming, 2 standing, 3 opening,
    /// 4 opened, 5 volleys done, 6 closing.
    /// </summary>
    public int animateStatus;

    public GameObject Finish_Music;
    public GameObject Boss3_Bullet;
    public GameObject Boss3_Bullet2;
    public GameObject Boss3_Death;
    public Transform attackLeftPosition, attackRightPosition, bullet2_ShootPosition;
    /// <summary>
    /// Teleport targets for RandomPosition; after each attack Random.Range(0, 7) picks an index
    /// from 0 to 6, so this array needs at least seven entries.
    /// </summary>
    public Transform[] Boss3_Position;

    /// <summary>
    /// Set from difficulty in Start when a DontDestroyPlayerSelected exists, otherwise the
    /// inspector value is kept; Boss3AttackZone subtracts from it.
    /// </summary>
    public float HP;
    /// <summary>
    /// halfHP is the crazy-mode threshold, fixed in Start from the starting HP, so the 50 HP bonus
    /// does not move it.
    /// </summary>
    float originHP, halfHP;

    GameObject[] WeaponBoxKillList;

    /// <summary>
    /// Phase flags; Update moves them through gone, coming (with isGone still true), stand,
    /// opening, opened, closing and back to gone.
    /// </summary>
    public bool isStart, isComing, isGone, isOpened, isStand, isOpening, isClosing;
    /// <summary>
    /// attackChance is true from standing until the third volley; attackFinish is false from
    /// standing until closing ends, and while it is true the finish timer can run.
    /// </summary>
    bool attackChance, attackFinish, crazyMode;
    Quaternion rotChangeForCrazyMode0, rotChangeForCrazyMode1, rotChangeForCrazyMode2, rotChangeForCrazyMode3;

    /// <summary>
    /// Elapsed-time counters per phase, each compared with the matching public duration and reset
    /// to 0 when its phase changes; countDelayFinish is not set in Start and begins at its default
    /// 0.
    /// </summary>
    float countDelayComeTime, countDelayStandTime, countDelayOpen, countDelayClose,countDelayFinish;
    public float countComeTime, countStandTime, countOpenTime, countCloseTime, countFinishTime, countChangeOpenTime, countChangeCloseTime;
    /// <summary>
    /// Volley timers for the opened phase; the volley block shows how they interlock.
    /// </summary>
    float countDelayAttackS1, countDelayAttackS2, countDelayAttackS3;

    void Start()
    {
        animators = GetComponentsInChildren<Animator>();

        // The four spread rotations are built once here and never updated, so they do not follow
        // the boss after it moves or rotates.
        rotChangeForCrazyMode0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, bullet2_ShootPosition.rotation.z + 125);
        rotChangeForCrazyMode1 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, bullet2_ShootPosition.rotation.z + 150);
        rotChangeForCrazyMode2 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, bullet2_ShootPosition.rotation.z - 125);
        rotChangeForCrazyMode3 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, bullet2_ShootPosition.rotation.z - 150);

        // Difficulties 0 to 2 pick HP by whether selected is 0, difficulty 3 uses 700 for any
        // selection, and any other value leaves the inspector HP.
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 500;
                }
                else
                {
                    HP = 620;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 350;
                }
                else
                {
                    HP = 480;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                if (FindObjectOfType<DontDestroyPlayerSelected>().selected == 0)
                {
                    HP = 180;
                }
                else
                {
                    HP = 300;
                }
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                HP = 700;
            }
        }

        // Example: difficulty 1 with selected 0 gives HP 350 and halfHP 175.
        originHP = HP;
        halfHP = originHP / 2;

        crazyMode = false;

        countDelayComeTime = 0;
        countDelayStandTime = 0;
        countDelayOpen = 0;
        countDelayClose = 0;

        attackChance = false;
        // With attackFinish true and every phase flag false, the finish block runs first, so the
        // boss waits countFinishTime before entering the gone phase unless isGone was set in the
        // inspector.
        attackFinish = true;

        countDelayAttackS1 = 0;
        countDelayAttackS2 = 0;
        countDelayAttackS3 = 0;
    }

    void Update()
    {
        // Death pays 35000 to each player still alive, removes every WeaponBox and Border object,
        // marks present players as dead, mutes the background music, spawns the finish music and
        // removes the boss.
        if (HP <= 0)
        {
            if (Boss3_Death != null)
            {
                Instantiate(Boss3_Death, transform.position, transform.rotation);
            }
            if (FindObjectsOfType<Player>().Length >= 1)
            {
                if (FindObjectOfType<Player>().life > 0)
                {
                    FindObjectOfType<Player>().score += 35000;
                }
            }

            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                if (FindObjectOfType<Player2P>().life > 0)
                {
                    FindObjectOfType<Player2P>().score += 35000;
                }
            }

            WeaponBoxKillList = GameObject.FindGameObjectsWithTag("WeaponBox");
            foreach (GameObject WeaponBoxKill in WeaponBoxKillList)
            {
                Destroy(WeaponBoxKill);
            }

            GameObject[] BG_Border = GameObject.FindGameObjectsWithTag("Border");
            foreach (GameObject BD in BG_Border)
            {
                Destroy(BD);
            }

            if (FindObjectsOfType<Player>().Length >= 1)
            {
                FindObjectOfType<Player>().isDeath = true;
            }

            if (FindObjectsOfType<Player2P>().Length >= 1)
            {
                FindObjectOfType<Player2P>().isDeath2P = true;
            }

            // Assumes a BG_music object is in the scene.
            FindObjectOfType<BG_music>().BG_Audio.volume = 0;
            Instantiate(Finish_Music, transform.position, transform.rotation);
            Destroy(gameObject);
        }
        else if (HP <= halfHP && !crazyMode)
        {
            HP += 50;
            crazyMode = true;
        }

        // Gone phase: after countComeTime the boss starts coming; isGone is kept true because the
        // stand block below needs both isGone and isComing.
        if (isGone == true)
        {
            countDelayComeTime += Time.deltaTime;

            if (countDelayComeTime > countComeTime)
            {
                isComing = true;
                isGone = true;
                isOpened = false;
                isStand = false;
                isClosing = false;
                isOpening = false;
                countDelayComeTime = 0;
                animateStatus = 1;
            }
        }

        // Coming phase: after countStandTime the boss stands and the attack is armed with
        // attackChance true and attackFinish false.
        if (isGone == true && isComing == true)
        {
            countDelayStandTime += Time.deltaTime;
            if (countDelayStandTime > countStandTime)
            {
                isComing = false;
                isGone = false;
                isOpened = false;
                isStand = true;
                isClosing = false;
                isOpening = false;
                countDelayStandTime = 0;
                attackChance = true;
                attackFinish = false;
                animateStatus = 2;
            }
        }

        // The attack waits countOpenTime, starts opening and fires Bullet2, then waits
        // countChangeOpenTime and fires three volleys once opened. It then waits countCloseTime,
        // starts closing and fires Bullet2 again, and finally waits countChangeCloseTime.
        if (attackFinish == false && isStand == true)
        {
            if (attackChance == true)
            {
                // Repeated every frame while the attack is armed; assumes one Boss3AttackZone
                // exists.
                FindObjectOfType<Boss3AttackZone>().tag = "Enemy";

                if (isOpened == false && isOpening == false)
                {
                    countDelayOpen += Time.deltaTime;

                    if (countDelayOpen > countOpenTime)
                    {
                        isOpening = true;
                        countDelayOpen = 0;
                        animateStatus = 3;
                        // One Bullet2 along the shoot point's rotation, plus four more at the
                        // fixed spread rotations in crazy mode.
                        Instantiate(Boss3_Bullet2, bullet2_ShootPosition.position, bullet2_ShootPosition.rotation);

                        if (crazyMode == true)
                        {
                            Instantiate(Boss3_Bullet2, bullet2_ShootPosition.position, rotChangeForCrazyMode0);
                            Instantiate(Boss3_Bullet2, bullet2_ShootPosition.position, rotChangeForCrazyMode1);
                            Instantiate(Boss3_Bullet2, bullet2_ShootPosition.position, rotChangeForCrazyMode2);
                            Instantiate(Boss3_Bullet2, bullet2_ShootPosition.position, rotChangeForCrazyMode3);
                        }
                    }
                }
                else if (isOpening == true)
                {
                    countDelayOpen += Time.deltaTime;
                    if (countDelayOpen > countChangeOpenTime)
                    {
                        isOpened = true;
                        isOpening = false;
                        countDelayOpen = 0;
                        animateStatus = 4;

                    }
                }
                else if (isOpened == true && attackChance == true)
                {
                    // S1 fires at 0.5 s and resets itself. S2 fires at 0.8 s and resets S1, so S1
                    // cannot fire again before S3 fires at 1.1 s, resets all three and ends the
                    // attack. The result is three volleys of two bullets, one from each side.
                    countDelayAttackS1 += Time.deltaTime;
                    countDelayAttackS2 += Time.deltaTime;
                    countDelayAttackS3 += Time.deltaTime;

                    if (countDelayAttackS1 > 0.5f)
                    {
                        Instantiate(Boss3_Bullet, attackLeftPosition.position, transform.rotation);
                        Instantiate(Boss3_Bullet, attackRightPosition.position, transform.rotation);
                        countDelayAttackS1 = 0;
                    }

                    if (countDelayAttackS2 > 0.8f)
                    {
                        Instantiate(Boss3_Bullet, attackLeftPosition.position, transform.rotation);
                        Instantiate(Boss3_Bullet, attackRightPosition.position, transform.rotation);
                        countDelayAttackS1 = 0;
                        countDelayAttackS2 = 0;
                    }

                    if (countDelayAttackS3 > 1.1f)
                    {
                        Instantiate(Boss3_Bullet, attackLeftPosition.position, transform.rotation);
                        Instantiate(Boss3_Bullet, attackRightPosition.position, transform.rotation);
                        countDelayAttackS1 = 0;
                        countDelayAttackS2 = 0;
                        countDelayAttackS3 = 0;

                        attackChance = false;
                        animateStatus = 5;
                    }
                }

            }
            else if (isOpened == true && attackChance == false)
            {
                countDelayClose += Time.deltaTime;

                if (countDelayClose > countCloseTime)
                {
                    isClosing = true;
                    isOpened = false;
                    countDelayClose = 0;
                    animateStatus = 6;
                    Instantiate(Boss3_Bullet2, bullet2_ShootPosition.position, bullet2_ShootPosition.rotation);

                    if (crazyMode == true)
                    {
                        Instantiate(Boss3_Bullet2, bullet2_ShootPosition.position, rotChangeForCrazyMode0);
                        Instantiate(Boss3_Bullet2, bullet2_ShootPosition.position, rotChangeForCrazyMode1);
                        Instantiate(Boss3_Bullet2, bullet2_ShootPosition.position, rotChangeForCrazyMode2);
                        Instantiate(Boss3_Bullet2, bullet2_ShootPosition.position, rotChangeForCrazyMode3);
                    }

                    // The zone stays untagged from here until the next attack arms.
                    FindObjectOfType<Boss3AttackZone>().tag = "Untagged";
                }
            }
            else if (isClosing == true)
            {
                countDelayClose += Time.deltaTime;
                if (countDelayClose > countChangeCloseTime)
                {
                    isClosing = false;
                    attackFinish = true;
                    countDelayClose = 0;
                    animateStatus = 0;
                    RandomPosition(Random.Range(0, 7));
                }
            }
        }



        // After countFinishTime the boss goes hidden again, which restarts the cycle at the gone
        // phase.
        if (attackFinish == true && isGone == false)
        {
            countDelayFinish += Time.deltaTime;

            if (countDelayFinish > countFinishTime)
            {
                isComing = false;
                isGone = true;
                isOpened = false;
                isStand = false;
                isClosing = false;
                isOpening = false;
                countDelayFinish = 0;
                animateStatus = 0;
            }
        }

        Animate();
    }

    /// <summary>
    /// The caller must pass an index that exists in Boss3_Position.
    /// </summary>
    void RandomPosition(int randomPosition)
    {
        transform.position = Boss3_Position[randomPosition].position;
    }

    /// <summary>
    /// Sets every flag and animateStatus on each animator every frame, so each animator controller
    /// is expected to declare these parameter names.
    /// </summary>
    void Animate()
    {
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].SetBool("isStart", isStart);
            animators[i].SetBool("isComing", isComing);
            animators[i].SetBool("isGone", isGone);
            animators[i].SetBool("isOpened", isOpened);
            animators[i].SetBool("isStand", isStand);
            animators[i].SetBool("isOpening", isOpening);
            animators[i].SetBool("isClosing", isClosing);
            animators[i].SetInteger("Status", animateStatus);
        }
    }
}
