/*
 * Drops weapon pickups at this object's position during the final boss phase. FixedUpdate switches
 * isON on once a Boss6P2_2Mode with isON is present, and nothing here switches it off. From then
 * on, Update picks one normal weapon and one super weapon every countCreateWeaponTime seconds and
 * instantiates both. The picks go through the Random helpers, which write finalWeapon and
 * finalSPWeapon.
 */
using UnityEngine;

public class SuperWeaponCreator : MonoBehaviour
{
    // 是否開啟
    public bool isON;

    // 道具出生時間
    public float countCreateWeaponDelay;
    // 道具出生設定時間
    public float countCreateWeaponTime;

    #region 道具本體(題/符/石/機)
    // 贈送道具
    public GameObject weaponM;
    public GameObject weaponF;
    public GameObject weaponS;
    public GameObject weaponL;

    /// <summary>
    /// Set by RandomWeapon just before each spawn; it keeps the last choice between spawns.
    /// </summary>
    GameObject finalWeapon;
    #endregion

    #region 道具類型(藍/紫/綠/題/符/石/機)
    // 贈送超級(藍、綠、紫)道具
    public GameObject weaponBlueM;
    public GameObject weaponGreenM;
    public GameObject weaponPurpleM;
    public GameObject weaponBlueF;
    public GameObject weaponGreenF;
    public GameObject weaponPurpleF;
    public GameObject weaponBlueS;
    public GameObject weaponGreenS;
    public GameObject weaponPurpleS;
    public GameObject weaponBlueL;
    public GameObject weaponGreenL;
    public GameObject weaponPurpleL;

    /// <summary>
    /// Set by RandomSPWeapon, through one of the colour helpers, just before each spawn.
    /// </summary>
    GameObject finalSPWeapon;
    #endregion

    void FixedUpdate()
    {
        // 判斷是否到達最終階段，並且開啟出貨
        if (FindObjectsOfType<Boss6P2_2Mode>().Length >= 1 && FindObjectOfType<Boss6P2_2Mode>().isON)
        {
            // Latched: once set, later frames with no active Boss6P2_2Mode leave it true.
            isON = true;
        }
    }

    void Update()
    {
        // 開啟出貨
        if (isON)
        {
            // 開始計時
            countCreateWeaponDelay += Time.deltaTime;

            // 如果超過設定時間
            if (countCreateWeaponDelay > countCreateWeaponTime)
            {
                // Integer Random.Range excludes the upper bound. So 0..3 picks each of the four
                // normal weapons at 25%, and 0..5 feeds the colour split in RandomSPWeapon.
                RandomWeapon(Random.Range(0, 4));
                RandomSPWeapon(Random.Range(0, 6));

                // 生成道具
                Instantiate(finalWeapon, transform.position, transform.rotation);
                // After both spawns the timer goes back to 0, which discards any overshoot. For
                // example, with a 5 s interval first passed at 5.02 s, the next drop comes 5 s
                // after that rather than at 10 s.
                Instantiate(finalSPWeapon, transform.position, transform.rotation);

                // 重設時間並開啟下一次贈予選項
                countCreateWeaponDelay = 0;
            }
        }
    }

    #region 定義函式

    #region 隨機道具
    void RandomWeapon(int randomNormalWeapon)
    {
        switch (randomNormalWeapon)
        {
            case 0:
                finalWeapon = weaponM;
                break;
            case 1:
                finalWeapon = weaponF;
                break;
            case 2:
                finalWeapon = weaponS;
                break;
            case 3:
                finalWeapon = weaponL;
                break;
        }
    }
    #endregion

    #region 隨機超級道具
    /// <summary>
    /// Maps 0..5 onto colours: 0-2 give blue (3 of 6, 50%), 4-5 give green (2 of 6, 33%) and 3
    /// gives purple (1 of 6, 17%). Each colour helper then draws 0..7 with two values per weapon
    /// type, so within a colour each type has a 25% chance.
    /// </summary>
    void RandomSPWeapon(int randomSPWeapon)
    {
        // 三種道具獲取機率(藍 50% 綠 33% 紫 17%)
        if (randomSPWeapon < 3)
        {
            RandomBlueWeapon(Random.Range(0, 8));
        }

        if (randomSPWeapon > 3)
        {
            RandomGreenWeapon(Random.Range(0, 8));
        }

        if (randomSPWeapon == 3)
        {
            RandomPurpleWeapon(Random.Range(0, 8));
        }
    }

    // 1.藍色道具
    void RandomBlueWeapon(int randomBlue)
    {
        // Pairs of cases map to the same prefab, giving M, F, S and L two of the eight draws each;
        // the green and purple helpers follow the same layout.
        switch (randomBlue)
        {
            case 0:
                finalSPWeapon = weaponBlueM;
                break;
            case 1:
                finalSPWeapon = weaponBlueM;
                break;
            case 2:
                finalSPWeapon = weaponBlueF;
                break;
            case 3:
                finalSPWeapon = weaponBlueF;
                break;
            case 4:
                finalSPWeapon = weaponBlueS;
                break;
            case 5:
                finalSPWeapon = weaponBlueS;
                break;
            case 6:
                finalSPWeapon = weaponBlueL;
                break;
            case 7:
                finalSPWeapon = weaponBlueL;
                break;
        }
    }

    // 2.綠色道具
    void RandomGreenWeapon(int randomGreen)
    {
        switch (randomGreen)
        {
            case 0:
                finalSPWeapon = weaponGreenM;
                break;
            case 1:
                finalSPWeapon = weaponGreenM;
                break;
            case 2:
                finalSPWeapon = weaponGreenF;
                break;
            case 3:
                finalSPWeapon = weaponGreenF;
                break;
            case 4:
                finalSPWeapon = weaponGreenS;
                break;
            case 5:
                finalSPWeapon = weaponGreenS;
                break;
            case 6:
                finalSPWeapon = weaponGreenL;
                break;
            case 7:
                finalSPWeapon = weaponGreenL;
                break;
        }
    }

    // 3.紫色道具
    void RandomPurpleWeapon(int randomPurple)
    {
        switch (randomPurple)
        {
            case 0:
                finalSPWeapon = weaponPurpleM;
                break;
            case 1:
                finalSPWeapon = weaponPurpleM;
                break;
            case 2:
                finalSPWeapon = weaponPurpleF;
                break;
            case 3:
                finalSPWeapon = weaponPurpleF;
                break;
            case 4:
                finalSPWeapon = weaponPurpleS;
                break;
            case 5:
                finalSPWeapon = weaponPurpleS;
                break;
            case 6:
                finalSPWeapon = weaponPurpleL;
                break;
            case 7:
                finalSPWeapon = weaponPurpleL;
                break;
        }
    }

    #endregion

    #endregion
}
