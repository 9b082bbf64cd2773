/*
 * Each frame, places this object at the target's position plus a fixed world-space offset,
 * ignoring rotation.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class FollowTarget : MonoBehaviour
    {
        public Transform target;
        public Vector3 offset = new Vector3(0f, 7.5f, 0f);


        private void LateUpdate()
        {
            // LateUpdate runs after every Update, so this uses the target's final position for the
            // frame.
            transform.position = target.position + offset;
        }
    }
}
