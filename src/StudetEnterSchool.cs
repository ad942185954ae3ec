/*
 * Moves a student straight toward the assigned school transform every frame, re-aiming before each
 * forward step, after choosing the walk animation by level number.
 */
using UnityEngine;

public class StudetEnterSchool : MonoBehaviour {

	public Transform school;
	public float speed;

	// Use this for initialization
	void Start () {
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
	
	// Update is called once per frame
	// update for the movement
	void Update () {
		// Aiming first makes the forward translation head straight at the school.
		transform.LookAt (school.transform.position);
		transform.Translate(0, 0, speed * Time.deltaTime);
	}
}
