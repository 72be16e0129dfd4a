/*
 * Player two: the arrow keys move, keypad 2 jumps and keypad 1 shoots; isDeath2P stores
 * PlayerBase's death flag.
 */
using UnityEngine;

public class Player2P : PlayerBase
{
    public bool isDeath2P;

    public Player2P()
    {
        keyLeft = KeyCode.LeftArrow;
        keyRight = KeyCode.RightArrow;
        keyJump = KeyCode.Keypad2;
        keyShoot = KeyCode.Keypad1;
    }

    protected override bool death { get { return isDeath2P; } set { isDeath2P = value; } }
}
