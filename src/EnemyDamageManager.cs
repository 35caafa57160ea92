using UnityEngine;
using System.Collections;

public class EnemyDamageManager : MonoBehaviour
{
	public GameObject parent;
	public GameObject explosion;
	int health=100;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Bullet") {
			// Each bullet removes 20, so the fifth hit brings health to 0 and destroys the car.
			health -= 20;
			if (health == 0) {
				DestroyCar ();
			}
		}
	}
	public void DestroyCar()
	{
		Instantiate (explosion, gameObject.transform.position, gameObject.transform.rotation);
		// Stops the path movement before the two-second delay so the wreck stays where it
		// exploded.
		parent.GetComponent<SWS.splineMove> ().Pause (0);
		StartCoroutine (FinishCar ());
	}
	IEnumerator FinishCar()
	{
		yield return new WaitForSeconds(2f);
		Destroy (parent);
	}
}
