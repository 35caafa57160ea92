using UnityEngine;

public class Rotator : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Turns 0.5 degrees per frame, so speed follows frame rate: 30 degrees a second at 60 fps.
		transform.Rotate(0f, 0.5f, 0f);
	}
}
