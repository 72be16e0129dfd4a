using UnityEngine;

public class AlienCreator : MonoBehaviour
{
    public bool isON;
}
