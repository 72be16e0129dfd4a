using UnityEngine;

public class Player2P : MonoBehaviour
{
    public bool isDeath2P;
    public int life;
    public int score;
    public float moveSpeed;
    public float jumpHeight;
    public bool jumped;
    public float vsp;
    public float KeyLeft;
    public float KeyRight;
    public bool spWeaponState;
    public int forStage8UsePositionPoint;
    public Quaternion rotChange;
    public Quaternion rotChangeWeaponGreen_S_1S, rotChangeWeaponGreen_S_2S, rotChangeWeaponGreen_S_3S, rotChangeWeaponGreen_S_4S, rotChangeWeaponGreen_S_5S, rotChangeWeaponGreen_S_6S, rotChangeWeaponGreen_S_7S;
    public Quaternion rotChangeWeaponGreen_S_11S, rotChangeWeaponGreen_S_12S, rotChangeWeaponGreen_S_13S, rotChangeWeaponGreen_S_14S, rotChangeWeaponGreen_S_15S, rotChangeWeaponGreen_S_16S, rotChangeWeaponGreen_S_17S;

    public void ChangeWeapon(int weaponType) { }
    public void YellowChangeWeapon(int weaponType) { }
    public void BlueChangeWeapon(int weaponType) { }
    public void GreenChangeWeapon(int weaponType) { }
    public void PurpleChangeWeapon(int weaponType) { }
    public void ForContinueUse() { }
}
