/*
 * Each frame, copies the boss's Rigidbody2D velocity onto this ball, so it moves with the boss.
 */
using UnityEngine;


public class S8_MiniBossBallFollowBossSpeed : MonoBehaviour
{
    Rigidbody2D mybody;
    private GameObject s8_MiniBoss;
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();
        s8_MiniBoss = FindObjectOfType<S8_MiniBoss>().gameObject;
    }
    // Update is called once per frame
    void Update()
    {
        mybody.velocity = s8_MiniBoss.GetComponent<Rigidbody2D>().velocity;
    }
}
