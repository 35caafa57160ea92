/*
 * Chains sibling checkpoints under one parent: leaving a checkpoint turns on the group's first two
 * children, aims the car's arrow_pointer at them and destroys itself, while reaching
 * FinalCheckpoint stops the car and loads scene 3 after two seconds.
 */
using UnityEngine;
using System.Collections;

public class Checkpoint : MonoBehaviour
{
	GameObject checkPointsGroup;
	// Use this for initialization
	void Start ()
	{
		checkPointsGroup = transform.parent.gameObject;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	private void OnTriggerEnter(Collider col)
	{
		if(gameObject.name=="FinalCheckpoint"){
			FindObjectOfType<RCCCarControllerV2> ().gameObject.GetComponent<RCCCarControllerV2>().enabled=false;
			StartCoroutine (levelEnded ());
		}
	}
	private void OnTriggerExit(Collider col)
	{
		int count=0;
		foreach (Transform child in checkPointsGroup.transform) {
			// Only the first two children get past this check, so the arrow is left aimed at the
			// last one set, child 1.
			if (count > 1) {
				continue;
			}
			count++;
			child.gameObject.SetActive (true);
			GameObject car = FindObjectOfType<RCCCarControllerV2> ().gameObject;
			foreach (Transform child1 in car.transform) {
				if (child1.gameObject.name == "arrow_pointer") {
					child1.gameObject.GetComponent<LookAtTargetController> ().Target = child;
				}
			}
		}
		Destroy(gameObject);
	}
	IEnumerator levelEnded ()
	{
		yield return new WaitForSeconds (2);
		Application.LoadLevel(3);
	}
}
