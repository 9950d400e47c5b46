using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public GameObject Camera;
    AudioSource[] audioClips;

    AudioSource planeCrashing;
    AudioSource soundtrack;
    public Animator GameOver;

    // Start is called before the first frame update
    void Start()
    {
        audioClips = Camera.GetComponents<AudioSource>();

        foreach (var i in audioClips)
        {
            // Sources are matched by clip name, so renaming either clip in the editor leaves its
            // field unassigned and later Play calls fail.
            if (i.clip.name == "PlaneCrash") planeCrashing = i;
            else if (i.clip.name == "home runners_soundtrack COMPLETA") soundtrack = i;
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
