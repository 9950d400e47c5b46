using UnityEngine;

public class GameManagerAnimation : MonoBehaviour
{
    // Start is called before the first frame update

    public Animator GameOver;
    void Start()
    {
        // Hides this object at scene start; Play, Rewind and Pause stay callable.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Play()
    {
        // Strength must exist as a float parameter in the animator's controller.
        GameOver.SetFloat("Strength", 1);
    }
    public void Rewind()
    {
        GameOver.SetFloat("Strength", -1);
    }
    public void Pause()
    {
        GameOver.SetFloat("Strength", 0);
    }
    public void PlayGameOver()
    {
    }
}
