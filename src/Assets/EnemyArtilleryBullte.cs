/*
 * Launches an artillery shell once at spawn: Start scales the inspector bulletMoveSpeed by a
 * difficulty-based factor, then applies a single impulse along the shell's local left and sets a
 * constant clockwise spin.
 */
using UnityEngine;

public class EnemyArtilleryBullte : MonoBehaviour
{
    private Rigidbody2D myRigidbody;
    public float bulletMoveSpeed,BulletSpinningSpeed;

    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
        if (FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1)
        {
            if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2)
            {
                RandomShootSpeed(Random.Range(0, 5));
            }
            else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 1)
            {
                RandomShootSpeed(4);
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 0)
            {
                RandomShootSpeed(1);
            }
            else if (FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3)
            {
                RandomShootSpeed(Random.Range(0, 6));
            }
        }
        
        myRigidbody.AddRelativeForce(Vector3.left * bulletMoveSpeed, ForceMode2D.Impulse);
        myRigidbody.angularVelocity = -BulletSpinningSpeed;
    }

    /// <summary>
    /// Maps a number to a speed factor: 0 or 1 gives x1, 2 gives x3, 3 gives x4, 4 and up give x2.
    /// Difficulty 2 draws 0 to 4, difficulty 3 draws 0 to 5, difficulty 1 always gets x2 and
    /// difficulty 0 x1.
    /// </summary>
    private void RandomShootSpeed(int randomNumber)
    {
        if(randomNumber < 2)
        {
            bulletMoveSpeed *= 1f;
            
        }
        if(randomNumber > 3)
        {
            bulletMoveSpeed *= 2f;
        }

        if(randomNumber == 2)
        {
            bulletMoveSpeed *= 3f;
        }
        if(randomNumber == 3)
        {
            bulletMoveSpeed *= 4f;
        }
    }
}
