/*
 * Player one: A and D move, K jumps and J shoots; isDeath stores PlayerBase's death flag.
 */
using UnityEngine;

public class Player : PlayerBase
{
    public bool isDeath;

    public Player()
    {
        keyLeft = KeyCode.A;
        keyRight = KeyCode.D;
        keyJump = KeyCode.K;
        keyShoot = KeyCode.J;
    }

    protected override bool death { get { return isDeath; } set { isDeath = value; } }
}
