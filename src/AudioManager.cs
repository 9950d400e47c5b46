/*
 * Finds the AudioSource components on the assigned camera object, keeps the ones whose clip names
 * match the crash and soundtrack clips, and offers one method to start each of them.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public GameObject Camera;
    /// <summary>
    /// Filled in Start, so PlayPlane and PlayMusic need Start to have run and a source with a
    /// matching clip name on the camera.
    /// </summary>
    AudioSource[] audioSources;

    AudioSource planeCrashing;
    AudioSource soundtrack;
    public Animator GameOver;

    // Start is called before the first frame update
    void Start()
    {
        audioSources = Camera.GetComponents<AudioSource>();

        foreach (var source in audioSources)
        {
            // If two sources carry the same clip name, the later one in the array replaces the
            // earlier one.
            if (source.clip.name == "PlaneCrash") planeCrashing = source;
            else if (source.clip.name == "home runners_soundtrack COMPLETA") soundtrack = source;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayGameOverTheme()
    {
        
    }

    public void PlayPlane()
    {
        planeCrashing.Play();
    }

    public void PlayMusic()
    {
        soundtrack.Play();
    }
}
