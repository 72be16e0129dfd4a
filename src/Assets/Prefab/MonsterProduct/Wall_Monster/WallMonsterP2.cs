/*
 * Runs a wall-mounted mine that waits for the main camera to activate it, then checks each frame
 * whether either player's position lies inside its sensor circle. On the first frame a player is
 * inside, it spawns the optional death effect and a burst of eight bullets. One bullet goes
 * straight ahead and seven go at the offsets cached in Start, and then the mine destroys itself.
 */
using UnityEngine;

public class WallMonsterP2 : MonoBehaviour
{
    public GameObject monsterDeath;
    public GameObject monsterBullet;
    public bool isON;
    /// <summary>
    /// Z-rotation offsets in degrees. Start reads indices 0 through 6, so seven entries are needed.
    /// </summary>
    public float[] angles;
    /// <summary>
    /// Used only as a detection area through OverlapPoint, tested against each player's transform
    /// position.
    /// </summary>
    public CircleCollider2D playerSensor;
    /// <summary>
    /// Holds the latest sensor result for each player. A flag is updated only while that player
    /// type exists in the scene.
    /// </summary>
    private bool scanDone;
    private bool scanDone2P;

    private Quaternion rotChange0, rotChange1, rotChange2,rotChange3,rotChange4,rotChange5,rotChange6;
    // Start is called before the first frame update
    void Start()
    {
        // Offsets are added to the rotation the mine has at Start, so the burst pattern follows
        // how the prefab was placed.
        rotChange0 = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + angles[0]);
        rotChange1 = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + angles[1]);
        rotChange2 = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + angles[2]);
        rotChange3 = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + angles[3]);
        rotChange4 = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + angles[4]);
        rotChange5 = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + angles[5]);
        rotChange6 = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + angles[6]);
    }

    // Update is called once per frame
    void Update()
    {
        if(isON == true)
        {
            if(FindObjectsOfType<Player>().Length >= 1)
            {
                scanDone = playerSensor.OverlapPoint(FindObjectOfType<Player>().transform.position);
            }
            if(FindObjectsOfType<Player2P>().Length >= 1)
            {
                scanDone2P = playerSensor.OverlapPoint(FindObjectOfType<Player2P>().transform.position);      
            }
            
            // Either player being inside the circle is enough to set off the burst.
            if(scanDone || scanDone2P)
            {
                if(monsterDeath != null)
                {
                    Instantiate(monsterDeath, transform.position, transform.rotation);
                }
                Instantiate(monsterBullet, transform.position, transform.rotation);
                Instantiate(monsterBullet, transform.position, rotChange0);
                Instantiate(monsterBullet, transform.position, rotChange1);
                Instantiate(monsterBullet, transform.position, rotChange2);
                Instantiate(monsterBullet, transform.position, rotChange3);
                Instantiate(monsterBullet, transform.position, rotChange4);
                Instantiate(monsterBullet, transform.position, rotChange5);
                Instantiate(monsterBullet, transform.position, rotChange6);        
                Destroy(this.gameObject);
            }
            
        }
    }
    /// <summary>
    /// Only the main camera's trigger is handled here, and no projectile tag changes this mine's
    /// state.
    /// </summary>
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if(ifTouch.tag == "MainCamera")
        {
            isON = true;
        }
    }
}
