/*
 * Ends a level at the school. Bus stops lower stopsLeft. Once it reaches zero, a player moving
 * slower than 1.5 inside this trigger switches to the end camera, sends the students in and starts
 * the GameManager's LevelComplete coroutine.
 */
using UnityEngine;

public class BusManager : MonoBehaviour
{
	public int StudentsPicked; 
	public int StudentRequired; 

	public int stopsLeft;

	public GameObject[] studentsMesh;

	public GameObject endcamera; 

	public bool isEntering;

	void Start()
	{
		endcamera.SetActive(false);
		// Levels 1 to 6 each start with one stop; any other level keeps the inspector value.
		if(Application.loadedLevel == 1 )
		{
			stopsLeft = 1;
		}
		if(Application.loadedLevel == 2 )
		{
			stopsLeft = 1;
		}
		if(Application.loadedLevel == 3 )
		{
			stopsLeft = 1;
		}
		if(Application.loadedLevel == 4 )
		{
			stopsLeft = 1;
		}
		if(Application.loadedLevel == 5 )
		{
			stopsLeft = 1;
		}
		if(Application.loadedLevel == 6 )
		{
			stopsLeft = 1;
		}
	}

	
	void OnTriggerStay(Collider collide)
	{
		if(collide.gameObject.tag == "Player")
		{		
			if(collide.gameObject.rigidbody.velocity.magnitude < 1.5 && stopsLeft == 0 && this.gameObject.collider.enabled)
			{
				 GameObject.FindGameObjectWithTag("MainCamera").SetActive(false);
				 endcamera.SetActive(true);
				 foreach(GameObject go in studentsMesh)
				 {
				 	go.SetActive(true);
				 	go.GetComponent<StudetEnterSchool>().enabled = true;
				 }
				 GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelComplete");
				 // Disabling the collider fails the check above on later frames, so the ending
				 // runs once.
				 this.gameObject.collider.enabled = false;
			}
		}		
	}

	
	void OnTriggerExit(Collider collide)
	{

	}

	void OnTriggerEnter(Collider collider)
	{

	}
	void FixedUpdate()
	{

	}
}
