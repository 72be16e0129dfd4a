/*
 * Once a Boss3 has appeared, drops two pickups at this position every 12 s: one weaponF and one
 * colored weapon. The color is yellow unless either player has spWeaponState set, in which case
 * RandomWeapon picks blue, green or purple.
 */
using UnityEngine;

public class WeaponFCreator : MonoBehaviour
{
    public bool isON;
    public float countCreateWeaponTime;
    public GameObject weaponF, weaponYellowF, weaponBlueF, weaponGreenF, weaponPurpleF;
    GameObject finalWeapon;

    void Update()
    {
        // isON is never cleared here, so drops continue after the boss is gone.
        if (FindObjectsOfType<Boss3>().Length >= 1)
        {
            isON = true;
        }

        if (isON == true)
        {
            countCreateWeaponTime += Time.deltaTime;
            if (countCreateWeaponTime > 12)
            {
                Instantiate(weaponF, transform.position, transform.rotation);

                if (FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().spWeaponState == true || FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().spWeaponState == true)
                {
                    // Random.Range(0, 6) yields 0 to 5: 0 to 2 give blue, 3 gives purple, and 4 or
                    // 5 give green, so the odds are 3, 1 and 2 in 6.
                    RandomWeapon(Random.Range(0, 3 * 2));
                }
                else
                {
                    finalWeapon = weaponYellowF;
                }

                Instantiate(finalWeapon, transform.position, transform.rotation);
                countCreateWeaponTime = 0;
            }
        }
    }

    void RandomWeapon(float randomWeapon)
    {
        if (randomWeapon < 3)
        {
            finalWeapon = weaponBlueF;
        }
        if (randomWeapon > 3)
        {
            finalWeapon = weaponGreenF;
        }
        if (randomWeapon == 3)
        {
            finalWeapon = weaponPurpleF;
        }
    }
}
