/*
 * Makes the camera follow its target vertically with damping, only while the target's y is between
 * 0 and 20, and keeps the camera's x fixed at 0.
 */
using UnityEngine;

public class SmoothCamera2D : MonoBehaviour
{

    public Transform target;
    public float dampTime = 0.15f;
    private Vector3 velocity = Vector3.zero;

    void Update()
    {
        if (target)
        {
            if (target.position.y > 0)
            {
                if (target.position.y < 20)
                {
                    Vector3 point = GetComponent<Camera>().WorldToViewportPoint(target.position);
                    // World-space offset from the view centre to the target, measured at the
                    // target's depth; for example, a target at y 5 with the centre at y 3 gives 2
                    // upward.
                    Vector3 delta = target.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
                    Vector3 destination = transform.position + delta;
                    transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
                    transform.position = new Vector3(0, transform.position.y, transform.position.z);
                }
            }
        }
    }
}
