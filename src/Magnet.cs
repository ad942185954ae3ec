/*
 * Attaches this object to the first object tagged rope that it hits, using a stiff SpringJoint to
 * that object's Rigidbody; magnetOn then stops any later rope contact from adding another joint.
 */
using UnityEngine;

public class Magnet : MonoBehaviour 
{
    public bool magnetOn;

	// Use this for initialization
	void Start () {
        magnetOn = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}



    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "rope")
        {
            Debug.Log("working;");
            if (!magnetOn)
            {
                this.gameObject.AddComponent<SpringJoint>().connectedBody = collision.rigidbody;

                magnetOn = true; 
                this.gameObject.GetComponent<SpringJoint>().spring = 1000;
                // A spring of 1000 with zero min and max distance leaves no slack, so the joint
                // pulls the two bodies toward each other's anchors.
                this.gameObject.GetComponent<SpringJoint>().minDistance = 0;
                this.gameObject.GetComponent<SpringJoint>().maxDistance = 0;
                this.gameObject.GetComponent<SpringJoint>().enableCollision = true;
            }
         }
    }

}
