using UnityEngine;

public class EvilTreeDisable : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DisableTree()
    {
        // Deactivates the parent object, taking this object and its siblings with it.
        transform.parent.gameObject.SetActive(false);
    }
}
