/*
 * Lets the player burn a tree checkpoint once. The trigger enter and exit callbacks track whether
 * something is inside, and pressing F while inside advances GameController's checkpoint count,
 * plays the child particles and animation, and refills the flame's health.
 */
using UnityEngine;

public class EvilTreeManager : MonoBehaviour
{
    /// <summary>
    /// Set to true once and never cleared here, so each tree burns at most one time.
    /// </summary>
    bool isTriggered = false;
    bool isInside = false;

    public FiammellaLogic fiammella;
    // Start is called before the first frame update
    void Start()
    {
        // Stopped at start so the particles appear only when the tree burns.
        GetComponentInChildren<ParticleSystem>().Stop();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F) && !isTriggered && isInside)
        {
            isTriggered = true;
            BurnThemAll();
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        isInside = true;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        isInside = false;
    }

    void BurnThemAll()
    {
        GameController.Controller.BurntCheckPoint();

        GetComponentInChildren<ParticleSystem>().Play();
        GetComponentInChildren<Animation>().Play();

        fiammella.ResetHealth();
    }
}
