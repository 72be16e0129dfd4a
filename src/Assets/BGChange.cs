using UnityEngine;

public class BGChange : MonoBehaviour {
	SpriteRenderer mySprite;
	// Use this for initialization
	void Start () {
		mySprite = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {

	}
}
