/*
 * Steers an object along a looping list of waypoints: each frame it turns toward the current point
 * and moves forward until it is within three units, then it targets the next point.
 */
using UnityEngine;

public class SU_EnemyWaypointScript : MonoBehaviour {
	
	public Transform [] waypoints;
	public int waypointID = 0;
	public float speed;
	public bool myCamera;
	public float sensitivity;
	
	
	
	void Start () {
		
	}

	void Update () {

		if (gameObject.GetComponent<Animator>() != null) {
			GetComponent<Animator>().SetFloat("speed", 0.3f);
		}
		
		// Once the index has passed the last waypoint it goes back to 0, so the route repeats.
		if(waypointID == waypoints.GetLength(0)){
			waypointID = 0;
		}
			
		
		if(Vector3.Distance(waypoints[waypointID].transform.position,transform.position) > 3 ){
			
			Vector3 targetDir = waypoints[waypointID].transform.position - transform.position;
			
			if(myCamera){
				
				// The blend factor applies per frame, so a larger sensitivity turns the object
				// faster.
				transform.localRotation = Quaternion.Slerp(transform.localRotation,Quaternion.LookRotation(targetDir),sensitivity);	
			}else{
				
				transform.localRotation = Quaternion.Slerp(transform.localRotation,Quaternion.LookRotation(targetDir),0.1f);
			}
			gameObject.transform.Translate(0, 0, speed * Time.deltaTime);
			
		}else{
			
			waypointID++;
		}
	}
}
