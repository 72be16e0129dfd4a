/*
 * Spawns pairs of left and right jump bullets from L_Point and R_Point on a timer, then destroys
 * itself. Start copies the boss's crazyMode once; with no Boss6P2_2Mode in the scene it stays
 * false. Normal mode spawns a pair each time more than countBulletTime has passed, for
 * countBulletFinishTime pairs in all. Crazy mode uses the crazy prefabs at half the interval and
 * three times the count.
 */
using UnityEngine;

public class Boss6P2_2ModeJumpBullet : MonoBehaviour {
    public GameObject jumpBulletL;
    public GameObject jumpBulletR;
    public GameObject crazyJumpBulletL;
    public GameObject crazyJumpBulletR;
    public Transform L_Point;
    public Transform R_Point;
    private float countBulletDelay;
    public float countBulletTime;
    private int countNowBullet;
    public int countBulletFinishTime;
    private bool bulletCrazyMode;
    void Start () {
        countNowBullet = 0;
        if (FindObjectsOfType<Boss6P2_2Mode>().Length >= 1)
        {
            if (FindObjectOfType<Boss6P2_2Mode>().crazyMode == false)
            {
                bulletCrazyMode = false;
            }
            else
            {
                bulletCrazyMode = true;
            }
        }
    }
	
	void Update () {
        countBulletDelay += Time.deltaTime;
        if (bulletCrazyMode == false)
        {
            // If countBulletFinishTime is zero or less, nothing spawns and the spawner is never
            // destroyed.
            if (countBulletDelay > countBulletTime && countNowBullet < countBulletFinishTime)
            {
                Instantiate(jumpBulletR, R_Point.position, R_Point.rotation);
                Instantiate(jumpBulletL, L_Point.position, L_Point.rotation);
                countNowBullet += 1;
                countBulletDelay = 0;
                if (countNowBullet >= countBulletFinishTime)
                {
                    Destroy(gameObject);
                }
            }
        }
        else// here is crazymode of jump bullets
        {
            // Example: with countBulletTime 1 and countBulletFinishTime 4, normal mode gives 4
            // pairs about a second apart, while this branch gives 12 pairs about half a second
            // apart.
            if (countBulletDelay > countBulletTime / 2 && countNowBullet < countBulletFinishTime * 3)
            {
                Instantiate(crazyJumpBulletR, R_Point.position, R_Point.rotation);
                Instantiate(crazyJumpBulletL, L_Point.position, L_Point.rotation);
                countNowBullet += 1;
                countBulletDelay = 0;
                if (countNowBullet >= countBulletFinishTime * 3)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
