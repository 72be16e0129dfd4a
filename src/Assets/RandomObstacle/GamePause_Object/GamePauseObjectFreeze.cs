using UnityEngine;

/// <summary>
/// Stops the body on pause and restores its velocity on resume.
/// </summary>
public class GamePauseObjectFreeze : MonoBehaviour
{

    Rigidbody2D mybody;

    Rigidbody2D originBody;

    Vector2 savedVelocity;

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
        // Calling this twice before ReturnVelocity saves zero, so the body stays stopped after
        // resume.
        savedVelocity = mybody.velocity;
        mybody.velocity = Vector2.zero;

    }


    public void ReturnVelocity()
    {
        mybody.velocity = savedVelocity;
    }



}
