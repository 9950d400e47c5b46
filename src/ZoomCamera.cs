/*
 * Controls the main camera's position and orthographic size near three tree checkpoints and during
 * the bonfire ending. While a checkpoint flag set by TriggerEviltree is on, it measures the
 * flame's distance to that checkpoint. Within 7 units it turns off ControlCamera's follow, and A
 * or D pull the camera toward the checkpoint. Farther out, A and D widen or narrow the view. When
 * onBonfireEnter sets ZoomOut, it disables ControlCamera, drifts toward the bonfire and widens the
 * view toward size 20.
 */
using UnityEngine;

public class ZoomCamera : MonoBehaviour
{
    /// <summary>
    /// The goal for the orthographic size, shared by all zoom paths. Each path moves it, then the
    /// camera size eases toward it by smoothSpeedIn per second.
    /// </summary>
    float targetOrtho;
    float targetOrthoO;
    public bool ZoomIn;
    public bool ZoomOut;
    public GameObject Checkpoint1;
    public GameObject Checkpoint2;
    public GameObject Checkpoint3;
    public GameObject target;
    public GameObject fiammella;

    // Zoom in
    float zoomSpeed = 1;
    public float smoothSpeedIn = 2;
    float minOrthoIn = 1.0f;
    float maxOrthoIn = 20f;
    float scrollIn = 0.01f;

    // Zoom Out
    float ZoomSpeedO = 1;
    public float smoothSpeedOut = 2;
    float minOrthoO = 1.0f;
    float maxOrthoO = 20f;
    float scrollOut = 0.01f;
    float DistanzaPre = 11;

    public GameObject Bonfire;

    public bool FirstTriggerCheckpoint;
    public bool SecondTriggerCheckpoint;
    public bool ThirdTriggerCheckpoint;

    // Start is called before the first frame update
    void Start()
    {
        targetOrtho = Camera.main.orthographicSize;
        // minOrthoO becomes the starting size, so zooming in never goes below the view the scene
        // began with.
        minOrthoO = Camera.main.orthographicSize;

    }

    // Update is called once per frame
    void Update()
    {
        if (ZoomOut)
        {
            // Disabled every frame so its FixedUpdate follow does not pull against the drift
            // toward the bonfire.
            GetComponent<ControlCamera>().enabled = false;
            // Each frame closes 0.2·deltaTime of the remaining gap to the bonfire, keeping the
            // camera's own z.
            transform.position = Vector3.Lerp(transform.position, new Vector3(Bonfire.transform.position.x, Bonfire.transform.position.y, transform.position.z), 0.2f * Time.deltaTime);

            // scrollOut turns negative and keeps falling, so the subtraction below grows the
            // target. From 0.01 it becomes -0.09, then -0.19, adding 0.09, then 0.19, until the
            // clamp stops the target at 20.
            scrollOut -= 0.1f;

            if (scrollOut != 0.0)
            {
                targetOrtho -= scrollOut * zoomSpeed;
                targetOrtho = Mathf.Clamp(targetOrtho, minOrthoO, maxOrthoO);
            }

            Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, targetOrtho, smoothSpeedIn * Time.deltaTime);
        }

