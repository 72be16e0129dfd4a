using UnityEngine;

public class E_BulletLaserCreator : MonoBehaviour
{
}
