/*
 * Keeps a static reference to itself so other scripts reach it through Controller. It counts burnt
 * checkpoints to switch which gate object is active, and handles reset, quit and game-over
 * requests. Enter resets the flame and hides the game-over canvas, but only after EnableReset has
 * been called. Escape quits.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public GameManagerAnimation GameOverAnimation;
    /// <summary>
    /// Assigned in Start, so calls made through Controller before this Start runs find it null.
    /// </summary>
    public static GameController Controller;
    public GameObject gate1;
    public GameObject gate2;
    public GameObject gate3;
    public GameObject canvasGameOver;
    public FiammellaLogic fiammella;
    CameraShake camShake;
    public bool isResetEnabled;
    int ReachedCheckPoints;

    // Start is called before the first frame update
    void Start()
    {
        Controller = this;
        ReachedCheckPoints = 0;
        camShake = Camera.main.GetComponent<CameraShake>();
        // Kept off so the shake script leaves the camera alone until the third checkpoint turns it
        // on.
        camShake.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return) && isResetEnabled)
        {
            Debug.Log("Reset");
            ResetGame();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void GameOver()
    {
        GameOverAnimation.Play();
    }

    public void EnableReset()
    { 
        isResetEnabled = true;
    }

    public void BurntCheckPoint()
    {
        // This counter only grows; ResetGame does not reset it.
        ReachedCheckPoints ++;

        // The count picks which gate stays active: after the first burn gate2, after the second
        // gate3, after the third none plus a camera shake. Any count above 3 falls to default and
        // reactivates gate1.
        switch (ReachedCheckPoints)
        {
            case 1 :
                gate1.SetActive(false);
                gate2.SetActive(true);
                gate3.SetActive(false);
                break;

            case 2:
                gate1.SetActive(false);
                gate2.SetActive(false);
                gate3.SetActive(true);
                break;

            case 3:
                gate1.SetActive(false);
                gate2.SetActive(false);
                gate3.SetActive(false);
                // Enabling the shake captures its rest position; ActiveShake gives it one second.
                camShake.enabled = true;
                camShake.ActiveShake();
                break;

            default:
                gate1.SetActive(true);
                gate2.SetActive(false);
                gate3.SetActive(false);
                break;
        }
    }

    public void QuitApplication()
    {
        Application.Quit();
    }

    internal void ResetGame()
    {
        fiammella.ResetAll();
        // Restores only the flame and the canvas; the checkpoint count and the gate states are
        // left as they are.
        canvasGameOver.SetActive(false);
    }
}
