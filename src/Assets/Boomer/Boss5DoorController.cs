using UnityEngine;

public class Boss5DoorController : MonoBehaviour
{
    public bool isON;
    private Animator[] animators;

	// Use this for initialization
	void Start () {
        animators = GetComponentsInChildren<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        for (int a = 0; a < animators.Length; a++)
        {
            animators[a].SetBool("isON", isON);
        }
	}
}
