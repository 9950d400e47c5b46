/*
 * Runs the flame's health. Every frame health drains over time and the sprite shrinks in
 * proportion to it. Below a tenth of the maximum, the sprite flashes between two colours. Space
 * drops a trail object at the flame's position, costs a fixed amount of health, and keeps only the
 * newest three trails. At the minimum the animator is sent to its death state, and ResetAll
 * restores health, start position, animator and sprite. The game-over methods hand off to
 * MenuHandler's audio sources and to GameController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FiammellaLogic : MonoBehaviour
{
    [Range(0f, 100f)]
    public float DecreaseSpeed = 10;
    /// <summary>
    /// Start overwrites this with HealthMax, so the inspector value does not carry into play.
    /// </summary>
    [Range(100f, 200f)]
    public float Health = 100;
    public float HealthMax = 100;
    public float HealthMin = 0;
    /// <summary>
    /// Captured in Start from the current x scale; the shrink formula maps HealthMax to this size.
    /// </summary>
    public float ScaleMax;
    public float ScaleMin = 0.3f;
    public float HealthLoss = 0.05f;
    public GameObject Trail;
    List<GameObject> spawnedTrail;
    GameObject trail;
    public Animator DeathFiammellaAnimator;

    bool isBlipping = false;
    public bool canDecreaseHealth;

    void Start()
    {
        // Replaces any inspector-assigned animator with the one on this object.
        DeathFiammellaAnimator = gameObject.GetComponent<Animator>();
        Health = HealthMax;
        ScaleMax = transform.localScale.x;
        spawnedTrail = new List<GameObject>();

        // Recorded once so that ResetAll can move the flame back here.
        startPos = transform.position;
        Debug.Log("start " + startPos);
    }

    bool primo = true;
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            LeaveTrail();
        }

        HandleHealth();

        if (isBlipping)
        {
            if (toggleColor)
            {
                GetComponent<SpriteRenderer>().color = new Color(1, 0.6f, 1);
            }
            else
            {
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
            }

            // blipTime counts frames, not seconds: while blipping, the colour flips every 15
            // frames.
            blipTime--;
            if (blipTime <= 0)
            {
                blipTime = 15;
                toggleColor = !toggleColor;
            }
        }
    }
    bool toggleColor = true;
    int blipTime = 15;
    private Vector3 startPos;
    public Animator GameOver;
    public MenuHandler mh;

    public IEnumerator StartGameOver()
    {
        // Waits three seconds, then asks the controller to play its game-over animation.
        yield return new WaitForSeconds(3);
        GameController.Controller.GameOver();
    }

    public void LeaveTrail()
    {
        trail = Instantiate(Trail, Trail.transform.position, Trail.transform.rotation);
        trail.transform.position = transform.position;
        spawnedTrail.Add(trail);

        // Holds at most three trails: adding a fourth destroys the oldest, at index 0.
        if (spawnedTrail.Count > 3)
        {
            Destroy(spawnedTrail[0]);
            spawnedTrail.RemoveAt(0);
        }

        // Each drop costs HealthLoss (0.05 by default) on top of the timed drain.
        Health -= HealthLoss;
    }

    public void HandleHealth()
    {
        if (Health > HealthMin)
        {
            // Nothing clamps this, so health can pass HealthMin in the frame it crosses; the else
            // branch handles it on the next frame.
            Health -= Time.deltaTime * DecreaseSpeed;
            // Linear map from health to scale: HealthMax gives ScaleMax and HealthMin gives
            // ScaleMin. With ScaleMax 1 and the defaults 100, 0 and 0.3, health 50 gives
            // (50-100)*(0.3-1)/(0-100)+1 = 0.65.
            var ScaleDecrease = (Health - HealthMax) * (ScaleMin - ScaleMax) / (HealthMin - HealthMax) + ScaleMax;
            transform.localScale = new Vector3(ScaleDecrease, ScaleDecrease, ScaleDecrease);
            // With HealthMax 100, blinking starts below 10. Outside that band the colour is set
            // back to white here, so a flash colour does not stay on.
            if(Health < HealthMax * 0.1f && Health > 0)
            {
                isBlipping = true;
            }
            else
            {
                isBlipping = false;
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
            }

        }
        else
        {
            // Runs every frame while Health is at or below HealthMin, until ResetAll raises it
            // again.
            DeathFiammellaAnimator.enabled = true;
            DeathFiammellaAnimator.SetBool("revive", false);
            DeathFiammellaAnimator.SetBool("death", true);
        }
    }

    public void ActiveGameOver()
    {
        Debug.Log("GameOver");
        // Shows the game-over overlay and sets its Strength parameter, then swaps the soundtrack
        // for the game-over clip using MenuHandler's sources.
        GameOver.gameObject.SetActive(true);
        GameOver.SetFloat("Strength", 1);

        Debug.Log(mh.soundtrack.clip.name);
        Debug.Log(mh.gameOver.clip.name);

        mh.soundtrack.Stop();
        mh.gameOver.Play();
        mh.planeCrashing.Stop();

        // GetComponentInChildren searches the parent itself and then its children, and returns the
        // first ParticleSystem it finds.
        transform.parent.GetComponentInChildren<ParticleSystem>().Stop();
    }

    public void ResetHealth()
    {
        Health = HealthMax;
    }

    // # Reset
    public void ResetAll()
    {
        Debug.Log("Reset fiammella " + transform.position);
        Health = HealthMax;
        transform.position = startPos;
        // Reverses the flags HandleHealth set. The sprite is turned back on in case it was
        // disabled, as DisappearOnDeath does.
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().SetBool("revive", true);
        GetComponent<Animator>().SetBool("death", false);
        GetComponent<SpriteRenderer>().enabled = true;
    }
}
