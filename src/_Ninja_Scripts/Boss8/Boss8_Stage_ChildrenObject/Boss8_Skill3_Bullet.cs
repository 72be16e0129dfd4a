/*
 * Moves one light-ball shot sideways and removes it after deathTime seconds. Start reads the
 * Boss8's facing once: when its localScale.x is positive, the speed is negated and the sprite
 * mirrored, so moveSpeed 10 becomes -10, leftward. Update then sets that x speed every frame and
 * keeps the current y velocity.
 */
using UnityEngine;

public class Boss8_Skill3_Bullet : MonoBehaviour
{
    //Boss8_M：光球射線.

    //定義Boss8的GameObject.
    private GameObject boss8;

    //MyBody組件.
    private Rigidbody2D mybody;

    //攻擊速度
    public float moveSpeed;

    //死亡時間.
    public float deathTime;


    void Start ()
    {
        //定義Rigidbody2D組件於MyBody.
        mybody = GetComponent<Rigidbody2D>();

        //持續此物件直到死亡時間到.
        Invoke("LetsDestroy", deathTime);

        //定義Boss8的GameObject.
        boss8 = FindObjectOfType<Boss8>().gameObject;

        //決定光球射線飛行方向：
        if (boss8.transform.localScale.x > 0)
        {
            moveSpeed = -moveSpeed;

            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
    }
	

	void Update ()
    {
        //攻擊速度發揮效果.
        mybody.velocity = new Vector2(moveSpeed, mybody.velocity.y);
    }



    //*************************************

    //於Invoke使用以結束此物件.
    void LetsDestroy()
    {
        Destroy(gameObject);
    }
}
