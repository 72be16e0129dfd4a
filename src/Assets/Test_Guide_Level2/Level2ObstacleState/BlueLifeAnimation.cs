using UnityEngine;

public class BlueLifeAnimation : MonoBehaviour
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

        if (FindObjectsOfType<Player>().Length >= 1)
        {
            life = FindObjectOfType<Player>().life;
        }
        else 
        {
            Destroy(this.gameObject);
        }
        
        Animate();
    }

    void Animate()
    {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetInteger("Life", life);
        }
    }
}
