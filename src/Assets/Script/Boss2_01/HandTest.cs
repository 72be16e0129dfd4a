using UnityEngine;

/// <summary>
/// Enemy hand. For 2 seconds it is pushed upward while within handDistance of handStart; after that
/// it sways to one side and back, swapping sides every changeDirectionTime.
/// </summary>
public class HandTest : MonoBehaviour
{
    private CircleCollider2D myCircle2D;
    private Rigidbody2D myBody;
    public Transform handStart;
    public float handDistance;  //Target area range
    public float handStartMoveSpeed;  //when enemies move to target area , this speed is for them

    private float WithTargetDistance;  //Variable for distance calculation

    //After reaching the target range
    private bool isReady;
    private float countStartTime;  //Keep the calculation of time
    public float changeDirectionTime;

    //Move
    public float moveX_Speed;  //Speed in X axis when the target range is reached
    public float moveY_Speed;   //Speed in Y axis when the target range is reached

    //Calculates the current speed in the X and Y axis when the first direction of movement is reached
    private float calMoveX;
    private float calMoveY;

    //Calculate the halfway speed on the X and Y axis when switching directions
    private float changeHalfMoveX;
    private float changeHalfMoveY;

    public bool handLeftNow;
    public bool handRightNow;

    private bool moveFirstTime;
    private bool changeDirectionChance;


    void Start()
    {
        isReady = false;
        moveFirstTime = false;
        changeDirectionChance = true;
        myCircle2D = GetComponent<CircleCollider2D>();
        myBody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        //Calculation time
        countStartTime += Time.deltaTime;

        //Store the distance between the current position and the target position
        WithTargetDistance = Vector3.Distance(transform.position, handStart.position);

        //voyage
        if (!isReady)
        {
            //Range calculation of motion in 2 seconds
            if (countStartTime < 2)
            {
                // The upward impulse applies only while within handDistance; outside that range
                // the hand coasts.
                if (WithTargetDistance <= handDistance)
                {
                    myBody.AddRelativeForce(Vector3.up * handStartMoveSpeed, ForceMode2D.Impulse);
                }
            }
            //After 2 seconds
            else
            {
                // Zeroing the velocity and the timer gives the sway phase a clean start.
                isReady = true;
                myBody.velocity = new Vector3(0, 0, 0);
                countStartTime = 0;
            }

        }
        else if (isReady)
        {
            //The first execution of this is executed, and the time calculated in the previous step is used to determine the direction of the first movement
            if (moveFirstTime)
            {
                countStartTime = changeDirectionTime / 2;
                moveFirstTime = false;
            }

            //Mobile range calculation
            if (countStartTime > 0)
            {
                //Variables for calculating the speed of movement on the X and Y axis
                //Each variable varies with the speed of movement
                calMoveX += moveX_Speed * Time.deltaTime;
                calMoveY += moveY_Speed * Time.deltaTime;

                // First half of the cycle: a growing sideways push plus an upward push. Second
                // half: velocity is zeroed once, then a shrinking sideways push plus a downward
                // push.
                if (countStartTime < changeDirectionTime)
                {
                    if (handLeftNow)
                    {
                        if (countStartTime < changeDirectionTime / 2) //What to do when the upper limit of time is not reached
                        {
                            // AddRelativeForce uses local axes, so rotating the object rotates the
                            // sway too.
                            myBody.AddRelativeForce(Vector3.left * calMoveX, ForceMode2D.Impulse);

                            myBody.AddRelativeForce(Vector3.up * moveY_Speed, ForceMode2D.Impulse);
                            //Calculates the speed of movement on the X axis when the next direction is reached. 
                            changeHalfMoveX = calMoveX;
                        }
                        else//To advance to the next direction calculation
                        {
                            if (changeDirectionChance)
                            {
                                changeDirectionChance = false;
                                // changeDirectionChance keeps this stop to once per cycle; it is
                                // re-armed at the reset.
                                myBody.velocity = new Vector2(0, 0);
                            }
                            //From the speed of movement in the direction that has been moved, start moving in the opposite direction and calculate the speed of movement
                            changeHalfMoveX -= moveX_Speed * Time.deltaTime;

                            // The direction stays left; only the size shrinks, from the half-time
                            // peak toward 0 at changeDirectionTime. With changeDirectionTime 4 and
                            // moveX_Speed 2, the peak is about 4.
                            myBody.AddRelativeForce(Vector3.left * changeHalfMoveX, ForceMode2D.Impulse);

                            myBody.AddRelativeForce(Vector3.down * moveY_Speed, ForceMode2D.Impulse);
                        }
                    }
                    // Exactly one of handLeftNow and handRightNow should be set. If both are
                    // false, nothing pushes the hand and the sides never swap.
                    if (handRightNow)
                    {
                        if (countStartTime < changeDirectionTime / 2)  //What to do when the upper limit of time is not reached
                        {
                            myBody.AddRelativeForce(Vector3.right * calMoveX, ForceMode2D.Impulse);

                            myBody.AddRelativeForce(Vector3.up * moveY_Speed, ForceMode2D.Impulse);

                            //Calculates the speed of movement on the X axis when the next direction is reached. 
                            changeHalfMoveX = calMoveX;
                        }
                        else//To advance to the next direction calculation
                        {
                            if (changeDirectionChance)
                            {
                                myBody.velocity = new Vector2(0, 0);
                                changeDirectionChance = false;
                            }

                            //From the speed of movement in the direction that has been moved, start moving in the opposite direction and calculate the speed of movement
                            changeHalfMoveX -= moveX_Speed * Time.deltaTime;

                            myBody.AddRelativeForce(Vector3.right * changeHalfMoveX, ForceMode2D.Impulse);

                            myBody.AddRelativeForce(Vector3.down * moveY_Speed, ForceMode2D.Impulse);
                        }
                    }

                }
                //Reset monsters if they have moved to the maximum direction
                else
                {
                    calMoveX = 0;
                    calMoveY = 0;

                    changeHalfMoveX = 0;
                    changeHalfMoveY = 0;

                    countStartTime = 0;

                    changeDirectionChance = true;
                    if (handLeftNow)
                    {
                        handLeftNow = false;
                        handRightNow = true;
                    }
                    else if (handRightNow)
                    {
                        handLeftNow = true;
                        handRightNow = false;

                    }
                }
            }
        }
    }
}
