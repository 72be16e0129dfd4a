/*
 * On start, launches the object upward and sideways away from the scene's DeathPoint, flipping it
 * horizontally by that side.
 */
using UnityEngine;

public class PlayerDeath : MonoBehaviour
{
    public float moveSpeed, jumpHeight;
    int scale;


     void Start()
    {
        // Takes the sign of the x offset to the DeathPoint: point at x=2 and self at x=1 gives
        // 10000, clamped to 1.
        scale = Mathf.Clamp((int)(FindObjectOfType<DeathPoint>().transform.position.x * 10000 - this.transform.position.x * 10000), -1, 1);
        this.transform.localScale = new Vector3(scale, 1, 1);

        // Negating scale pushes the object away from the DeathPoint.
        if (this.GetComponent<Rigidbody2D>() != null)
            this.GetComponent<Rigidbody2D>().velocity = new Vector2(-scale * moveSpeed, jumpHeight);
    }


    void Update()
    {
        if (moveSpeed > 0.2)
        {
            moveSpeed -= Time.deltaTime;
        }
        if (moveSpeed < -0.2)
        {
            moveSpeed += Time.deltaTime;
        }
        else
            moveSpeed = 0;
     }
}
