/*
 * Turns an effect to face the same way as the Boss7 in the scene, then picks black or white once
 * at start. Every frame it pushes that choice to all child Animators as their "isWhite" bool.
 */
using UnityEngine;

public class AssaultEffect : MonoBehaviour
{
    private Animator[] animators;
    private Transform boss7;
    private bool isWhite;
    // Start is called before the first frame update
    void Start()
    {
        animators = GetComponentsInChildren<Animator>();
        boss7 = FindObjectOfType<Boss7>().transform;
        if (boss7.transform.localScale.x < 0)
        {
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
        // Range(0, 3) yields 0, 1 or 2, so two of the three values give white.
        RandomBlackOrWhite(Random.Range(0, 3));
    }

    // Update is called once per frame
    void Update()
    {
        Animate();
    }

    void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetBool("isWhite", isWhite);
        }
    }

    private void RandomBlackOrWhite(int randomNumber)
    {
        if (randomNumber < 2)//66.6%
        {
            isWhite = true;
        }
        else//33.3%
        {
            isWhite = false;
        }
    }
}
