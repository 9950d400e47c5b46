using UnityEngine;

public class Volume : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void VolumeChange(float value)
    {
        // Global listener volume: 0 mutes and 1 is full level for every source.
        AudioListener.volume = value;
    }
}
