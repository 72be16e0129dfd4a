/*
 * Fires a timed burn when the player stands inside a sensor box. Update adds frame time to a delay
 * counter, and once the counter passes BurnTime while the player's position lies in playerSensor,
 * it spawns the fire sound, sets isBurn for 0.85 seconds and restarts the count. Animate copies
 * isBurn to every child Animator each frame, and contact with an EnemiesKiller trigger destroys
 * FireGroupDeath.
 */
using UnityEngine;
using XInputDotNetPure;
public class FireTU : MonoBehaviour
{
    public GameObject FireGroupDeath;
    public Transform groupFilp;
    public GameObject fireSound;
    Animator[] animators;
    bool scanDone;
    public bool isBurn;
    float countBurnDelay;
    public float BurnTime;

    // Start is called before the first frame update
    void Start()
    {
        animators = GetComponentsInChildren<Animator>();
        if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            BurnTime = BurnTime + 0f;
        }
        else  if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            BurnTime = BurnTime + 1f;
        }
        else if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            BurnTime = BurnTime + 2f;
        }


        // Starting the counter at BurnTime lets the first burn happen on the first frame the
        // player is sensed, instead of after a full wait.
        countBurnDelay = BurnTime;
        
    }

    // Update is called once per frame
    void Update()
    {
        countBurnDelay = countBurnDelay + Time.deltaTime;
        scanDone = playerSensor.OverlapPoint(FindObjectOfType<Player>().transform.position);

        if (countBurnDelay > BurnTime && scanDone)
        {
            Instantiate(fireSound);
            isBurn = true;
            countBurnDelay = 0;
            Invoke("FireOFF", 0.85f);
        }
        Animate();
    }
    public BoxCollider2D playerSensor;
    void FireOFF() 
    {
        isBurn = false;
    }

    #region Animation
    void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetBool("isBurn", isBurn);
        }
    }
 
    #endregion

    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if(ifTouch.tag == "EnemiesKiller")
        {   
            Destroy(FireGroupDeath.gameObject);
        }

        
    }

    
}
