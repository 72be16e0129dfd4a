using UnityEngine;

public class RedLifeAnimation : MonoBehaviour
{
    Animator[] animators;
    public int life;

    // Start is called before the first frame update
    void Start()
    {
        animators = GetComponentsInChildren<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The life display exists only while a Player2P is present. Without one, it removes
        // itself.
        if(FindObjectsOfType<Player2P>().Length >= 1)
        {
            life = FindObjectOfType<Player2P>().life;
        }
        else
        {
            Destroy(gameObject);
        }

        // Destroy is deferred, so the animators still get one last update this frame.
        Animate();
    }

    void Animate()
    {
        foreach(Animator anim in animators)
        {
            // Every child Animator gets the same integer "Life" parameter.
            anim.SetInteger("Life", life);
        }
    }
}
