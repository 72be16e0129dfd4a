/*
 * Spawns weapon pickups during the Boss3 fight: once any Boss3 exists, isON is set and this script
 * never clears it, and Update adds up elapsed time. Each time the total passes 12 seconds it
 * creates weaponS plus one more weapon, then restarts the count from zero.
 */
using UnityEngine;

public class WeaponSCreator : MonoBehaviour
{
    public bool isON;
    public float countCreateWeaponTime;
    public GameObject weaponS;
    public GameObject weaponYellowS;
    public GameObject weaponBlueS;
    public GameObject weaponGreenS;
    public GameObject weaponPurpleS;
    private GameObject finalWeapon;

    // Update is called once per frame
    void Update()
    {
        if (FindObjectsOfType<Boss3>().Length >= 1)
        {
            isON = true;
        }
        if (isON)
        {
            countCreateWeaponTime += Time.deltaTime;
            if (countCreateWeaponTime >12)
            {              
                Instantiate(weaponS, transform.position, transform.rotation);

                // When either player has spWeaponState set, the extra weapon is drawn at random;
                // otherwise it is the yellow one.
                if ((FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().spWeaponState)
                    || (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().spWeaponState))
                    {
                    RandomWeapon(Random.Range(0, 6));
                
                }
                else
                {
                    finalWeapon = weaponYellowS;
                }

                Instantiate(finalWeapon, transform.position, transform.rotation);
                countCreateWeaponTime = 0;
                
            }
        }
    }
    private void RandomWeapon(float randomWeapon)
    {
        // Random.Range(0, 6) with int arguments yields 0 to 5, so 0, 1 and 2 pick blue, 3 picks
        // purple, and 4 and 5 pick green.
        if (randomWeapon < 3)
        {
            finalWeapon = weaponBlueS;
        }
        if (randomWeapon > 3)
        {
            finalWeapon = weaponGreenS;
        }
        if (randomWeapon == 3)
        {
            finalWeapon = weaponPurpleS;
        }
    }
}
