/*
 * Smoothly follows a target plus an offset. On each physics step, while EnableFollow is on, it
 * moves a fixed fraction of the remaining distance.
 */
using UnityEngine;

public class ControlCamera : MonoBehaviour
{
    public GameObject Target;
    public Vector3 Offset;
    float targetOrtho;
    public float SmoothSpeed = 0.125f;
    public bool EnableFollow = true;
    // Start is called before the first frame update
    void Start()
    { 
        targetOrtho = Camera.main.orthographicSize;
    }
    private void FixedUpdate()
    {
        if (EnableFollow)
        {
            Vector3 desirePosition = Target.transform.position + Offset;
            // The fraction is per physics step and not scaled by time: with SmoothSpeed 0.125, an
            // 8-unit gap shrinks to 7 on this step.
            Vector3 smoothPosition = Vector3.Lerp(transform.position, desirePosition, SmoothSpeed);
            transform.position = smoothPosition;
        }
    }
}
