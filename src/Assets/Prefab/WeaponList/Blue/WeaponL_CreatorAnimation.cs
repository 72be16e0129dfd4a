using UnityEngine;

public class WeaponL_CreatorAnimation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Removes this animation object one second after it appears.
        Invoke("KO_animation", 1);
    }

    void KO_animation()
    {
        Destroy(this.gameObject);
    }
}
