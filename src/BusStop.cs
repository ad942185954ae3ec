/*
 * A stop where the player's bus waits. Staying in the trigger sends the waiting students toward
 * the bus. When studentsAtStop is zero, the stop lowers the school's stopsLeft, updates the
 * on-screen count and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class BusStop : MonoBehaviour
{
	public bool busEnter; 
	public int studentsAtStop;

	public GameObject[] arow;

	public GameObject[] studentsMesh;
	void Start()
	{
		busEnter = false;
		GameObject.Find("StopsLeftText").GetComponent<Text>().text = GameObject.Find("School").GetComponent<BusManager>().stopsLeft.ToString();
	}

	void OnTriggerStay(Collider collide)
	{
		if(collide.gameObject.tag == "Player")
		{		
				// busEnter limits this to one run. Drag 1000 holds the player still while students
				// board, and is set only if studentsMesh has entries.
				if(!busEnter)
				{
					foreach(GameObject go in studentsMesh)
						{
							go.GetComponent<StudentEnterBus>().enabled = true;
							collide.gameObject.rigidbody.drag = 1000;
						}
						busEnter = true;
				}

				if(studentsAtStop == 0)
				{
				GameObject.Find("School").GetComponent<BusManager>().stopsLeft--;
				GameObject.Find("StopsLeftText").GetComponent<Text>().text = GameObject.Find("School").GetComponent<BusManager>().stopsLeft.ToString();
				this.gameObject.SetActive(false);
				foreach(GameObject go in arow)
				{
					go.GetComponent<LookAt>().index += 1;
				}
				// Restoring low drag lets the player drive on.
				collide.gameObject.rigidbody.drag = 0.1f;
			}
		}
		
		
	}
	void OnTriggerEnter(Collider collide)
	{
		if(collide.gameObject.tag == "Player")
		{		}
	}

	void Update()
	{
		
	}	
}
