/*
 * Spawns createCar at createPoint when the main camera's trigger first touches this object, then
 * destroys itself so it spawns only once.
 */
using UnityEngine;

public class EmneyCarCreator : MonoBehaviour
{
    private Rigidbody2D myBody;
    private CircleCollider2D myCircle2D;
    public GameObject createCar;
    public Transform createPoint;

    void Start()
    {
        myBody = GetComponent<Rigidbody2D>();
        myCircle2D = GetComponent<CircleCollider2D>();
    }

    private void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if(ifTouch.tag == "MainCamera")
        {
            Instantiate(createCar, createPoint.position, createPoint.rotation);
            Destroy(this.gameObject);
        }
    }
}
