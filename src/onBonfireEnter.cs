using UnityEngine;

public class onBonfireEnter : MonoBehaviour
{
    public GameObject bonfire;
    public GameObject animationGO;
    public GameObject fiammella;
    public Vector3 startPos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Any collider entering starts the ending.
        bonfire.SetActive(false);
        animationGO.SetActive(true);
        fiammella.SetActive(false);
        // The camera's position when the ending starts, stored before zooming.
        startPos = Camera.main.transform.position;
        Camera.main.GetComponent<ZoomCamera>().enabled = true;
        Camera.main.GetComponent<ZoomCamera>().ZoomOut = true;
    }
}
