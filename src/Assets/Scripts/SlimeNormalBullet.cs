/*
 * Moves an enemy projectile at a fixed horizontal speed with a small random vertical drift. The
 * projectile is removed when its HP runs out, when no camera renders it any longer, or when it
 * touches an EnemiesKiller. Player shots lower HP in OnTriggerEnter2D, and Update acts on the
 * result in a later frame, spawning bulletDeath first.
 */
using UnityEngine;

public class SlimeNormalBullet : MonoBehaviour 
{
    Rigidbody2D mybody;
    public GameObject bulletDeath;    

    public int HP;
    public float moveSpeed;
    float upAndDownSpeed;    

    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        // Range(0, 5) yields 0–4, which selects one of the five drift values below.
        RandomUpAndDownSpeed(Random.Range(0, 5));
    }    
    void Update()
    {
        if (HP <= 0)
        {
            if (bulletDeath != null)
            {
                Instantiate(bulletDeath, transform.position, transform.rotation);
            }
            // Destroy takes effect after the current frame, so the velocity line below still runs
            // this frame.
            Destroy(gameObject);
        }
        mybody.velocity = new Vector2(moveSpeed, upAndDownSpeed);
    }

    void RandomUpAndDownSpeed(int randomNumber)
    {
        switch (randomNumber)
        {
            case 0:
                upAndDownSpeed = 0f;
                break;
            case 1:
                upAndDownSpeed = 0.22f;
                break;
            case 2:
                upAndDownSpeed = 0.44f;
                break;
            case 3:
                upAndDownSpeed = -0.22f;
                break;
            case 4:
                upAndDownSpeed = -0.44f;
                break;
        }
    }
    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        // Damage counts only while this object is tagged Enemy. The amount is read from the
        // instance FindObjectOfType returns, not from the object of the touching collider.
        if (tag == "Enemy" && ifTouch.tag == "Bullet" && FindObjectsOfType<BulletState>().Length >= 1)
        {
            HP -= FindObjectOfType<BulletState>().BulletAtk;            
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet")
        {
            HP -= FindObjectOfType<SP_BulletState>().BulletAtk;            
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM")
        {
            HP -= FindObjectOfType<BoomState>().boomATK;            
        }

        if (tag == "Enemy" && ifTouch.tag == "Bullet2P" && FindObjectsOfType<BulletState2P>().Length >= 1)
        {
            HP -= FindObjectOfType<BulletState2P>().BulletAtk;            
        }
        if (tag == "Enemy" && ifTouch.tag == "SP_Bullet2P")
        {
            HP -= FindObjectOfType<SP_BulletState2P>().BulletAtk;            
        }
        if (tag == "Enemy" && ifTouch.tag == "BOOM2P")
        {
            HP -= FindObjectOfType<BoomState2P>().boomATK;            
        }

        if (tag == "Enemy" && ifTouch.tag == "EnemiesKiller")
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Unity calls this when the object's renderer is no longer visible to any camera.
    /// </summary>
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
