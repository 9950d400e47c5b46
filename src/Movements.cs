/*
 * Moves the object from keyboard axes on each physics step and picks a walking animation from the
 * direction. Vertical and horizontal movement are handled in turn. When both move the object, the
 * horizontal branch runs last and its flags replace the vertical ones. With no key held, the idle
 * flag is set. The animator stays off until the first step that sets a flag turns it on.
 */
using UnityEngine;

public class Movements : MonoBehaviour
{
    Animator animator;

    public float VerticalSpeed = 10;
    public float HorizontalSpeed = 10;
    bool front;
    bool back;
    bool sx;
    bool dx;
    float translationY;
    float translationX;
    float translationYPrec;
    float translationXPrec;

    //Controller
    bool wPress;
    bool sPress;
    bool aPress;
    bool dPress;

    // Start is called before the first frame update
    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        // Starts disabled; each branch that sets flags below turns it back on.
        animator.enabled = false;
    }

    private void FixedUpdate()
    {
        // Only W, S, Up and Down start vertical motion, but the amount comes from the Vertical
        // input axis. If that axis reads 0 on this step, nothing moves and no flag changes.
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow))
        {
            translationY = Input.GetAxis("Vertical") * VerticalSpeed;
            // Inside FixedUpdate, deltaTime is the fixed step, so speed 10 with a 0.02 step and a
            // full axis moves 0.2 units.
            translationY *= Time.deltaTime;
            transform.Translate(0, translationY, 0);
            // Moving up the screen sets back, and moving down sets front.
            if (translationY > 0)
            {
                animator.enabled = true;
                animator.SetBool("dx", false);
                animator.SetBool("sx", false);
                animator.SetBool("front", false);
                animator.SetBool("back", true);
                animator.SetBool("idle", false);
            }
            if (translationY < 0)
            {
                animator.enabled = true;
                animator.SetBool("dx", false);
                animator.SetBool("sx", false);
                animator.SetBool("front", true);
                animator.SetBool("back", false);
                animator.SetBool("idle", false);
            }
        }

        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow))
        {
            translationX = Input.GetAxis("Horizontal") * HorizontalSpeed;
            translationX *= Time.deltaTime;
            transform.Translate(translationX, 0, 0);

            if (translationX > 0)
            {
                animator.enabled = true;
                animator.SetBool("dx", true);
                animator.SetBool("sx", false);
                animator.SetBool("front", false);
                animator.SetBool("back", false);
                animator.SetBool("idle", false);
            }
            if (translationX < 0)
            {
                animator.enabled = true;
                animator.SetBool("dx", false);
                animator.SetBool("sx", true);
                animator.SetBool("front", false);
                animator.SetBool("back", false);
                animator.SetBool("idle", false);
            }
        }
        // anyKey counts every key, so holding an unrelated key keeps idle from being set.
        if (!Input.anyKey)
        {
            animator.enabled = true;
            animator.SetBool("dx", false);
            animator.SetBool("sx", false);
            animator.SetBool("front", false);
            animator.SetBool("back", false);
            animator.SetBool("idle", true);
        }
    }

    public void DisappearOnDeath()
    {
        // Hides only the sprite; the object itself stays active.
        GetComponent<SpriteRenderer>().enabled = false;
    }
}
