using UnityEngine;

// Marks the gun machine's bullet origin: E_BulletStateForGunMachine aims left or right from its position.
public class E_BulletLaserCreator : MonoBehaviour
{
}
