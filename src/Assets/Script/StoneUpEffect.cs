/*
 * Drives a rising stone through three stages selected by stoneActionStatus: a slowing rise, a
 * speeding-up climb, then removal. Start picks one of eight types at random, which sets the
 * starting speed. Update pushes the type into every child Animator each frame.
 */
using UnityEngine;

public class StoneUpEffect : MonoBehaviour {

    private Rigidbody2D mybody;
    private Animator[] animators;

    public int stoneActionStatus;

    public int stoneType;

    public float moveUpSpeed;

    private float countBigStoneGoUpDelay;


    // Use this for initialization
    void Start () {
        mybody = GetComponent<Rigidbody2D>();
        animators = GetComponentsInChildren<Animator>();

        // The integer range 0 to 7 covers each case in RandomStoneType.
        RandomStoneType(Random.Range(0, 8));

        if (stoneType == 7)
        {
            // Type 7 starts at 11 and would need 10.5 s to slow to 0.5, so this 2 s timer removes
            // it while it is still in the first stage.
            Invoke("SmallStoneDestroy", 2f);
        }

        countBigStoneGoUpDelay = 0f;
    }
	
	// Update is called once per frame
	void Update () {
        if (stoneActionStatus == 0)
        {
            mybody.velocity = new Vector2(0, moveUpSpeed);
            // Speed falls by one unit per second; type 0, starting at 5, reaches 0.5 after about
            // 4.5 s.
            moveUpSpeed -= Time.deltaTime;

            if (moveUpSpeed <= 0.5 && stoneType != 6)
            {
                moveUpSpeed = 0.2f;
                stoneActionStatus = 1;
            }
            else if (moveUpSpeed <= 0.5 && stoneType == 6)
            {
                moveUpSpeed = 0.2f;
                // Type 6 holds at 0.2 upward for 2.5 s before climbing, because its speed is reset
                // to 0.2 each frame.
                countBigStoneGoUpDelay += Time.deltaTime;
                if (countBigStoneGoUpDelay > 2.5f)
                {
                    countBigStoneGoUpDelay = 0f;
                    moveUpSpeed = 0.2f;
                    stoneActionStatus = 1;
                }
            }
        }
        else if(stoneActionStatus == 1)
        {
            // Velocity grows by moveUpSpeed every frame, while moveUpSpeed itself rises from 0.2
            // to 8 over about 7.8 s.
            mybody.velocity = new Vector2(0, mybody.velocity.y + moveUpSpeed);
            if (moveUpSpeed >= 8.0f)
            {
                stoneActionStatus = 2;
            }
            else
            {
                moveUpSpeed += Time.deltaTime;
            }
        }
        else if(stoneActionStatus == 2)
        {
            Destroy(gameObject);
        }

        

        Animate();
    }

    void RandomStoneType(int randomType)
    {
        switch (randomType)
        {
            case 0:
                stoneType = 0;
                moveUpSpeed = 5f;
                break;
            case 1:
                stoneType = 1;
                moveUpSpeed = 6f;
                break;
            case 2:
                stoneType = 2;
                moveUpSpeed = 4f;
                break;
            case 3:
                stoneType = 3;
                moveUpSpeed = 3.8f;
                break;
            case 4:
                stoneType = 4;
                moveUpSpeed = 5.8f;
                break;
            case 5:
                stoneType = 5;
                moveUpSpeed = 3.5f;
                break;
            case 6:
                stoneType = 6;
                moveUpSpeed = 3f;
                break;
            case 7:
                stoneType = 7;
                moveUpSpeed = 11f;
                break;
        }
    }

    void SmallStoneDestroy()
    {
        Destroy(gameObject);
    }

    void Animate()
    {
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].SetInteger("StoneType", stoneType);
        }
    }
}
