/*
 * Runs a scripted two-sided monster arena: when a player collider enters this object's trigger, it
 * closes walls, deactivates listed objects and stops camera following, then Update steps a state
 * machine held in actionStatus from 0 to 7. States 0, 2, 5, 6 and 7 wait on one shared timer and
 * spawn a single wave, while states 1, 3 and 4 run separate left and right timers that each spawn
 * a set number of times and raise a per-side clear flag. When both flags are up, scene weapon
 * boxes are moved into place and launched, and the next state starts. State 7 waits until no Snail
 * remains, then reopens the way forward and destroys this object.
 */
using UnityEngine;

public class Stage8_WarZone04 : MonoBehaviour {

    /// <summary>
    /// Trigger on this object, read in Start; it is disabled once the arena starts, so the sequence
    /// can begin only once.
    /// </summary>
    BoxCollider2D mybox;
    /// <summary>
    /// Update does nothing until this is true; OnTriggerEnter2D sets it, and nothing here sets it
    /// back to false.
    /// </summary>
    public bool isON;
    /// <summary>
    /// Current wave state, 0 to 7. Any other value leaves every timer and branch in Update idle.
    /// </summary>
    public int actionStatus;

    /// <summary>
    /// Seconds counted only in states 0, 2, 5, 6 and 7, and reset after each wave. It is frozen
    /// during states 1, 3 and 4, so state 2 and state 5 both start counting from the 0 left by the
    /// previous reset.
    /// </summary>
    float countCreatorMonsterDelay;
    /// <summary>
    /// The Inspector value is used only for the first wait in state 0; every later state overwrites
    /// it with 10 or 12.
    /// </summary>
    public float countCreatorMonsterTime;

    /// <summary>
    /// Colliders enabled (with isTrigger set) when the arena starts.
    /// </summary>
    public BoxCollider2D[] wallOn;
    /// <summary>
    /// Indices 0 and 1 are read, so at least two points are needed; the same holds for the demon
    /// and eyes arrays.
    /// </summary>
    public Transform[] createSnailLRPoint;
    public Transform[] createDemonPointL, createDemonPointR;
    public Transform[] createEyesPointL, createEyesPointR;
    /// <summary>
    /// Slime indices 0 to 2 are read on both sides, so each slime array needs at least three
    /// points.
    /// </summary>
    public Transform[] createSlimePointL, createSlimePointR;
    /// <summary>
    /// Indices 0 to 4 are read, so five points are needed.
    /// </summary>
    public Transform[] createWeaponBoxPoint;
    /// <summary>
    /// Existing scene objects that are moved and launched rather than instantiated; indices 0 to 16
    /// are each used once, so seventeen entries are needed.
    /// </summary>
    public GameObject[] weaponBox;
    public GameObject demon, monsterEyesYellow, monsterEyesBlue, slime, snail;


    /// <summary>
    /// Per-side timers, advanced only in states 1, 3 and 4.
    /// </summary>
    float countCreateLDelay, countCreateRDelay;
    /// <summary>
    /// Public, but each side-timed state overwrites both values when it is entered.
    /// </summary>
    public float countCreateLTime, countCreateRTime;

    /// <summary>
    /// Remaining spawns per side. In state 1 each count is decremented before it is used as a slime
    /// point index, so a count of 3 uses points 2, 1 and 0.
    /// </summary>
    int createTimeL, createTimeR;

    /// <summary>
    /// Set once a side has used up its spawns; both must be set to leave a side-timed state, and
    /// both are cleared on leaving.
    /// </summary>
    bool CL_Clear, CR_Clear;

    /// <summary>
    /// Enabled as triggers only when the final state finishes.
    /// </summary>
    public BoxCollider2D[] openNextTrigger;
    /// <summary>
    /// Activated when the arena ends.
    /// </summary>
    public GameObject[] activeList;
    /// <summary>
    /// Deactivated when the arena starts.
    /// </summary>
    public GameObject[] inActiveList;

	// Use this for initialization
	void Start () {

        // Needs a BoxCollider2D on the same object; OnTriggerEnter2D disables it.
        mybox = GetComponent<BoxCollider2D>();

        countCreatorMonsterDelay = 0;
        createTimeL = 0; createTimeR = 0;

        CL_Clear = false; CR_Clear = false;
        countCreateLDelay = 0; countCreateRDelay = 0;

	}
	
