using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so this component adds no per-frame behaviour.
/// </summary>
public class DeleteS6_Part2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
