/*
 * Fires a one-time burst of randomly chosen stone pieces from this object's position, each with
 * one of several preset rotations, then destroys the emitter after effectDeathTime. Start picks
 * the burst size from the object's name, builds the candidate rotations from shootAngles and then
 * loops. On each pass, RandomAngles writes finalRotChange and RandomEffect reads it to spawn one
 * piece, so the two calls must stay in that order. Update does nothing; all the work happens in
 * Start and in the delayed EffectDeath call.
 */
using UnityEngine;

public class StoneDownEffectMain : MonoBehaviour {
    /// <summary>
    /// Seconds after Start before EffectDeath runs. The spawned pieces are given no parent, so they
    /// are not removed along with this object.
    /// </summary>
    public float effectDeathTime;

    /// <summary>
    /// Piece prefabs. RandomEffect receives 0 to 7, so at least eight entries must be assigned.
    /// </summary>
    public GameObject[] stoneEffect;
    /// <summary>
    /// Z offsets for the candidate rotations. Start reads twelve entries, so a shorter array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public float[] shootAngles;

    /// <summary>
    /// Shared between RandomAngles, which writes it, and RandomEffect, which reads it, within one
    /// loop pass.
    /// </summary>
    private Quaternion finalRotChange;

    private Quaternion rotChange0;
    private Quaternion rotChange1;
    private Quaternion rotChange2;
    private Quaternion rotChange3;
    private Quaternion rotChange4;
    private Quaternion rotChange5;
    private Quaternion rotChange6;
    private Quaternion rotChange7;
    private Quaternion rotChange8;
    private Quaternion rotChange9;
    private Quaternion rotChange10;
    private Quaternion rotChange11;

    private int countEffectTime;

    // Use this for initialization
    void Start () {
        // Compares the exact object name: an object named StoneDownB fires 8 pieces, and any other
        // name fires 5.
        if (this.name == "StoneDownB")
        {
            countEffectTime = 8;
        }
        else
        {
            countEffectTime = 5;
        }

        // Each candidate takes the matching shootAngles entry as its z offset. They are built
        // once, so every piece in the burst picks from the same set.
        rotChange0 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + shootAngles[0]);
        rotChange1 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + shootAngles[1]);
        rotChange2 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + shootAngles[2]);
        rotChange3 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + shootAngles[3]);
        rotChange4 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + shootAngles[4]);
        rotChange5 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + shootAngles[5]);
        rotChange6 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + shootAngles[6]);
        rotChange7 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + shootAngles[7]);
        rotChange8 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + shootAngles[8]);
        rotChange9 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + shootAngles[9]);
        rotChange10 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + shootAngles[10]);
        rotChange11 = Quaternion.Euler(transform.rotation.x, transform.rotation.y, transform.rotation.z + shootAngles[11]);

        // Each pass spawns exactly one piece, so a StoneDownB burst gives 8 instances, all on the
        // same frame.
        for (int i = 0; i<countEffectTime; i++)
        {
            RandomAngles(Random.Range(0, 11));
            RandomEffect(Random.Range(0, 8));
        }

        

        // Invoke looks the method up by its name string, so renaming EffectDeath without changing
        // this string stops the self-destruct without any error.
        Invoke("EffectDeath", effectDeathTime);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Copies one precomputed rotation into finalRotChange; the caller passes a random index.
    /// </summary>
    void RandomAngles(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                finalRotChange = rotChange0;
                break;
            case 1:
                finalRotChange = rotChange1;
                break;
            case 2:
                finalRotChange = rotChange2;
                break;
            case 3:
                finalRotChange = rotChange3;
                break;
            case 4:
                finalRotChange = rotChange4;
                break;
            case 5:
                finalRotChange = rotChange5;
                break;
            case 6:
                finalRotChange = rotChange6;
                break;
            case 7:
                finalRotChange = rotChange7;
                break;
            case 8:
                finalRotChange = rotChange8;
                break;
            case 9:
                finalRotChange = rotChange9;
                break;
            case 10:
                finalRotChange = rotChange10;
                break;
            case 11:
                finalRotChange = rotChange11;
                break;
        }
    }

    /// <summary>
    /// Clones the stoneEffect prefab at the given index at this object's position, using the
    /// rotation left by the latest RandomAngles call.
    /// </summary>
    void RandomEffect(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                Instantiate(stoneEffect[0], transform.position, finalRotChange);
                break;
            case 1:
                Instantiate(stoneEffect[1], transform.position, finalRotChange);
                break;
            case 2:
                Instantiate(stoneEffect[2], transform.position, finalRotChange);
                break;
            case 3:
                Instantiate(stoneEffect[3], transform.position, finalRotChange);
                break;
            case 4:
                Instantiate(stoneEffect[4], transform.position, finalRotChange);
                break;
            case 5:
                Instantiate(stoneEffect[5], transform.position, finalRotChange);
                break;
            case 6:
                Instantiate(stoneEffect[6], transform.position, finalRotChange);
                break;
            case 7:
                Instantiate(stoneEffect[7], transform.position, finalRotChange);
                break;
            case 8:
                Instantiate(stoneEffect[8], transform.position, finalRotChange);
                break;
        }
    }

    /// <summary>
    /// Runs only through the delayed Invoke in Start.
    /// </summary>
    void EffectDeath()
    {
        Destroy(gameObject);
    }
}
