using UnityEngine;

public class DeactivateSelector : MonoBehaviour
{
    public GameObject selector;
    // Start is called before the first frame update
    void Start()
    {
        // Hidden at Start, so it can stay active in the scene.
        selector.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
