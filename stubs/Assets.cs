// Stand-ins for the outside assets the scripts use: the car physics package (RCC), the weapon and
// look-at scripts, the spline path mover (SWS), and the mobile and game-backend SDKs, of which only
// the namespaces are named. They hold the state the scripts set, so a run can see it.
using UnityEngine;

// The car physics controller; the scripts only turn it off.
public class RCCCarControllerV2 : MonoBehaviour { }

// The car's follow camera.
public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
	public bool isMovingCameraButtonPressed;
	public float distance = 6;
	public float height = 2;
}

public class LookAtTargetController : MonoBehaviour
{
	public Transform Target;
}

// Counts the shots fired.
public class WeaponController : MonoBehaviour
{
	public int shots;

	public void LaunchWeapon ()
	{
		shots++;
	}
}

namespace SWS
{
	// Moves a car along its path; Pause stops it there.
	public class splineMove : MonoBehaviour
	{
		public bool paused;

		public void Pause (float seconds)
		{
			paused = true;
		}
	}
}

namespace EasyMobile { }
namespace GameSparks.Api.Requests { }
namespace GameSparks.Api.Responses { }
