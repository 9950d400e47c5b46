using UnityEngine;

/// <summary>
/// Empty behaviour with no runtime effect.
/// </summary>
public class image : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
