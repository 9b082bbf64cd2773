using UnityEngine;

/// <summary>
/// Title scenery that moves across the screen, respawns off the far side at a random offset, and
/// after every third crossing slows down and stops.
/// </summary>
public class TitleScript : MonoBehaviour
{
    public float speed = 10.0f;
    public float initSpeed = 10.0f;
    public bool goingLeftOrRight;
    private Vector3 position = new Vector3();
    private int numCrossings = 0;
    private bool isStopped = false;
	// Use this for initialization
	void Start ()
    {
        position = transform.position;
        if (goingLeftOrRight)
            speed = speed * -1;
        // initSpeed is overwritten with the signed speed, so the inspector value is ignored.
        initSpeed = speed;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Slows in proportion to the distance from x = -8, e.g. at x = 17 speed is half of
        // initSpeed; it stops once speed is below 1 either way.
        if(!isStopped && numCrossings > 0 && numCrossings % 3 == 0)
        {
            float delta = Mathf.Abs(position.x + 8);
            speed = initSpeed * (delta/50);
            if(Mathf.Abs(speed) < 1)
            {
                speed = 0;
                isStopped = true;
            }
        }

        position.x += Time.deltaTime * speed;
        if(goingLeftOrRight)
        {
            if(position.x < -25)
            {
                // Respawns 30 to 40 units beyond the opposite edge so entries are staggered.
                position.x =  30 + Random.value * 10;
                numCrossings++;
            }
        }
        else
        {
            if (position.x > 25)
            {
                position.x = -30 - Random.value * 10; ;
                numCrossings++;
            }
        }
        transform.position = position;
	}
}
