using UnityEngine;

/// <summary>
/// Moves the camera toward the player with speed proportional to the distance, plus manual
/// horizontal panning.
/// </summary>
public class PlayerCamTrackerScript : MonoBehaviour
{
    public GameObject playerBody;
    public float minProximity = 0.2f;
    public float trackSpeedFactor = 0.85f;
    public float manualSpeed = 20.0f;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Compares squared distance, so minProximity 0.2 means a distance of about 0.45 units.
        if((playerBody.transform.position - transform.position).sqrMagnitude > minProximity)
        {
            //do a lerp move towards player body
            Vector3 camPos = transform.position;

            // Covers trackSpeedFactor times the gap per second; at 0.85, a 10-unit gap closes at
            // 8.5 units/s at first.
            camPos += (playerBody.transform.position - transform.position) * trackSpeedFactor * Time.deltaTime;
            transform.position = camPos;
        }

        //for free move
        float x = Input.GetAxis("Horizontal") * manualSpeed;
        x *= Time.deltaTime;

        // Manual pan applies every frame even while tracking, in the camera's local x.
        transform.Translate(x, 0, 0);
    }
}
