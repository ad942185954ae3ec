// Stand-in for the bus's vehicle physics, an asset not in this part: each physics step the bus's
// velocity is its forward direction times the gear (UIController.gearNo) times its top speed, and
// zero while UIController.isBraking.
using UnityEngine;

public class BusVehicle : MonoBehaviour
{
	public float topSpeed = 10;

	void FixedUpdate()
	{
		UIController controls = GameObject.Find("UIController").GetComponent<UIController>();
		gameObject.rigidbody.velocity = controls.isBraking ? Vector3.zero : transform.forward * controls.gearNo * topSpeed;
	}
}
