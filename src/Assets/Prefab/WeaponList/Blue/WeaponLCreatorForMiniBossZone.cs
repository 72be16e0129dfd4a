using UnityEngine;

public class WeaponLCreatorForMiniBossZone : MonoBehaviour
{
    public bool isON;
    float countCreateWeaponDelay;
    public float countCreateWeaponTime;
    public GameObject weaponL;
    public GameObject weaponYellowL;
    public GameObject weaponBlueL;
    public GameObject weaponGreenL;
    public GameObject weaponPurpleL;
    GameObject finalWeapon;

    // Use this for initialization
    void Start()
    {
        countCreateWeaponDelay = 0;
    }

    // Update is called once per frame
    void Update()
    {
        //The mini boss is dead
        if (FindObjectsOfType<s6_MiniBoss1>().Length <= 0)
        {
            Destroy(gameObject);
        }

        if (isON)
        {
            countCreateWeaponDelay += Time.deltaTime;
            if (countCreateWeaponDelay > countCreateWeaponTime)
            {
                Instantiate(weaponL, transform.position, transform.rotation);
                if ((FindObjectsOfType<Player>().Length >= 1 && FindObjectOfType<Player>().spWeaponState) || (FindObjectsOfType<Player2P>().Length >= 1 && FindObjectOfType<Player2P>().spWeaponState))
                {
                    RandomWeapon(Random.Range(0, 6));
                }
                else
                {
                    finalWeapon = weaponYellowL;
                }

                Instantiate(finalWeapon, transform.position, transform.rotation);
                countCreateWeaponDelay = 0;
            }
        }
    }

    void RandomWeapon(float randomWeapon)
    {
        if (randomWeapon < 3)
        {
            finalWeapon = weaponBlueL;
        }

        if (randomWeapon > 3)
        {
            finalWeapon = weaponGreenL;
        }

        if (randomWeapon == 3)
        {
            finalWeapon = weaponPurpleL;
        }
    }
}
