/*
 * Plays a laser-finish sprite that starts at 80% opacity, grows faster every frame, and is
 * destroyed three seconds after Start. Each frame it also sets its rotation from the Boss2 scan
 * flags, checking the center flag first, then the three left flags, then the three right flags.
 */
using UnityEngine;

public class LaserFinish : MonoBehaviour
{
    private SpriteRenderer mySprite;

    public float scaleSpeed;
    private float TimeOfScaleSpeed;
    // Start is called before the first frame update
    void Start()
    {
        mySprite = GetComponent<SpriteRenderer>();
        mySprite.color = new Color(1, 1, 1, 0.8f);
        TimeOfScaleSpeed = 0;


        // Invoke looks the method up by name, so renaming EffectFinish breaks the three-second
        // cleanup.
        Invoke("EffectFinish", 3f);
    }

    // Update is called once per frame
    void Update()
    {
        ShootEffect();

        //Gradually increase the scale
        TimeOfScaleSpeed += scaleSpeed * Time.deltaTime;
        // TimeOfScaleSpeed keeps growing and is added to the current scale each frame, so growth
        // speeds up. With scaleSpeed 1 at 60 frames per second, the first frame adds about 0.017,
        // the second about 0.033, and after one second about 1 per frame.
        transform.localScale = new Vector3(transform.localScale.x + TimeOfScaleSpeed, transform.localScale.y + TimeOfScaleSpeed, transform.localScale.z + TimeOfScaleSpeed);

    }

    void ShootEffect()
    {
        if (FindObjectsOfType(typeof(Boss2)).Length >= 1)
        {
            // The first true flag wins. With no flag set, the rotation falls back to the center
            // value, and nothing changes when no Boss2 exists.
            if (FindObjectOfType<Boss2>().ScanInCenter)
            {
                transform.rotation = Quaternion.Euler(transform.rotation.x + 45, transform.rotation.y, transform.rotation.z);
            }
            else if (FindObjectOfType<Boss2>().ScanInLeft01)
            {
                transform.rotation = Quaternion.Euler(transform.rotation.x + 25, transform.rotation.y - 25, transform.rotation.z);

            }
            else if (FindObjectOfType<Boss2>().ScanInLeft02)
            {
                transform.rotation = Quaternion.Euler(transform.rotation.x + 45, transform.rotation.y - 45, transform.rotation.z);

            }
            else if (FindObjectOfType<Boss2>().ScanInLeft03)
            {
                transform.rotation = Quaternion.Euler(transform.rotation.x + 65, transform.rotation.y - 65, transform.rotation.z);

            }

            else if (FindObjectOfType<Boss2>().ScanInRight01)
            {
                transform.rotation = Quaternion.Euler(transform.rotation.x + 25, transform.rotation.y + 25, transform.rotation.z);

            }
            else if (FindObjectOfType<Boss2>().ScanInRight02)
            {
                transform.rotation = Quaternion.Euler(transform.rotation.x + 45, transform.rotation.y + 45, transform.rotation.z);

            }
            else if (FindObjectOfType<Boss2>().ScanInRight03)
            {
                transform.rotation = Quaternion.Euler(transform.rotation.x + 65, transform.rotation.y + 65, transform.rotation.z);

            }
            else
            {
                transform.rotation = Quaternion.Euler(transform.rotation.x + 45, transform.rotation.y, transform.rotation.z);
            }

        }
    }
    private void EffectFinish()
    {
        Destroy(this.gameObject);
    }
}
