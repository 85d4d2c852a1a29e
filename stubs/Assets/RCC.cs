// Stand-in for the car-controller asset the scripts use (RCC): the match camera's controller, the
// car's engine and the menu's car chooser, with only the members the game calls.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
}

public class RCCCarControllerV2 : MonoBehaviour
{
	public float engineTorque;
}

public class RCCCarChange : MonoBehaviour
{
	// The car shown in the showroom, set by its arrows.
	public int activeObjectIdx;

	// Hands the shown car to the match: GameManger spawns playerCar[Difficulty.CarIndex].
	public void SelectCar ()
	{
		Difficulty.CarIndex = activeObjectIdx;
	}
}
