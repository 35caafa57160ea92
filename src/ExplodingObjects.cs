using UnityEngine;

public class ExplodingObjects : MonoBehaviour
{
	public GameObject explosion;
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	public void OnCollisionEnter(Collision col)
	{
		Debug.Log (col.gameObject.tag);
		Debug.Log (col.gameObject.name);
		// Only these two named cars set off the explosion. Other collisions are only logged.
		if (col.gameObject.name=="car_slicer" || col.gameObject.name=="car_junker") {
			Debug.Log("col");
			Instantiate (explosion,transform.position,transform.rotation);
			Destroy (gameObject);
		}
	}
}
