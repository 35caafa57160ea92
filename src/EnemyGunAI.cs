/*
 * Makes the parent turret aim and fire at the player car while the car's Body collider is inside
 * this trigger, turning aiming on when it enters and off when it leaves.
 */
using UnityEngine;

public class EnemyGunAI : MonoBehaviour
{
	[HideInInspector]
	public GameObject player;
	bool activateGun;
	// Use this for initialization
	void Start ()
	{
		// Needs GameLogic.Start to have set _playerCar before this runs.
		player = GameObject.Find ("ScriptManager").GetComponent <GameLogic> ()._playerCar.gameObject;

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (activateGun) {
			GetComponentInParent<LookAtTargetController> ().Target=player.transform;
			GetComponentInParent <WeaponController> ().LaunchWeapon ();
		} else if (!activateGun) {
			return;
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Body") {
			activateGun = true;
			GetComponentInParent<LookAtTargetController> ().enabled=true;

		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "Body") {
			activateGun = false;
			GetComponentInParent<LookAtTargetController> ().enabled=false;
		}
	}
}
