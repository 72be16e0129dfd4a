using UnityEngine;

public class Boss5 : MonoBehaviour
{
    public int HP;
    public bool is30HP;
}