	// Update is called once per frame
	void Update () {

        if (isON)
        {
            // Picks which timer runs, so the shared timer and the side timers never advance in the
            // same frame.
            if (actionStatus == 0 || actionStatus == 2 || actionStatus == 5 || actionStatus == 6 || actionStatus == 7)
            {
                countCreatorMonsterDelay += Time.deltaTime;
            }
            else if (actionStatus == 1 || actionStatus == 3 || actionStatus == 4)
            {
                countCreateLDelay += Time.deltaTime;
                countCreateRDelay += Time.deltaTime;
            }
            
            if(actionStatus == 0)
            {

                // This first wait uses the Inspector value of countCreatorMonsterTime.
                if (countCreatorMonsterDelay > countCreatorMonsterTime)
                {
                    countCreatorMonsterDelay = 0;
                    countCreatorMonsterTime = 10;

                    Instantiate(demon, createDemonPointL[0].position, createDemonPointL[0].rotation);
                    Instantiate(demon, createDemonPointR[1].position, createDemonPointR[1].rotation);
                    
                    // Each launch copies a spawn point position, sets startFLY and gives a move
                    // speed of -6.5; the same three steps recur for every box below.
                    weaponBox[0].transform.position = createWeaponBoxPoint[0].transform.position;
                    weaponBox[0].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[0].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;
                    weaponBox[1].transform.position = createWeaponBoxPoint[3].transform.position;
                    weaponBox[1].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[1].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;

                    createTimeL = 3; createTimeR = 3;
                    // Worked timing: both thresholds are 12, but the right timer starts at 6. The
                    // right side therefore fires at about 6, 18 and 30 seconds, and the left side
                    // at about 12, 24 and 36 seconds, so the two sides alternate.
                    countCreateLDelay = 0; countCreateRDelay = 6;
                    countCreateLTime = 12; countCreateRTime = 12;
                    actionStatus = 1;

                }
            }
            else if (actionStatus == 1)
            {
                // Each left spawn pairs a left slime with a demon at right point 1; the right
                // branch below mirrors this.
                if (countCreateLDelay > countCreateLTime && createTimeL > 0)
                {
                    countCreateLDelay = 0;
                    createTimeL--;

                    Instantiate(slime, createSlimePointL[createTimeL].position, createSlimePointL[createTimeL].rotation);
                    Instantiate(demon, createDemonPointR[1].position, createDemonPointR[1].rotation);
                }
                else if(createTimeL <= 0)
                {
                    CL_Clear = true;
                }

                if(countCreateRDelay > countCreateRTime && createTimeR > 0)
                {
                    countCreateRDelay = 0;
                    createTimeR--;
                    Instantiate(slime, createSlimePointR[createTimeR].position, createSlimePointR[createTimeR].rotation);
                    Instantiate(demon, createDemonPointL[1].position, createDemonPointL[1].rotation);
                }
                else if (createTimeR <= 0)
                {
                    CR_Clear = true;
                }

                // Both flags stay set once raised, so the state ends on the frame the slower side
                // finishes.
                if(CL_Clear && CR_Clear)
                {
                    CL_Clear = false; CR_Clear = false;

                    weaponBox[2].transform.position = createWeaponBoxPoint[1].transform.position;
                    weaponBox[2].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[2].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;
                    weaponBox[3].transform.position = createWeaponBoxPoint[4].transform.position;
                    weaponBox[3].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[3].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;

                    countCreatorMonsterTime = 10;
                    actionStatus = 2;
                }
            }
            else if(actionStatus == 2)
            {
                // The shared timer was reset in state 0 and did not run in state 1, so this wave
                // comes 10 seconds after state 2 begins.
                if (countCreatorMonsterDelay > countCreatorMonsterTime)
                {
                    countCreatorMonsterDelay = 0;

                    Instantiate(monsterEyesYellow, createEyesPointL[1].position, createEyesPointL[1].rotation);
                    Instantiate(monsterEyesYellow, createEyesPointR[1].position, createEyesPointR[1].rotation);

                    Instantiate(monsterEyesBlue, createEyesPointL[0].position, createEyesPointL[0].rotation);
                    Instantiate(monsterEyesBlue, createEyesPointR[0].position, createEyesPointR[0].rotation);

                    weaponBox[4].transform.position = createWeaponBoxPoint[2].transform.position;
                    weaponBox[4].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[4].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;
                    weaponBox[5].transform.position = createWeaponBoxPoint[3].transform.position;
                    weaponBox[5].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[5].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;

                    // Worked timing: the left side spawns one snail after 8 seconds, and the right
                    // side spawns three slimes after 20 seconds, each once.
                    createTimeL = 1; createTimeR = 1;
                    countCreateLDelay = 0; countCreateRDelay = 0;
                    countCreateLTime = 8; countCreateRTime = 20;
                    actionStatus = 3;
                }
            }
            else if(actionStatus == 3)
            {
                if (countCreateLDelay > countCreateLTime && createTimeL > 0)
                {
                    Instantiate(snail, createSnailLRPoint[0].position, createSnailLRPoint[0].rotation);
                    countCreateLDelay = 0;
                    createTimeL--;
                }
                else if (createTimeL <= 0)
                {
                    CL_Clear = true;
                }

                if (countCreateRDelay > countCreateRTime && createTimeR > 0)
                {
                    Instantiate(slime, createSlimePointR[0].position, createSlimePointR[0].rotation);
                    Instantiate(slime, createSlimePointR[1].position, createSlimePointR[1].rotation);
                    Instantiate(slime, createSlimePointR[2].position, createSlimePointR[2].rotation);

                    countCreateRDelay = 0;
                    createTimeR--;
                }
                else if (createTimeR <= 0)
                {
                    CR_Clear = true;
                }

                if (CL_Clear && CR_Clear)
                {
                    CL_Clear = false; CR_Clear = false;

                    weaponBox[6].transform.position = createWeaponBoxPoint[1].transform.position;
                    weaponBox[6].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[6].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;
                    weaponBox[7].transform.position = createWeaponBoxPoint[4].transform.position;
                    weaponBox[7].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[7].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;

                    // Mirror of state 3: after 20 seconds three slimes appear on the left, and
                    // after 8 seconds a snail appears on the right.
                    createTimeL = 1; createTimeR = 1;
                    countCreateLDelay = 0; countCreateRDelay = 0;
                    countCreateLTime = 20; countCreateRTime = 8;
                    actionStatus = 4;
                }
            }
            else if(actionStatus == 4)
            {
                if (countCreateLDelay > countCreateLTime && createTimeL > 0)
                {
                    Instantiate(slime, createSlimePointL[0].position, createSlimePointL[0].rotation);
                    Instantiate(slime, createSlimePointL[1].position, createSlimePointL[1].rotation);
                    Instantiate(slime, createSlimePointL[2].position, createSlimePointL[2].rotation);

                    countCreateLDelay = 0;
                    createTimeL--;
                }
                else if (createTimeL <= 0)
                {
                    CL_Clear = true;
                }

                if (countCreateRDelay > countCreateRTime && createTimeR > 0)
                {
                    Instantiate(snail, createSnailLRPoint[1].position, createSnailLRPoint[1].rotation);
                    countCreateRDelay = 0;
                    createTimeR--;
                }
                else if (createTimeR <= 0)
                {
                    CR_Clear = true;
                }

                if (CL_Clear && CR_Clear)
                {
                    CL_Clear = false; CR_Clear = false;

                    weaponBox[8].transform.position = createWeaponBoxPoint[0].transform.position;
                    weaponBox[8].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[8].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;
                    weaponBox[9].transform.position = createWeaponBoxPoint[1].transform.position;
                    weaponBox[9].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[9].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;
                    weaponBox[10].transform.position = createWeaponBoxPoint[3].transform.position;
                    weaponBox[10].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[10].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;
                    weaponBox[11].transform.position = createWeaponBoxPoint[4].transform.position;
                    weaponBox[11].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[11].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;

                    // The shared timer last reset in state 2, so state 5 waits 12 seconds from its
                    // start.
                    countCreatorMonsterTime = 12;
                    actionStatus = 5;
                }
            }
            else if(actionStatus == 5)
            {
                if (countCreatorMonsterDelay > countCreatorMonsterTime)
                {
                    countCreatorMonsterDelay = 0;

                    // Four demons, one at each demon point on both sides, together with four
                    // weapon boxes.
                    Instantiate(demon, createDemonPointL[0].position, createDemonPointL[0].rotation);
                    Instantiate(demon, createDemonPointL[1].position, createDemonPointL[1].rotation);
                    Instantiate(demon, createDemonPointR[0].position, createDemonPointR[0].rotation);
                    Instantiate(demon, createDemonPointR[1].position, createDemonPointR[1].rotation);

                    weaponBox[12].transform.position = createWeaponBoxPoint[0].transform.position;
                    weaponBox[12].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[12].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;
                    weaponBox[13].transform.position = createWeaponBoxPoint[1].transform.position;
                    weaponBox[13].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[13].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;
                    weaponBox[14].transform.position = createWeaponBoxPoint[3].transform.position;
                    weaponBox[14].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[14].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;
                    weaponBox[15].transform.position = createWeaponBoxPoint[4].transform.position;
                    weaponBox[15].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[15].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;

                    countCreatorMonsterTime = 12;
                    actionStatus = 6;
                }
            }
            else if(actionStatus == 6)
            {
                if (countCreatorMonsterDelay > countCreatorMonsterTime)
                {
                    countCreatorMonsterDelay = 0;

                    // A mixed final wave with one weapon box; state 7 then waits at least 10
                    // seconds.
                    Instantiate(demon, createDemonPointL[0].position, createDemonPointL[0].rotation);
                    Instantiate(demon, createDemonPointR[0].position, createDemonPointR[0].rotation);

                    Instantiate(monsterEyesBlue, createEyesPointL[1].position, createEyesPointL[1].rotation);
                    Instantiate(monsterEyesBlue, createEyesPointR[1].position, createEyesPointR[1].rotation);

                    Instantiate(slime, createSlimePointL[2].position, createSlimePointL[2].rotation);

                    Instantiate(snail, createSnailLRPoint[1].position, createSnailLRPoint[1].rotation);

                    weaponBox[16].transform.position = createWeaponBoxPoint[2].transform.position;
                    weaponBox[16].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[16].GetComponent<WeaponBox>().boxMoveSpeed = -6.5f;
                    

                    countCreatorMonsterTime = 10;
                    actionStatus = 7;
                }
            }
            else if(actionStatus == 7)
            {
                // Both conditions must hold. The timer keeps running while snails remain, so once
                // the last Snail object is gone the branch fires in that same frame. The
                // scene-wide Snail search repeats every frame after the 10 seconds pass.
                if (countCreatorMonsterDelay > countCreatorMonsterTime && FindObjectsOfType<Snail>().Length <= 0)
                {
                    countCreatorMonsterDelay = 0;

                    // Reverses the start of the arena: listed objects come back, the next triggers
                    // open and the camera resumes following.
                    for(int i=0; i<activeList.Length; i++)
                    {
                        activeList[i].active = true;
                    }

                    for(int i=0; i<openNextTrigger.Length; i++)
                    {
                        openNextTrigger[i].enabled = true;
                        openNextTrigger[i].isTrigger = true;
                    }

                    FindObjectOfType<CameraControllerState8>().isFollowingL = true;

                    // Removing this object ends Update, so the sequence cannot run again.
                    Destroy(gameObject);
                }
            }
            
        }

	}

