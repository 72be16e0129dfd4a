using UnityEngine;

public class Boss2 : MonoBehaviour
{
    public int HP;
    public bool ScanInCenter;
    public bool ScanInLeft01, ScanInLeft02, ScanInLeft03;
    public bool ScanInRight01, ScanInRight02, ScanInRight03;
}
