/*
 * Moves a car along its lane at a per-lane speed, wrapping it across a 50-unit strip, and turns
 * two touching cars into physics bodies that get knocked away.
 */
using UnityEngine;

public class CarScript : MonoBehaviour {
	public Vector3 speed;
	public bool goingLeftOrRight;
	public int laneId;
	Rigidbody rigBody;
	Vector3 position;

	// Use this for initialization
	void Start () {
		rigBody = this.gameObject.GetComponent<Rigidbody>();
		position = this.transform.position;
		// Needs an object named Scripts with LaneSpeeds whose array holds an entry for laneId; the
		// flag below flips the sign to set direction.
		speed.x = GameObject.Find("Scripts").GetComponent<LaneSpeeds>().LaneSpeedArray[laneId];
		if (goingLeftOrRight) {
			speed.x *= -1;
		}
	}
	void OnCollisionEnter(Collision other)
	{
	}
	void OnTriggerEnter(Collider other) 
	{
		// Only cars still moved by script react, so each car is knocked loose at most once.
		if(rigBody.isKinematic) 
		{
			if(other.gameObject.GetComponent<CarScript>() != null)
			{
				rigBody.isKinematic = false;
				rigBody.useGravity = true;
				rigBody.AddForce(this.gameObject.GetComponent<CarScript>().speed*10.55f*(Random.value + 1f));
				rigBody.AddTorque(this.gameObject.GetComponent<CarScript>().speed*10.55f*(Random.value + 1f));
				GetComponent<BoxCollider>().isTrigger = false;
				
				Rigidbody r_o_other = other.gameObject.GetComponent<Rigidbody>();
				if(r_o_other != null) {
					r_o_other.isKinematic = false;
					r_o_other.useGravity = true;
					other.gameObject.GetComponent<BoxCollider>().isTrigger = false;
					r_o_other.AddForce(other.gameObject.GetComponent<CarScript>().speed*10.55f*(Random.value + 1f));
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (rigBody.isKinematic) {
			position += Time.deltaTime * speed;
			if (goingLeftOrRight) {
				// Wraps by 50 units: x = -25.3 becomes 24.7.
				if (position.x < -25) {
					position.x += 50;
				}
			} else if (position.x > 25) {
				position.x -= 50;
			}
			transform.position = position;
		}
		
	}
}
