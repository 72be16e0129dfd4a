/*
 * Runs a scripted series of enemy waves once a player enters this object's trigger.
 * OnTriggerEnter2D sets isON, disables the collider and stops the camera's left-following, and
 * Update then advances actionStatus from 0 to 6. Each step spawns the worm, snail or monsterEyes
 * prefabs at the left and right spawn points on separate timers and launches one weapon box, and a
 * step ends only when both sides have used up their spawn counts. The last step enables the
 * openNextTrigger colliders, restores camera following and destroys this object. weaponBox is
 * indexed by actionStatus from 0 to 5, and step 4 uses createPointL and createPointR indices 0 to
 * 4, so those arrays need at least six and five entries.
 */
using UnityEngine;

public class Stage8_WarZone01 : MonoBehaviour {

    private BoxCollider2D mybox;

    public bool isON;
    /// <summary>
    /// Current step: 0 places the boss and the first weapon box, 1 waits, 2 to 5 run spawn waves,
    /// and 6 opens the way on and removes this object.
    /// </summary>
    public int actionStatus;
    /// <summary>
    /// Timer for step 1 and for the closing wait of step 5, compared with countCreatorMonsterTime.
    /// </summary>
    private float countCreatorMonsterDelay;
    public float countCreatorMonsterTime;

    public Transform[] createPointL;
    public Transform[] createPointR;
    public Transform createPointCenter;

    public GameObject[] weaponBox;
    public GameObject boss8_InStage01;
    public GameObject monsterEyesYellow;
    public GameObject monsterEyesBlue;
    public GameObject snail;
    public GameObject worm;

    /// <summary>
    /// Left and right spawn timers. A side spawns when its delay exceeds its time and then resets
    /// to 0, so a starting value above 0 shortens the first wait.
    /// </summary>
    private float countCreateLDelay;
    public float countCreateLTime;
    private float countCreateRDelay;
    public float countCreateRTime;
    /// <summary>
    /// Spawns still owed on each side. These count down to 0, except the right side in step 4,
    /// which counts up to 5.
    /// </summary>
    private int createTimeL;
    private int createTimeR;

    /// <summary>
    /// Set once a side has no spawns left in the current step. Both must be set before the step
    /// ends, and both are cleared as it ends.
    /// </summary>
    private bool CL_Clear;
    private bool CR_Clear;

    public BoxCollider2D[] openNextTrigger;

    void Start () {
        mybox = GetComponent<BoxCollider2D>();

        countCreatorMonsterDelay = 0;

        createTimeL = 0;
        createTimeR = 0;

        CL_Clear = false;
        CR_Clear = false;

        // The left timer starts at 3 and is not advanced in step 1, so the first left spawn of
        // step 2 needs only countCreateLTime minus 3 seconds.
        countCreateLDelay = 3;
        countCreateRDelay = 0;
    }