        // TriggerEviltree raises only one checkpoint flag at a time, so normally only one of these
        // three blocks runs.
        if (FirstTriggerCheckpoint)
        {
            float Distanza = Vector2.Distance(Checkpoint1.transform.position, fiammella.transform.position);

            // Same 7-unit threshold the zoom functions use, so follow turns off exactly when they
            // switch to panning.
            if (Distanza < 7)
            {
                Camera.main.GetComponent<ControlCamera>().EnableFollow = false;
            }
            else
            {
                Camera.main.GetComponent<ControlCamera>().EnableFollow = true;
            }
           
            // For the first checkpoint, A widens and D narrows the view; the second and third
            // checkpoints use the opposite keys.
            if (Input.GetKey(KeyCode.A))
            {
                ZoomOutFunction(Distanza, Checkpoint1);
            }
            if (Input.GetKey(KeyCode.D))
            {
                ZoomInFunction(Distanza, Checkpoint1);
            }
        }
        //Second Checkpoint
        if (SecondTriggerCheckpoint)
        {
            float Distanza = Vector2.Distance(Checkpoint2.transform.position, fiammella.transform.position);

            if (Distanza < 7)
            {
                Camera.main.GetComponent<ControlCamera>().EnableFollow = false;
            }
            else
            {
                Camera.main.GetComponent<ControlCamera>().EnableFollow = true;
            }
            if (Input.GetKey(KeyCode.A))
            {
                ZoomInFunction(Distanza, Checkpoint2);
            }
            if (Input.GetKey(KeyCode.D))
            {
                ZoomOutFunction(Distanza, Checkpoint2);
            }
        }
        //Third Checkpoint
        if (ThirdTriggerCheckpoint)
        {
            float Distanza = Vector2.Distance(Checkpoint3.transform.position, fiammella.transform.position);

            if (Distanza < 7)
            {
                Camera.main.GetComponent<ControlCamera>().EnableFollow = false;
            }
            else
            {
                Camera.main.GetComponent<ControlCamera>().EnableFollow = true;
            }
            if (Input.GetKey(KeyCode.A))
            {
                ZoomInFunction(Distanza, Checkpoint3);
            }
            if (Input.GetKey(KeyCode.D))
            {
                ZoomOutFunction(Distanza, Checkpoint3);
            }
        }
    }

    /// <summary>
    /// A 3D trigger callback; it only logs the distance from target to flame.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("CAMERA");

        float Distanza = Vector2.Distance(target.transform.position, fiammella.transform.position);

        Debug.Log(Distanza);
    }

    public void TryZoom()
    {
        
        float Distanza = Vector2.Distance(target.transform.position, fiammella.transform.position);
        Debug.Log(Distanza + "FSMKFMDKS");

        // The goal (size - distance) * 0.1 is not clamped, unlike the other paths. For example,
        // size 5 and distance 3 give a goal of 0.2, which the size approaches by smoothSpeedIn *
        // deltaTime per call.
        Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, (Camera.main.orthographicSize - Distanza) * 0.1f, smoothSpeedIn * Time.deltaTime);
        
    }

    public void ZoomInFunction(float Distance, GameObject target)
    {
        if (Distance < 7)
        {
            // Only x and y follow the checkpoint, and z is set to -1. With smoothSpeedIn 2 at 60
            // fps, each frame closes about 3.3% of the gap.
            Camera.main.transform.position = Vector3.Lerp(new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -1), new Vector3(target.transform.position.x, target.transform.position.y, -1), smoothSpeedIn * Time.deltaTime);
        }
        else
        {
            // If scrollOut still holds its initial 0.01, this makes it exactly 0 and the target is
            // not changed this call. Later calls make it negative, so the check passes.
            scrollOut -= 0.01f;

            if (scrollOut != 0.0)
            {
                // Shrinks the target by the full distance each call, down to the starting size: at
                // distance 10 it falls 10 per frame until the clamp holds it.
                targetOrtho -= Distance * zoomSpeed;
                targetOrtho = Mathf.Clamp(targetOrtho, minOrthoO, maxOrthoO);
            }

            Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, targetOrtho, smoothSpeedIn * Time.deltaTime);
        }
    }

    public void ZoomOutFunction(float Distance, GameObject target)
    {
        if (Distance < 7)
        {
            Camera.main.transform.position = Vector3.Lerp(new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -1), new Vector3(target.transform.position.x, target.transform.position.y, -1), smoothSpeedIn * Time.deltaTime);
        }
        else
        {
            scrollOut -= 0.01f;

            if (scrollOut != 0.0)
            {
                // Grows the target by the full distance each call, up to 20; the visible size then
                // follows at smoothSpeedIn per second.
                targetOrtho += Distance * zoomSpeed;
                targetOrtho = Mathf.Clamp(targetOrtho, minOrthoO, maxOrthoO);
            }

            Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, targetOrtho, smoothSpeedIn * Time.deltaTime);
            DistanzaPre = Distance;
        }
    }
}
