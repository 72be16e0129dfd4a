using UnityEngine;

public class Boss8_Skill8_SwordEffect : MonoBehaviour
{
    private GameObject boss8;

    public float moveSpeed;

    // Start is called before the first frame update
    void Start()
    {
        // This uses the same flip rule as Boss8_Skill8_Bullet: it mirrors only with a Boss8
        // present and no water hole, so the effect matches its bullet.
        if (FindObjectsOfType<Boss8>().Length >= 1 && FindObjectsOfType<Boss8_WaterHole>().Length <= 0){
            boss8 = FindObjectOfType<Boss8>().gameObject;
            if (boss8.transform.localScale.x > 0)
            {
                moveSpeed = -moveSpeed;
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, 1);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The speed is in units per frame, because it is not scaled by deltaTime.
        transform.Translate(moveSpeed, 0, 0);
    }
}
