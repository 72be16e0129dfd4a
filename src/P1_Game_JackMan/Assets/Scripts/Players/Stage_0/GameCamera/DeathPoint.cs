/*
 * Adds no behaviour: Start and Update are both empty.
 */
using UnityEngine;

public class DeathPoint : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
