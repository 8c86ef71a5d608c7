// Stand-in for the car controller (RCCCarControllerV2): a plain component with the brake input
// that the scripts read and reset; there are no vehicle physics.
using UnityEngine;

public class RCCCarControllerV2 : Component
{
	public float brakeInput;
}
