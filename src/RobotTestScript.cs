/*
 * Pushes the robot's Rigidbody around with the arrow keys and jumps it with Space.
 */
using UnityEngine;

public class RobotTestScript : MonoBehaviour 
{
    public GameObject robotBody;
    public float maxForce = 1000;
    public float maxJumpForce = 1000;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The else-if chain applies at most one force per frame, in the priority left, right, up,
        // down, Space, so holding two keys moves in only the earlier direction. Each force is
        // scaled by the frame time, and every push writes a log line.
        if(Input.GetKey(KeyCode.LeftArrow))
        {
            Debug.Log("Force applied");
            robotBody.GetComponent<Rigidbody>().AddForce(maxForce * Time.deltaTime * Vector3.left);
        }
        else if(Input.GetKey(KeyCode.RightArrow))
        {
            Debug.Log("Force applied");
            robotBody.GetComponent<Rigidbody>().AddForce(maxForce * Time.deltaTime * Vector3.right);
        }
        else if(Input.GetKey(KeyCode.UpArrow))
        {
            Debug.Log("Force applied");
            robotBody.GetComponent<Rigidbody>().AddForce(maxForce * Time.deltaTime * Vector3.forward);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            Debug.Log("Force applied");
            robotBody.GetComponent<Rigidbody>().AddForce(maxForce * Time.deltaTime * Vector3.back);
        }
        else if(Input.GetKey(KeyCode.Space))
        {
            Debug.Log("Force applied");
            robotBody.GetComponent<Rigidbody>().AddForce(maxJumpForce * Time.deltaTime * Vector3.up);
        }
	}
}