    /// <summary>
    /// Starts the arena when a collider whose GameObject is named "Player" or "Player2P" enters.
    /// Names are compared, not types or tags.
    /// </summary>
    void OnTriggerEnter2D(Collider2D ifTouch)
    {

        // Two-player rule: it applies when a Player2P exists and both players have life above 0.
        // Otherwise the final branch starts the arena for either name.
        if ((FindObjectsOfType<Player2P>().Length >= 1) && (FindObjectOfType<Player>().life > 0) && (FindObjectOfType<Player2P>().life > 0))
        {

            if (ifTouch.name == "Player")
            {
                // Only the entering player with the smaller x starts the arena, so the other
                // player is already further right. If the one further right enters first, nothing
                // happens until the other arrives.
                if (FindObjectOfType<Player>().transform.position.x < FindObjectOfType<Player2P>().transform.position.x)
                {
                    isON = true;
                    // Disabling the start trigger stops repeated entries from running this setup
                    // again.
                    mybox.enabled = false;
                    mybox.isTrigger = false;

                    for (int i = 0; i < wallOn.Length; i++)
                    {
                        wallOn[i].enabled = true;
                        wallOn[i].isTrigger = true;
                    }
                    for(int i=0; i<inActiveList.Length; i++)
                    {
                        inActiveList[i].active = false;
                    }
                    // Forces a garbage collection right after the objects are deactivated.
                    System.GC.Collect();
                    // Camera following stays off until state 7 sets it back to true.
                    FindObjectOfType<CameraControllerState8>().isFollowingL = false;
                }
            }
            else if (ifTouch.name == "Player2P")
            {
                if (FindObjectOfType<Player2P>().transform.position.x < FindObjectOfType<Player>().transform.position.x)
                {
                    isON = true;
                    mybox.enabled = false;
                    mybox.isTrigger = false;

                    for (int i = 0; i < wallOn.Length; i++)
                    {
                        wallOn[i].enabled = true;
                        wallOn[i].isTrigger = true;
                    }
                    for (int i = 0; i < inActiveList.Length; i++)
                    {
                        inActiveList[i].active = false;
                    }
                    System.GC.Collect();
                    FindObjectOfType<CameraControllerState8>().isFollowingL = false;
                }
            }

        }
        else if(ifTouch.name == "Player" || ifTouch.name == "Player2P")
        {
            // Same setup as above, with no position check, used for a single player or when either
            // player's life is not above 0.
            isON = true;
            mybox.enabled = false;
            mybox.isTrigger = false;

            for (int i = 0; i < wallOn.Length; i++)
            {
                wallOn[i].enabled = true;
                wallOn[i].isTrigger = true;
            }
            for (int i = 0; i < inActiveList.Length; i++)
            {
                inActiveList[i].active = false;
            }
            System.GC.Collect();
            FindObjectOfType<CameraControllerState8>().isFollowingL = false;
        }
        
        
    }

}
