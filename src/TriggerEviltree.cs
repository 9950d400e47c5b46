/*
 * Sits on each tree trigger. Entering it turns the main camera's ZoomCamera on and tells it which
 * of three checkpoints is active, chosen by this object's name. While ZoomCamera is off, Update
 * eases the orthographic size back to the value read in Start, at 2 units per second.
 */
using UnityEngine;

public class TriggerEviltree : MonoBehaviour
{
    private Vector3 startCamera;
    private float ortho;
    private bool triggerFirst = true;
    // Start is called before the first frame update
    void Start()
    {
        Camera.main.GetComponent<ZoomCamera>().enabled = false;
        ortho = Camera.main.orthographicSize;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // triggerFirst is true on the first entry, so ZoomCamera is turned on. Entering again
        // while it is still on turns it off. Update sets triggerFirst back to true whenever
        // ZoomCamera is off.
        Camera.main.GetComponent<ZoomCamera>().enabled = triggerFirst;
        triggerFirst = false; 
        startCamera = Camera.main.transform.position;

        // The name must match exactly. An object with any other name only switches ZoomCamera and
        // leaves the checkpoint flags as they were.
        if(gameObject.name == "eviltree_1_trigger")
        {
            Camera.main.GetComponent<ZoomCamera>().FirstTriggerCheckpoint = true;
            Camera.main.GetComponent<ZoomCamera>().SecondTriggerCheckpoint = false;
            Camera.main.GetComponent<ZoomCamera>().ThirdTriggerCheckpoint = false;
        }
        if (gameObject.name == "eviltree_2_trigger")
        {
            Camera.main.GetComponent<ZoomCamera>().SecondTriggerCheckpoint = true;
            Camera.main.GetComponent<ZoomCamera>().ThirdTriggerCheckpoint = false;
            Camera.main.GetComponent<ZoomCamera>().FirstTriggerCheckpoint = false;
        }
        if (gameObject.name == "eviltree_3_trigger")
        {
            Camera.main.GetComponent<ZoomCamera>().ThirdTriggerCheckpoint = true;
            Camera.main.GetComponent<ZoomCamera>().SecondTriggerCheckpoint = false;
            Camera.main.GetComponent<ZoomCamera>().FirstTriggerCheckpoint = false;
        }
    }

    private void Update()
    {
        if (!Camera.main.GetComponent<ZoomCamera>().enabled)
        {
            triggerFirst = true;
            // Example: going from size 9 back to 5 at 2 per second takes two seconds of frames.
            Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, ortho, 2 * Time.deltaTime);
        }
    }
}
