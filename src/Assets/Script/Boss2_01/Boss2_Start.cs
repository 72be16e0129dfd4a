using UnityEngine;

public class Boss2_Start : MonoBehaviour
{
}
