using UnityEngine;

public class Boss2_Start : MonoBehaviour
{
    public GameObject boss2;
    public float countComeTime;
    private float countComeDelay;
    private bool comeChance;

    // Start is called before the first frame update
    void Start()
    {
        countComeDelay = 0;
        comeChance = true;
    }

    // Update is called once per frame
    void Update()
    {
        //The boss comes in after the opening
        if (comeChance)
        {
            countComeDelay += Time.deltaTime;
            if (countComeDelay > countComeTime)
            {
                Instantiate(boss2, transform.position, transform.rotation);
                comeChance = false;
            }
        }
    }
}
