using UnityEngine;

/// <summary>
/// Holds links to the neighbouring background objects and has no behaviour of its own.
/// </summary>
public class Background : MonoBehaviour {

	public GameObject nextBackground;
	public GameObject prevBackground;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
