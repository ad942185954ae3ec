using UnityEngine;

public class LookAt : MonoBehaviour
{
	public Transform[] targets;
	public int index;

	// Turns to face the current target; stops and pickups move index on to the next one.
	void Update()
	{
		if(index < targets.Length)
		{
			transform.LookAt(targets[index].position);
		}
	}
}
