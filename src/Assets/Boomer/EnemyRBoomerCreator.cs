using UnityEngine;

public class EnemyRBoomerCreator : MonoBehaviour
{
    public bool isON;
}
