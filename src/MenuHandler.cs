/*
 * Drives the title menu. It finds the camera's AudioSources by clip name, offers play methods for
 * the crash, soundtrack and game-over sounds, and switches the menu animator and its buttons on
 * and off. The source fields are public so that FiammellaLogic.ActiveGameOver can stop and play
 * them directly.
 */
using UnityEngine;

public class MenuHandler : MonoBehaviour
{
    public GameObject Camera;
    public Animator Menu;
    public GameObject Play;
    public GameObject Volume;
    public GameObject Quit;

    AudioSource[] audioSources;
    /// <summary>
    /// Start overwrites these with the matching camera source when there is one; otherwise an
    /// inspector-assigned value stays.
    /// </summary>
    public AudioSource planeCrashing;
    public AudioSource soundtrack;
    public AudioSource gameOver;

    // Start is called before the first frame update
    void Start()
    {
        audioSources = Camera.GetComponents<AudioSource>();

        foreach (var source in audioSources)
        {
            if (source.clip.name == "PlaneCrash") planeCrashing = source;
            else if (source.clip.name == "home runners_soundtrack COMPLETA") soundtrack = source;
            else if (source.clip.name == "home runners_gameover") gameOver = source;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayPlane()
    {
        planeCrashing.Play();
    }

    public void NextAnim()
    {
        // Nothing here clears EndTitle once it is set.
        Menu.SetBool("EndTitle", true);
    }

    public void PlayMusic()
    {
        soundtrack.Play();
    }

    public void ActivateButtons()
    {
        Play.SetActive(true);
        Volume.SetActive(true);
        Quit.SetActive(true);
    }

    public void DisableAnim()
    {
        // Turning off the animator freezes the menu at its current pose until EnableAnim is
        // called.
        Menu.enabled = false;
    }

    public void GameOverPlay()
    {
        gameOver.Play();
    }

    public void EnableAnim()
    {
        Menu.enabled = true;
    }
}
