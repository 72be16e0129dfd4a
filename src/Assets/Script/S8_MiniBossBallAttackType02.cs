/*
 * A single-shot ball launched once in Start with an impulse to its local left. Crazy mode adds 30
 * to its base speed, and a random multiplier then scales the total. The ball destroys itself once
 * the boss's HP is at or below zero.
 */
using UnityEngine;

public class S8_MiniBossBallAttackType02 : MonoBehaviour
{
    private Rigidbody2D mybody;
    public float moveSpeed;

    // Use this for initialization

    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        if(FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss>().crazyMode == true)
        {
            // The boost is added before the multiplier, so it is scaled too. For example, a speed
            // of 10 in crazy mode becomes 40, and case 3 makes it 100.
            moveSpeed += 30;
        }
        // The value is 0 to 5, giving factors of 1, 1.5, 2, 2.5, 3 or 3.5.
        RandomSpeed(Random.Range(0,6));
        // The force is relative, so the ball's spawn rotation sets its direction.
        mybody.AddRelativeForce(Vector2.left * moveSpeed, ForceMode2D.Impulse);
    }

    // Random Speed

    void RandomSpeed(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                moveSpeed = moveSpeed;
                break;
            case 1:
                moveSpeed *= 1.5f;
                break;
            case 2:
                moveSpeed *= 2f;
                break;
            case 3:
                moveSpeed *= 2.5f;
                break;
            case 4:
                moveSpeed *= 3f;
                break;
            case 5:
                moveSpeed *= 3.5f;
                break;
        }
    }

    // Update is called once per frame

    void Update()
    {
        if(FindObjectsOfType<S8_MiniBoss>().Length >= 1 && FindObjectOfType<S8_MiniBoss>().HP <= 0)
        {
            Destroy(gameObject);
        }
    }
}