    void Update () {
	    if(isON == true)
        {
            if(actionStatus == 1)
            {
                countCreatorMonsterDelay += Time.deltaTime;
            }
            else if(actionStatus == 2 || actionStatus == 3 || actionStatus == 4)
            {
                countCreateLDelay += Time.deltaTime;
                countCreateRDelay += Time.deltaTime;
            }
            else if(actionStatus == 5)
            {
                countCreatorMonsterDelay += Time.deltaTime;
                countCreateLDelay += Time.deltaTime;
                countCreateRDelay += Time.deltaTime;
            }

            // Step 0 runs on the first frame after activation and moves straight on to step 1.
            if (actionStatus == 0)
            {
                boss8_InStage01.transform.position = createPointR[2].transform.position;
                boss8_InStage01.GetComponent<Boss8_InStage01>().isON = true;
                weaponBox[actionStatus].transform.position = createPointL[1].transform.position;
                weaponBox[actionStatus].GetComponent<WeaponBox>().startFLY = true;
                actionStatus = 1;
            }
            else if (actionStatus == 1)
            {
                if(countCreatorMonsterDelay > countCreatorMonsterTime)
                {
                    countCreatorMonsterDelay = 0;
                    weaponBox[actionStatus].transform.position = createPointL[2].transform.position;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().startFLY = true;
                    // Plan for step 2: three worms on the left and one snail on the right.
                    createTimeL = 3;
                    createTimeR = 1;
                    actionStatus = 2;
                }
            }
            else if (actionStatus == 2)
            {
                if(countCreateLDelay > countCreateLTime && createTimeL > 0)
                {
                    countCreateLDelay = 0;
                    Instantiate(worm, createPointL[0].position, createPointL[0].rotation);
                    createTimeL--;
                }
                else if(createTimeL <= 0 && CL_Clear == false)
                {
                    CL_Clear = true;
                }

                if(countCreateRDelay > countCreateRTime && createTimeR > 0)
                {
                    countCreateRDelay = 0;
                    Instantiate(snail, createPointR[1].position, createPointR[1].rotation);
                    createTimeR--;
                }
                else if (createTimeR <= 0 && CR_Clear == false)
                {
                    CR_Clear = true;
                }

                // With both sides clear, step 3 is armed: one left snail after 17 seconds, and
                // three right worms 8 seconds apart, the first after 5 seconds because the right
                // timer starts at 3.
                if(CL_Clear && CR_Clear)
                {
                    CL_Clear = false;
                    CR_Clear = false;
                    weaponBox[actionStatus].transform.position = createPointL[1].transform.position;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().startFLY = true;
                    createTimeL = 1;
                    createTimeR = 3;
                    countCreateLDelay = 0;
                    countCreateRDelay = 3;
                    countCreateLTime = 17;
                    countCreateRTime = 8;
                    actionStatus = 3;
                }
            }
            else if (actionStatus == 3)
            {
                if (countCreateLDelay > countCreateLTime && createTimeL > 0)
                {
                    countCreateLDelay = 0;
                    Instantiate(snail, createPointL[1].position, createPointL[1].rotation);
                    createTimeL--;
                }
                else if (createTimeL <= 0 && CL_Clear == false)
                {
                    CL_Clear = true;
                }

                if (countCreateRDelay > countCreateRTime && createTimeR > 0)
                {
                    countCreateRDelay = 0;
                    Instantiate(worm, createPointR[0].position, createPointR[0].rotation);
                    createTimeR--;
                }
                else if (createTimeR <= 0 && CR_Clear == false)
                {
                    CR_Clear = true;
                }

                // Plan for step 4: five left spawns counting down and five right spawns counting
                // up, both 9 seconds apart. The left timer starts at 4.5, so the first left spawn
                // comes at about 4.5 seconds and the first right one at 9.
                if (CL_Clear && CR_Clear)
                {
                    CL_Clear = false;
                    CR_Clear = false;
                    weaponBox[actionStatus].transform.position = createPointL[2].transform.position;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().startFLY = true;
                    createTimeL = 5;
                    createTimeR = 0;
                    countCreateLDelay = 4.5f;
                    countCreateRDelay = 0;
                    countCreateLTime = 9;
                    countCreateRTime = 9;
                    actionStatus = 4;
                }
            }
            else if (actionStatus == 4)
            {
                if (countCreateLDelay > countCreateLTime && createTimeL > 0)
                {
                    countCreateLDelay = 0;
                    // The index is createTimeL minus 1. As createTimeL goes 5, 4, 3, 2, 1, spawns
                    // land at createPointL 4, 3, 2, 1, 0: blue for the first three and yellow for
                    // the last two.
                    if(createTimeL < 3)
                    {
                        Instantiate(monsterEyesYellow, createPointL[createTimeL - 1].position, createPointL[createTimeL - 1].rotation);
                    }
                    else
                    {
                        Instantiate(monsterEyesBlue, createPointL[createTimeL - 1].position, createPointL[createTimeL - 1].rotation);
                    }
                    createTimeL--;
                }
                else if (createTimeL <= 0 && CL_Clear == false)
                {
                    CL_Clear = true;
                }

                // The right side counts createTimeR up from 0. It spawns yellow at createPointR 0
                // to 3 and blue at createPointR 4, and counts as clear once createTimeR reaches 5.
                if (countCreateRDelay > countCreateRTime && createTimeR < 5)
                {
                    countCreateRDelay = 0;
                    if(createTimeR > 3)
                    {
                        Instantiate(monsterEyesBlue, createPointR[createTimeR].position, createPointR[createTimeR].rotation);
                    }
                    else
                    {
                        Instantiate(monsterEyesYellow, createPointR[createTimeR].position, createPointR[createTimeR].rotation);
                    }
                    createTimeR++;
                }
                else if (createTimeR >= 5 && CR_Clear == false)
                {
                    CR_Clear = true;
                }

                // Plan for step 5: one snail on each side after 3 seconds, then a 13-second wait.
                if (CL_Clear && CR_Clear)
                {
                    CL_Clear = false;
                    CR_Clear = false;
                    weaponBox[actionStatus].transform.position = createPointL[1].transform.position;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().startFLY = true;
                    createTimeL = 1;
                    createTimeR = 1;
                    countCreateLDelay = 0;
                    countCreateRDelay = 0;
                    countCreateLTime = 3;
                    countCreateRTime = 3;
                    countCreatorMonsterDelay = 0;
                    countCreatorMonsterTime = 13;
                    actionStatus = 5;
                }
            }
            else if (actionStatus == 5)
            {
                if (countCreateLDelay > countCreateLTime && createTimeL > 0)
                {
                    countCreateLDelay = 0;
                    Instantiate(snail, createPointL[1].position, createPointL[1].rotation);
                    createTimeL--;
                }
                else if (createTimeL <= 0 && CL_Clear == false)
                {
                    // Resetting the timer here makes the 13-second wait count from when the left
                    // side clears, not from the start of step 5.
                    CL_Clear = true;
                    countCreatorMonsterDelay = 0;
                }

                if (countCreateRDelay > countCreateRTime && createTimeR > 0)
                {
                    countCreateRDelay = 0;
                    Instantiate(snail, createPointR[1].position, createPointR[1].rotation);
                    createTimeR--;
                }
                else if (createTimeR <= 0 && CR_Clear == false)
                {
                    // The last weapon box, weaponBox[5], is launched when the right side clears
                    // rather than when the step ends.
                    CR_Clear = true;
                    weaponBox[actionStatus].transform.position = createPointL[2].transform.position;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().startFLY = true;
                }

                // The blue eye monster at the center spawns once, as step 5 ends.
                if (CL_Clear && CR_Clear && countCreatorMonsterDelay > countCreatorMonsterTime)
                {
                    CL_Clear = false;
                    CR_Clear = false;
                    Instantiate(monsterEyesBlue, createPointCenter.position, createPointCenter.rotation);
                    actionStatus = 6;
                }
            }
            else if (actionStatus == 6)
            {
                // Each openNextTrigger collider is enabled as a trigger so that the next area can
                // be entered.
                for(int i = 0; i < openNextTrigger.Length; i++)
                {
                    openNextTrigger[i].GetComponent<BoxCollider2D>().enabled = true;
                    openNextTrigger[i].GetComponent<BoxCollider2D>().isTrigger = true;
                }
                // Destroy takes effect at the end of the frame, so the camera line below still
                // runs.
                Destroy(gameObject);
                FindObjectOfType<CameraControllerState8>().isFollowingL = true;
            }
        }
	}

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // With a second player present and both players alive, only the player further left
        // (smaller x) can start the sequence; otherwise either player's touch starts it.
        if (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0)
        {
            if (ifTouch.name == "Player")
            {
                if (FindObjectOfType<Player>().transform.position.x < FindObjectOfType<Player2P>().transform.position.x)
                {
                    isON = true;
                    // Disabling the collider keeps the sequence from being started a second time.
                    mybox.enabled = false;
                    mybox.isTrigger = false;
                    FindObjectOfType<CameraControllerState8>().isFollowingL = false;
                }
            }
            if (ifTouch.name == "Player2P")
            {
                if (FindObjectOfType<Player2P>().transform.position.x < FindObjectOfType<Player>().transform.position.x)
                {
                    isON = true;
                    mybox.enabled = false;
                    mybox.isTrigger = false;
                    FindObjectOfType<CameraControllerState8>().isFollowingL = false;
                }
            }
        }
        else if (ifTouch.name == "Player" || ifTouch.name == "Player2P")
        {
            isON = true;
            mybox.enabled = false;
            mybox.isTrigger = false;
            FindObjectOfType<CameraControllerState8>().isFollowingL = false;
        }
    }
}
