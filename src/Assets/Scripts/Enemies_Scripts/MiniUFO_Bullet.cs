using UnityEngine;

public class MiniUFO_Bullet : MonoBehaviour
{
    
    private Rigidbody2D mybody;

    public float moveSpeed;

    // Use this for initialization
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        // One impulse along the bullet's own left axis, so the spawn rotation sets its heading.
        mybody.AddRelativeForce(Vector2.left * moveSpeed, ForceMode2D.Impulse);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnBecameInvisible()
    {
        // Removes the bullet once no camera renders it.
        Destroy(gameObject);
    }
}
