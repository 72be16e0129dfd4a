/*
 * Once a Boss2_Start object appears, spawns a weapon effect and a weapon pickup at this position
 * every 18 seconds. The pickup is yellow unless either player has spWeaponState set, in which case
 * RandomWeapon chooses blue, green or purple.
 */
using UnityEngine;

public class WeaponMCreator : MonoBehaviour
{
    public bool isON;

    public float countCreateWeaponTime;
    public GameObject weaponM;
    public GameObject weaponYellowM;
    public GameObject weaponBlueM;
    public GameObject weaponGreenM;
    public GameObject weaponPurpleM;
    private GameObject finalWeapon;

    // Update is called once per frame
    void Update()
    {
        //Open
        if (FindObjectsOfType(typeof(Boss2_Start)).Length >= 1)
        {
            // isON is never cleared here, so the generator keeps running even after Boss2_Start is
            // gone.
            isON = true;
        }
        //Active
        if (isON)
        {
            countCreateWeaponTime += Time.deltaTime;
            if (countCreateWeaponTime > 18)
            {
                //The effect of weapon generator appeared
                Instantiate(weaponM, transform.position, transform.rotation);
                //Get different weapons based on the player's status
                if (FindObjectsOfType(typeof(Player)).Length >= 1 && FindObjectOfType<Player>().spWeaponState || FindObjectsOfType(typeof(Player2P)).Length >= 1 && FindObjectOfType<Player2P>().spWeaponState)
                {
                    // && binds tighter than ||, so either player alone qualifies. Integer
                    // Random.Range gives 0 to 5: 0 to 2 gives blue (1/2), 3 gives purple (1/6),
                    // and 4 or 5 gives green (1/3).
                    RandomWeapon(Random.Range(0, 6));
                }
                else
                {
                    finalWeapon = weaponYellowM;
                }
                Instantiate(finalWeapon, transform.position, transform.rotation);

                //Reset time
                countCreateWeaponTime = 0;
            }
        }
    }

    void RandomWeapon(float randomWeapon)
    {
        if (randomWeapon < 3)//Blue
        {
            finalWeapon = weaponBlueM;
        }
        if (randomWeapon > 3)//Green
        {
            finalWeapon = weaponGreenM;
        }
        if (randomWeapon == 3)//Purple
        {
            finalWeapon = weaponPurpleM;
        }
    }
}
