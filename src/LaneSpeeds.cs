using UnityEngine;

public class LaneSpeeds : MonoBehaviour
{

    /// <summary>
    /// Read by other scripts; this one has no behaviour.
    /// </summary>
    public float[] LaneSpeedArray;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
