/*
 * Joins a rope-tagged object to this body with a FixedJoint on first contact, advancing the guide
 * arrows and running the Basket's colour tween. DropCan removes all joints, restores the Basket
 * colour and allows pickup again after a short delay.
 */
using UnityEngine;
using System.Collections;

public class CanPickup : MonoBehaviour
{
	private FixedJoint canJoint;

	private GameObject attachedCan;
	private bool canIndicate = false;
	private GameObject Basket;

	public GameObject[] arow;

	public bool ispick = false;

	Color originalColor;
	// Use this for initialization
	void Start ()
	{
		ispick = false;
		Basket = GameObject.Find("Basket");
		originalColor = Basket.renderer.material.color;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(canIndicate)
		{
			Basket.GetComponent<TweenColor>().enabled = true;
		}
	}

	void OnCollisionEnter(Collision coll)
	{
		// ispick stops a second joint being added while something is already attached.
		if(coll.gameObject.tag == "rope" && ispick == false)
		{
			foreach(GameObject go in arow)
			{
				go.GetComponent<LookAt>().index += 1;
			}
			attachedCan = coll.gameObject;
			canJoint = this.gameObject.AddComponent<FixedJoint>();
			canJoint.connectedBody = coll.gameObject.rigidbody;
			canIndicate = true;
			ispick = true;
		}
		
	}
	public void DropCan()
	{
		foreach(FixedJoint c in this.gameObject.GetComponents<FixedJoint>())
		{
			
			Destroy(c);
		}
		canIndicate = false;
		Basket.GetComponent<TweenColor>().enabled = false;
		Basket.renderer.material.color = originalColor;
		
		
		StartCoroutine("changeBool");
	}

	IEnumerator changeBool()
	{
		// The 0.1 s wait keeps pickup blocked briefly after dropping, so a collision in that
		// window does not reattach.
		yield return new WaitForSeconds(0.1f);
		ispick = false;
	}
}
