/*
 * A spinning hole that fires swords. Each frame it turns 2.6 degrees in a random direction and
 * moves along its own y axis, so it travels in a curve. After 0.8 s it fires once every
 * countSwordShootTime seconds until countShoot_Time runs out, then sets isDeath and destroys
 * itself 3.2 s later. It also destroys itself when the Boss8 HP reaches zero. In crazy mode it
 * fires two swords per shot.
 */
using UnityEngine;

public class Boss8_WaterHole : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator[] animators;

    private GameObject boss8;

    public GameObject sword;
    public Transform[] swordShootPoint;

    public int type;
    public int actionStatus;

    public bool isDeath;
    public float rotateMove;
    public float rotate;

    private float countSwordShootDelay;
    public float countSwordShootTime;
    public int countShoot_Time;

    bool isLeft;

    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();

        animators = GetComponentsInChildren<Animator>();

        countSwordShootDelay = 0;

        // Picks the spin direction once, and it stays fixed for the hole's life.
        RandomRotDirection(Random.Range(0, 2));

        if (FindObjectsOfType<Boss8>().Length >= 1)
        {
            boss8 = FindObjectOfType<Boss8>().gameObject;
        }

        if (FindObjectsOfType<Boss8>().Length >= 1 && boss8.GetComponent<Boss8>().crazyMode == true)
        {
            type = 1;
            // In crazy mode shots come 0.14 s further apart and there are 20 fewer. For example,
            // 0.1 s and 50 shots become 0.24 s and 30.
            countSwordShootTime += 0.14f;
            countShoot_Time -= 20;
        }
        else if (FindObjectsOfType<Boss8>().Length >= 1 && boss8.GetComponent<Boss8>().crazyMode == false)
        {
            type = 0;
        }

    }

    void Update()
    {
        if(FindObjectsOfType<Boss8>().Length >= 1 && boss8.GetComponent<Boss8>().HP <= 0)
        {
            Destroy(gameObject);
        }



        if (isLeft == true)
        {
            // The angle changes per frame, not per second. Left spins clockwise and moves along
            // negative local y, and right does the opposite.
            rotate -= 2.6f;
            transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, rotate);
            transform.Translate(0, -rotateMove, 0);
        }
        else if (isLeft == false)
        {
            rotate += 2.6f;
            transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, rotate);
            transform.Translate(0, rotateMove, 0);
        }

        // One timer serves the 0.8 s opening wait, the shot interval and the 3.2 s death delay.
        countSwordShootDelay += Time.deltaTime;

        if (isDeath == false)
        {
            if (type == 0)
            {
                if (actionStatus == 0)
                {
                    if (countSwordShootDelay > 0.8f)
                    {
                        countSwordShootDelay = 0;
                        actionStatus = 1;
                    }
                }
                else if (actionStatus == 1)
                {
                    if (countSwordShootDelay > countSwordShootTime && countShoot_Time > 0)
                    {
                        // Type 0 fires one sword from shoot point 0.
                        Instantiate(sword, swordShootPoint[0].position, swordShootPoint[0].rotation);
                        countSwordShootDelay = 0;
                        countShoot_Time--;
                    }
                    else if (countShoot_Time <= 0 && isDeath == false)
                    {
                        // The timer was last reset at the final shot, so destruction comes about
                        // 3.2 s after that shot.
                        isDeath = true;
                    }
                }
            }
            else if (type == 1)
            {
                if (actionStatus == 0)
                {
                    if (countSwordShootDelay > 0.8f)
                    {
                        countSwordShootDelay = 0;
                        actionStatus = 1;
                    }
                }
                else if (actionStatus == 1)
                {
                    if (countSwordShootDelay > countSwordShootTime && countShoot_Time > 0)
                    {
                        // Type 1 fires from shoot points 1 and 2, so swordShootPoint needs at
                        // least three entries.
                        Instantiate(sword, swordShootPoint[1].position, swordShootPoint[1].rotation);
                        Instantiate(sword, swordShootPoint[2].position, swordShootPoint[2].rotation);
                        countSwordShootDelay = 0;
                        countShoot_Time--;
                    }
                    else if (countShoot_Time <= 0 && isDeath == false)
                    {
                        isDeath = true;
                    }
                }

            }
        }
        else if (isDeath == true)
        {
            if (countSwordShootDelay > 3.2f)
            {
                Destroy(gameObject);
            }
        }




        Animate();
    }

    void RandomRotDirection(int randomNumber)
    {
        // 0 spins left and 1 spins right.
        switch (randomNumber)
        {
            case 0:
                isLeft = true;
                break;
            case 1:
                isLeft = false;
                break;
        }
    }

    void Animate()
    {
        for (int i = 0; i < animators.Length; i++)
        {
            // Animators receive type, status and the death flag, so each phase and variant can
            // pick its own clip.
            animators[i].SetInteger("Type", type);
            animators[i].SetInteger("ActionStatus", actionStatus);
            animators[i].SetBool("isDeath", isDeath);
        }
    }
}
