/*
 * Runs a scripted arena encounter: once a player enters this object's trigger, it spawns a fixed
 * series of monster waves and flying weapon boxes, then opens the way forward and removes itself.
 * OnTriggerEnter2D sets isON and disables this object's own collider, and Update then steps
 * actionStatus through states 0 to 7. States 0, 2, 5 and 7 wait on one shared timer and act once.
 * States 1, 3, 4 and 6 run separate left and right timers, each spawning a set count, and advance
 * only when both sides have raised their clear flag. Each advance launches weaponBox[actionStatus]
 * toward a createWeaponBoxPoint, and the last state enables every openNextTrigger collider before
 * destroying this GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using XInputDotNetPure;

public class Stage8_WarZone02 : MonoBehaviour
{
    /// <summary>
    /// Own trigger collider, cached in Start; it is disabled on activation so the encounter cannot
    /// be started a second time.
    /// </summary>
    private BoxCollider2D mybox;
    /// <summary>
    /// Set by OnTriggerEnter2D; Update does nothing until it is true.
    /// </summary>
    public bool isON;
    /// <summary>
    /// Current step of the encounter, 0 to 7. It also indexes weaponBox, which is used at indices 0
    /// to 6, so weaponBox needs at least seven entries.
    /// </summary>
    public int actionStatus;
    /// <summary>
    /// Shared timer; it advances only in states 0, 2, 5 and 7 and is compared with
    /// countCreatorMonsterTime.
    /// </summary>
    private float countCreatorMonsterDelay;
    public float countCreatorMonsterTime;
    /// <summary>
    /// Spawn points by side; the highest indices used are 3 for L and R and 4 for T, so these
    /// arrays need at least 4, 4 and 5 entries.
    /// </summary>
    public Transform[] createPointL;
    public Transform[] createPointR;
    public Transform[] createPointT;
    /// <summary>
    /// Targets the weapon boxes are moved to; indices 0 to 4 are used.
    /// </summary>
    public Transform[] createWeaponBoxPoint;
    public GameObject[] weaponBox;
    public GameObject demon;
    public GameObject monsterEyesYellow;
    public GameObject monsterEyesBlue;
    public GameObject slime;
    /// <summary>
    /// Left and right timers; they advance only in states 1, 3, 4 and 6. They are not reset on
    /// entering states 3 or 4, so time left over from the previous wave counts toward that wave's
    /// first spawn.
    /// </summary>
    private float countCreateLDelay;
    public float countCreateLTime;
    private float countCreateRDelay;
    public float countCreateRTime;
    /// <summary>
    /// Spawns left per side; they count down to 0, except that in state 6 createTimeR counts up
    /// from 0 to 3.
    /// </summary>
    private int createTimeL;
    private int createTimeR;
    /// <summary>
    /// Raised when a side has used up its spawns; a wave ends only when both are raised, and both
    /// are lowered before the next wave.
    /// </summary>
    private bool CL_Clear, CR_Clear;
    /// <summary>
    /// Colliders switched on as triggers when the encounter ends.
    /// </summary>
    public BoxCollider2D[] openNextTrigger;

    // Use this for initialization
    void Start()
    {
        mybox = GetComponent<BoxCollider2D>();
        countCreatorMonsterDelay = 0;
        createTimeL = 0;
        createTimeR = 0;
        CL_Clear = false;
        CR_Clear = false;
        countCreateLDelay = 0;
        countCreateRDelay = 0;
    }


    // Update is called once per frame
    void Update()
    {
        if (isON)
        {
            // Timers advance before the state dispatch below, so a state just entered first
            // compares its timer on the next frame.
            if (actionStatus == 0 || actionStatus == 2 || actionStatus == 5 || actionStatus == 7)
            {
                countCreatorMonsterDelay += Time.deltaTime;
            }
            else if (actionStatus == 1 || actionStatus == 3 || actionStatus == 4 || actionStatus == 6)
            {
                countCreateLDelay += Time.deltaTime;
                countCreateRDelay += Time.deltaTime;
            }

            ///////////////////////////////////////////////////////////////////////////////////1
            if (actionStatus == 0)
            {
                // countCreatorMonsterTime is not set in this script for state 0, so the first wait
                // uses the value set on the component.
                if (countCreatorMonsterDelay > countCreatorMonsterTime)
                {
                    Instantiate(slime, createPointT[0].position, createPointT[0].rotation);
                    weaponBox[actionStatus].transform.position = createWeaponBoxPoint[2].transform.position;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().boxMoveSpeed = 6.5f;

                    // State 1 setup: the left side spawns once after more than 6 s, and the right
                    // side twice, more than 4 s apart.
                    createTimeL = 1;
                    createTimeR = 2;
                    countCreateLTime = 6;
                    countCreateRTime = 4;
                    countCreatorMonsterDelay = 0;
                    actionStatus = 1;
                }
            }
            else if (actionStatus == 1)
            {
                // A side spawns only when its timer has passed and spawns remain. The else branch
                // raises the flag only on a frame when no spawn happens and the count is already
                // 0, so it comes at least one frame after the last spawn.
                if (countCreateLDelay > countCreateLTime && createTimeL > 0)
                {
                    Instantiate(demon, createPointL[3].position, createPointL[3].rotation);
                    countCreateLDelay = 0;
                    createTimeL -= 1;
                }
                else if(createTimeL <= 0 && CL_Clear == false)
                {
                    CL_Clear = true;
                }

                if (countCreateRDelay > countCreateRTime && createTimeR > 0)
                {
                    // The count drops before the spawn, so createTimeR = 2 spawns at
                    // createPointR[1] and then at createPointR[0].
                    countCreateRDelay = 0;
                    createTimeR -= 1;
                    Instantiate(monsterEyesYellow, createPointR[createTimeR].position, createPointR[createTimeR].rotation);
                }
                else if (createTimeR <= 0 && CR_Clear == false)
                {
                    CR_Clear = true;
                }

                // Both sides are done: lower the flags for the next wave and launch weaponBox[1].
                if (CL_Clear == true && CR_Clear == true)
                {
                     CL_Clear = false;
                     CR_Clear = false;
                     weaponBox[actionStatus].transform.position = createWeaponBoxPoint[1].transform.position;
                     weaponBox[actionStatus].GetComponent<WeaponBox>().startFLY = true;
                     weaponBox[actionStatus].GetComponent<WeaponBox>().boxMoveSpeed = 6.5f;

                    // The shared timer was zeroed on leaving state 0 and did not advance in state
                    // 1, so state 2 waits the full 5 s.
                    countCreatorMonsterTime = 5;
                    actionStatus = 2;
                }
            }
            ///////////////////////////////////////////////////////////////////////////////////2
            else if (actionStatus == 2)
            {
                // Spawns a slime and a blue eye at the same moment, launches weaponBox[2], and
                // sets up state 3.
                if (countCreatorMonsterDelay > countCreatorMonsterTime)
                {
                    Instantiate(slime, createPointT[4].position, createPointT[4].rotation);
                    Instantiate(monsterEyesBlue, createPointL[0].position, createPointL[0].rotation);

                     weaponBox[actionStatus].transform.position = createWeaponBoxPoint[0].transform.position;
                     weaponBox[actionStatus].GetComponent<WeaponBox>().startFLY = true;
                     weaponBox[actionStatus].GetComponent<WeaponBox>().boxMoveSpeed = 6.5f;

                    // State 3 setup: two left spawns more than 4 s apart, and one right spawn
                    // after more than 6 s.
                    countCreateLTime = 4;
                    countCreateRTime = 6;
                    createTimeL = 2;
                    createTimeR = 1;
                    countCreatorMonsterDelay = 0;
                    actionStatus = 3;
                }
            }
            else if (actionStatus == 3)
            {
                if (countCreateLDelay > countCreateLTime && createTimeL > 0)
                {
                    countCreateLDelay = 0;
                    createTimeL -= 1;
                    // Same decrement-first order: createTimeL = 2 uses createPointL[1] and then
                    // createPointL[0].
                    Instantiate(monsterEyesBlue, createPointL[createTimeL].position, createPointL[createTimeL].rotation);
                }
                else if (createTimeL <= 0 && CL_Clear == false)
                {
                    CL_Clear = true;
                }

                if (countCreateRDelay > countCreateRTime && createTimeR > 0)
                {
                    Instantiate(demon, createPointR[2].position, createPointR[2].rotation);
                    countCreateRDelay = 0;
                    createTimeR -= 1;
                }
                else if (createTimeR <= 0 && CR_Clear == false)
                {
                    CR_Clear = true;
                }

                if (CL_Clear == true && CR_Clear == true)
                {
                     CL_Clear = false;
                     CR_Clear = false;
                    weaponBox[actionStatus].transform.position = createWeaponBoxPoint[3].transform.position;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().boxMoveSpeed = 6.5f;

                    // State 4: each side fires once, with a pair of slimes after 8 s on the left
                    // and another pair after 16 s on the right.
                    countCreateLTime = 8;
                    countCreateRTime = 16;
                    createTimeL = 1;
                    createTimeR = 1;
                    actionStatus = 4;
                }
            }
            ///////////////////////////////////////////////////////////////////////////////////3
            else if (actionStatus == 4)
            {
                if (countCreateLDelay > countCreateLTime && createTimeL > 0)
                {
                    Instantiate(slime, createPointT[1].position, createPointT[1].rotation);
                    Instantiate(slime, createPointT[3].position, createPointT[3].rotation);
                    countCreateLDelay = 0;
                    createTimeL -= 1;
                }
                else if (createTimeL <= 0 && CL_Clear == false)
                {
                    CL_Clear = true;
                }

                if (countCreateRDelay > countCreateRTime && createTimeR > 0)
                {
                    Instantiate(slime, createPointT[0].position, createPointT[0].rotation);
                    Instantiate(slime, createPointT[4].position, createPointT[4].rotation);
                    countCreateRDelay = 0;
                    createTimeR -= 1;
                }
                else if (createTimeR <= 0 && CR_Clear == false)
                {
                    CR_Clear = true;
                }

                if (CL_Clear == true && CR_Clear == true)
                {
                    CL_Clear = false;
                    CR_Clear = false;
                    weaponBox[actionStatus].transform.position = createWeaponBoxPoint[1].transform.position;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().boxMoveSpeed = 6.5f;

                    // The shared timer has stayed at 0 since it was zeroed on leaving state 2, so
                    // state 5 waits the full 10 s.
                    countCreatorMonsterTime = 10;
                    actionStatus = 5;
                }
            }
            ///////////////////////////////////////////////////////////////////////////////////4
            else if (actionStatus == 5)
            {
                // Spawns four monsters at once and launches weaponBox[5].
                if (countCreatorMonsterDelay > countCreatorMonsterTime)
                {
                    countCreatorMonsterDelay = 0;
                    Instantiate(monsterEyesBlue, createPointT[1].position, createPointT[1].rotation);
                    Instantiate(monsterEyesBlue, createPointT[3].position, createPointT[3].rotation);
                    Instantiate(monsterEyesYellow, createPointL[0].position, createPointL[0].rotation);
                    Instantiate(monsterEyesBlue, createPointR[0].position, createPointR[0].rotation);
                    weaponBox[actionStatus].transform.position = createWeaponBoxPoint[4].transform.position;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().boxMoveSpeed = 6.5f;
                    countCreateLDelay = 0;
                    // Starting the right timer at 5.5 with both periods at 11 staggers the sides.
                    // The right first fires after about 5.5 s and the left after 11 s, then each
                    // every 11 s, so the two sides alternate about 5.5 s apart.
                    countCreateRDelay = 5.5f;
                    countCreateLTime = 11;
                    countCreateRTime = 11;
                    // In state 6 the left count runs down from 3 and the right count runs up from
                    // 0 to 3, so each side spawns three times.
                    createTimeL = 3;
                    createTimeR = 0;
                    actionStatus = 6;
                }

            }
            ///////////////////////////////////////////////////////////////////////////////////5
            else if (actionStatus == 6)
            {
                if (countCreateLDelay > countCreateLTime && createTimeL > 0)
                {
                    Instantiate(demon, createPointL[2].position, createPointT[2].rotation);
                    // The index is read before the decrement: createTimeL = 3, 2, 1 uses
                    // createPointR[3], [2] and [1].
                    Instantiate(monsterEyesYellow, createPointR[createTimeL].position, createPointR[createTimeL].rotation);
                    countCreateLDelay = 0;
                    createTimeL -= 1;
                }
                else if (createTimeL <= 0 && CL_Clear == false)
                {
                    CL_Clear = true;
                }

                if (countCreateRDelay > countCreateRTime && createTimeR < 3)
                {
                    Instantiate(demon, createPointR[2].position, createPointT[2].rotation);
                    // The index is read before the increment: createTimeR = 0, 1, 2 uses
                    // createPointL[0], [1] and [2]. The side is finished at 3.
                    Instantiate(monsterEyesYellow, createPointL[createTimeR].position, createPointL[createTimeR].rotation);
                    countCreateRDelay = 0;
                    createTimeR += 1;
                }
                else if (createTimeR >= 3 && CR_Clear == false)
                {
                    CR_Clear = true;
                }

                if (CL_Clear == true && CR_Clear == true)
                {
                    CL_Clear = false;
                    CR_Clear = false;
                    // Zeroes both counts; state 6 leaves createTimeR at 3.
                    createTimeL = 0;
                    createTimeR = 0;
                    weaponBox[actionStatus].transform.position = createWeaponBoxPoint[1].transform.position;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().startFLY = true;
                    weaponBox[actionStatus].GetComponent<WeaponBox>().boxMoveSpeed = 6.5f;

                    countCreatorMonsterTime = 5;
                    actionStatus = 7;
                }
            }
            else if (actionStatus == 7)
            {
                // Final state: after 5 s, spawns one last slime and opens the way forward.
                if (countCreatorMonsterDelay > countCreatorMonsterTime)
                {
                    countCreatorMonsterDelay = 0;
                    Instantiate(slime, createPointT[0].position, createPointT[0].rotation);
                    for (int a = 0; a < openNextTrigger.Length; a++)
                    {
                        openNextTrigger[a].enabled = true;
                        openNextTrigger[a].isTrigger = true;
                    }
                    // Destroying the GameObject stops Update, so no further states run.
                    Destroy(gameObject);
                }
            }
        }
        
    }
    
    /// <summary>
    /// Starts the encounter on contact with a collider named exactly "Player" or "Player2P".
    /// </summary>
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // When a Player2P exists and both players are alive, only the player further right
        // (strictly larger x) can start the encounter. If both have the same x, this contact
        // starts nothing.
        if(FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player>().life > 0 && FindObjectOfType<Player2P>().life > 0)
        {
            if (ifTouch.name == "Player")
            {
                if(FindObjectOfType<Player>().transform.position.x > FindObjectOfType<Player2P>().transform.position.x)
                {
                    isON = true;
                    // Disabling the collider stops later contacts from running this again, and the
                    // camera stops following to the right.
                    mybox.enabled = false;
                    mybox.isTrigger = false;
                    FindObjectOfType<CameraControllerState8>().isFollowingR = false;
                }
            }
            if(ifTouch.name == "Player2P")
            {
                if (FindObjectOfType<Player2P>().transform.position.x > FindObjectOfType<Player>().transform.position.x)
                {
                    isON = true;
                    mybox.enabled = false;
                    mybox.isTrigger = false;
                    FindObjectOfType<CameraControllerState8>().isFollowingR = false;
                }
            }
            
        }
        else if (ifTouch.name == "Player" || ifTouch.name == "Player2P")
        {
            
            // With one player, or with either player at 0 life, contact from either name starts
            // the encounter.
            isON = true;
            mybox.enabled = false;
            mybox.isTrigger = false;
            FindObjectOfType<CameraControllerState8>().isFollowingR = false;
        }
    }
}
