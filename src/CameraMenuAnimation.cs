using UnityEngine;

public class CameraMenuAnimation : MonoBehaviour
{
    public Vector3 startPos;
    public GameObject fiammellaContainer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Awake()
    {
        // Awake stores the scene position and hides the container before any Start runs.
        startPos = gameObject.transform.position;
        fiammellaContainer.SetActive(false);
    }
}
