/*
 * Tracks the player car's health from 100, losing 1 for each EnemyBullet trigger;
 * MainGameUIManager displays the value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerDamage : MonoBehaviour
{
	public GameObject explosion;
	[HideInInspector]
	public int playerHealth=100;

	private void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "EnemyBullet") {
			Debug.Log ("hit");
			playerHealth -= 1;

			// Only the exact hit that reaches 0, the hundredth, triggers the explosion and then
			// scene 4 two seconds later; later hits take health below 0.
			if (playerHealth == 0) {
				MovetoDestroy ();
			}
		}
	}
	public void MovetoDestroy()
	{
		Instantiate (explosion, gameObject.transform.position, gameObject.transform.rotation);
		StartCoroutine (DestroyCar ());
	}
	IEnumerator DestroyCar()
	{
		yield return new WaitForSeconds(2f);
		Application.LoadLevel (4);
	}
}
