using UnityEngine;

public class GamePauseObjectFreeze : MonoBehaviour
{

    Rigidbody2D mybody;

    Rigidbody2D originBody;

    // Start is called before the first frame update
    void Start()
    {
        mybody = GetComponent<Rigidbody2D>();

        originBody = GetComponent<Rigidbody2D>();

    }

    // Update is called once per frame
    void Update()
    {
     
    }

    public void GamePause()
    {
        originBody.velocity = mybody.velocity;

    }


    public void ReturnVelocity()
    {
        mybody.velocity = originBody.velocity;
    }



}
