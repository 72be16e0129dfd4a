/*
 * Once isON is set, fades the sprite's color from colorPurple toward colorGreen over about one
 * second and keeps applying it every frame.
 */
using UnityEngine;

public class Boss4ZoneGreenToPurple : MonoBehaviour
{
	private SpriteRenderer mySprite;
	public bool isON;
	public Color colorGreen = new Color(0, 168, 0, 255);
	public Color colorPurple = new Color(220, 0, 255, 255);
	public Color lerpedColor;
	private float onTimer;

	// Use this for initialization
	void Start()
	{
		mySprite = GetComponent<SpriteRenderer>();
	}

	// Update is called once per frame
	void Update() 
	{
		//**開始後逐漸變色
		if (isON == true)
		{
			onTimer += Time.deltaTime;
			// Color.Lerp clamps its factor to 1, so once onTimer passes one second the color stays
			// at colorGreen.
			lerpedColor = Color.Lerp(colorPurple, colorGreen, onTimer);

			mySprite.color = lerpedColor;
		}
	}

}
