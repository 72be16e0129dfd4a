/*
 * Moves a projectile that gets one downward impulse at start and a random left or right heading.
 * Each frame it sets a fixed horizontal speed while keeping the vertical velocity from physics. It
 * flips heading every countChangeDirectionTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss7ElectricBall : MonoBehaviour
{
    private Rigidbody2D mybody;

    public float startDownSpeed;
    private bool isLeft;
    public float moveSpeed;
    private float countChangeDirectionDelay;
    public float countChangeDirectionTime;

    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        mybody.AddRelativeForce(Vector2.down * startDownSpeed, ForceMode2D.Impulse);
        countChangeDirectionDelay = 0;
        // Random.Range with ints excludes the upper bound, giving 0 to 3; 0 and 1 mean left, 2 and
        // 3 mean right, so the odds are even.
        RandomLR(Random.Range(0, 4));//0,1,2,3
    }//Start

    void Update()
    {
        countChangeDirectionDelay += Time.deltaTime;
        // The timer resets to zero rather than subtracting the period, so any time beyond the
        // threshold is dropped.
        if (countChangeDirectionDelay > countChangeDirectionTime)//change direction
        {
            mybody.velocity = new Vector2(0, mybody.velocity.y);
            countChangeDirectionDelay = 0;
            if (isLeft == true)
            {
                isLeft = false;
            }//left=>right
            else
            {
                isLeft = true;
            }//right=>left
        }//change direction
        
        if (isLeft == true)
        {
            mybody.velocity = new Vector2(-moveSpeed, mybody.velocity.y);
        }
        else if (isLeft == false)
        {
            mybody.velocity = new Vector2(+moveSpeed, mybody.velocity.y);
        }
    }//Update

    private void RandomLR(int randomNumber)
    {
        if (randomNumber < 2)
        {
            isLeft = true;
        }//left
        else
        {
            isLeft = false;
        }//right
    }//RandomLR
}//class
