/*
 * Two halves close in from above and below and start the mini-boss when they meet. ForStartUse
 * shows the sprite and sets isON, and Update then moves S8_MiniBossUnder up and S8_MiniBossTop
 * down at moveSpeed. On contact, each half destroys itself.
 */
using UnityEngine;

public class S8_MiniBossStart : MonoBehaviour {

    private Rigidbody2D mybody;
    private SpriteRenderer mySprite;
    public GameObject s8_MiniBoss;

    public bool isON;
    public float moveSpeed;

    void Start () {
        mybody = GetComponent<Rigidbody2D>();
        mySprite = GetComponent<SpriteRenderer>();
    }
	
	void Update () {
        if (isON)
        {
            if(name == "S8_MiniBossUnder")
            {
                mybody.velocity = new Vector2(0, moveSpeed);
            }
            else if(name == "S8_MiniBossTop")
            {
                mybody.velocity = new Vector2(0, -moveSpeed);
            }
        }
    }

    public void ForStartUse()
    {
        mySprite.enabled = true;
        isON = true;
    }

    void OnTriggerEnter2D(Collider2D ifTouch)
    {
        if( (name == "S8_MiniBossTop" && ifTouch.name == "S8_MiniBossUnder")
            || (name == "S8_MiniBossUnder" && ifTouch.name == "S8_MiniBossTop") )
        {
            // Only the top half calls ForBossStartUse, so the mini-boss starts once even though
            // both halves detect the contact.
            if(name == "S8_MiniBossTop")
            {
                s8_MiniBoss.GetComponent<S8_MiniBoss>().ForBossStartUse();
            }
            Destroy(gameObject);
        }
    }
}
