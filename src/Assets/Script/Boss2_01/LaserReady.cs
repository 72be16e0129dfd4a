using UnityEngine;

/// <summary>
/// Laser charge-up effect. It spins faster and faster, fades in to 0.8 alpha, shrinks, and is
/// destroyed at 2.8 seconds.
/// </summary>
public class LaserReady : MonoBehaviour
{
    private SpriteRenderer mySprite;
    private float rotateSpeed;
    private float originSpeed;

    public float scaleSpeed;
    private float TimeOfScaleSpeed;

    //Countdown
    private float countFinish;

    private float colorAlpha;
    private float TimeOfAlpha;


    // Start is called before the first frame update
    void Start()
    {
        mySprite = GetComponent<SpriteRenderer>();
        mySprite.color = new Color(1, 1, 1, 0);
        rotateSpeed = 20;
        originSpeed = rotateSpeed;
        countFinish = 0;
        TimeOfScaleSpeed = 0;

        colorAlpha = 0.03f;
        TimeOfAlpha = 0;
    }

    // Update is called once per frame
    void Update()
    {
        //Countdown calculation
        countFinish += Time.deltaTime;
        // Spin speed grows by 20 per frame, not per second, so it reaches 220 after 10 frames.
        rotateSpeed += originSpeed;

        //Gradually change from transparent to maintained color
        if (TimeOfAlpha <= 0.8f)
        {
            // Alpha rises by 0.03 per frame whatever the frame time, so it is capped at 0.8 after
            // about 27 frames.
            TimeOfAlpha += colorAlpha;
        }
        else
        {
            TimeOfAlpha = 0.8f;
        }
        transform.localRotation = Quaternion.Euler(transform.localRotation.x, transform.localRotation.y, transform.localRotation.z - rotateSpeed);

        //Gradually reduce the size
        TimeOfScaleSpeed -= scaleSpeed * Time.deltaTime;
        transform.localScale = new Vector3(transform.localScale.x + TimeOfScaleSpeed, transform.localScale.y + TimeOfScaleSpeed, transform.localScale.z + TimeOfScaleSpeed);
        mySprite.color = new Color(1, 1, 1, TimeOfAlpha);



        //Countdown to 2.8 seconds and start shooting
        if (countFinish >= 2.8f)
        {
            // Shoot only destroys the charge object.
            Shoot();
        }
    }
    void Shoot()
    {
        Destroy(this.gameObject);
    }
}
