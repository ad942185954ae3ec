/*
 * Walks a student toward the scene object named Door each frame. When a Player-tagged collider
 * touches the student, the student is hidden, the school's picked-up count goes up, its stop's
 * waiting count goes down and the on-screen total is refreshed.
 */
using UnityEngine;
using UnityEngine.UI;

public class StudentEnterBus : MonoBehaviour {

	public float walkSpeed;
	public bool inBus;
	public GameObject StopNo;

	// Use this for initialization
	void Start () {
		// Levels 1, 3 and 5 play the legacy walk animation, while levels 2, 4 and 6 set an
		// Animator speed parameter instead.
		if(Application.loadedLevel==1)
		{
			animation.Play("walk");			
		}
		if(Application.loadedLevel==3)
		{
			animation.Play("walk");			
		}
		if(Application.loadedLevel==2)
		{
			gameObject.GetComponent<Animator>().SetFloat("speed", 0.3f);		
		}
		if(Application.loadedLevel==4)
		{
			gameObject.GetComponent<Animator>().SetFloat("speed", 0.3f);		
		}
		if(Application.loadedLevel==5)
		{
			animation.Play("walk");			
		}
		if(Application.loadedLevel==6)
		{
			gameObject.GetComponent<Animator>().SetFloat("speed", 0.3f);		
		}
	}

	// update for the movement
	void Update () {
		transform.LookAt (GameObject.Find( "Door" ).transform.position);
		transform.Translate(0, 0, walkSpeed * Time.deltaTime);
	}
	// collider with the player to get in the bus
	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag == "Player") {
			GameObject.Find("Arrow").GetComponent<AudioSource>().Play();
			gameObject.SetActive(false);
			GameObject.Find("School").GetComponent<BusManager>().StudentsPicked++;
			inBus = true;
			// StopNo must hold a BusStop component, because its waiting count is lowered each time
			// a student boards.
			StopNo.GetComponent<BusStop>().studentsAtStop--;
			GameObject.Find ("StudentsPickedText").GetComponent<Text>().text = GameObject.Find ("School").GetComponent<BusManager>().StudentsPicked.ToString();
		}

	}
}
