using UnityEngine;

public class FixResolution : MonoBehaviour
{
	public int width;
	public int height;
	
	// Use this for initialization
	private void Start ()
	{
		// Applied once at startup, always windowed, using the width and height set in the
		// inspector.
		Screen.SetResolution (width, height, false);
	}
	
	// Update is called once per frame
	private void Update ()
	{
	
	}
} // End of class
