/*
 * On any 2D collision, puts the assigned animator into its death state by clearing every direction
 * and idle flag, then setting death.
 */
using UnityEngine;

public class DeathOnCollision : MonoBehaviour
{
    public Animator FiammettaAnimator;
    bool fiammettaDeathBool;

    /// <summary>
    /// Runs for every collision, whatever the other collider is. revive is cleared as well, so the
    /// death and revive flags are not both raised.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("TRIGGER");
        FiammettaAnimator.enabled = true;
        FiammettaAnimator.SetBool("dx", false);
        FiammettaAnimator.SetBool("sx", false);
        FiammettaAnimator.SetBool("front", false);
        FiammettaAnimator.SetBool("back", false);
        FiammettaAnimator.SetBool("idle", false);
        FiammettaAnimator.SetBool("death", true);
        FiammettaAnimator.SetBool("revive", false);
        fiammettaDeathBool = true;
    }

    public void StopDeathAnimation()
    { 

    }
}
