/*
 * Player controller. Update reads the jump keys while grounded, and FixedUpdate refreshes grounded
 * with an overlap circle at groundCheck, drives the Animator and sets horizontal velocity, or
 * pushes with a force on ice. At start it saves the game unless gameData.sceneWasSaved is already
 * set. Die defers to Character and, if the cat actually died, reloads the active scene after three
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CatController : Character
{
    public Transform groundCheck;
    public LayerMask ground;

    private Animator anim;

    private bool grounded;
    private float groundRadius = 0.2f;

    private void Start()
    {
        anim = GetComponent<Animator>();

        GameControl gameControl = FindObjectOfType<GameControl>();

        // A GameControl must exist in the scene, and the save is written under the name "save".
        if (!gameControl.gameData.sceneWasSaved)
        {
            FindObjectOfType<GameControl>().SaveGame("save");
        }
    }

    private void Update()
    {
        if (!IsAlive())
            return;

        // Jump input is read in Update because GetKeyDown is true only for the frame of the press,
        // which FixedUpdate could miss. The grounded value comes from the last physics step.
        if (grounded)
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Z))
            {
                Jump();
            }
        }
    }

    private void FixedUpdate()
    {
        if (!IsAlive())
            return;

        // grounded is true when any collider on the ground layers overlaps a 0.2-unit circle at
        // groundCheck.
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, ground);
        float move = Input.GetAxis("Horizontal");
        anim.SetFloat("Speed", Mathf.Abs(move));
        anim.SetFloat("vSpeed", GetComponent<Rigidbody2D>().velocity.y);
        anim.SetBool("Ground", grounded);
        // On ice the input adds force instead of setting speed, so the cat keeps sliding after the
        // keys are released.
        if (icy && grounded)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(move * iceForce, GetComponent<Rigidbody2D>().velocity.y));
        }
        else
        {
            // Off ice, horizontal speed is set directly to the input (from -1 to 1) times
            // maxSpeed, and the current vertical velocity is kept.
            GetComponent<Rigidbody2D>().velocity = new Vector2(move * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
        }

        if (move > 0 && !IsFacingRight())
        {
            Flip();
        }
        else if (move < 0 && IsFacingRight())
        {
            Flip();
        }
    }

    public bool IsGrounded()
    {
        return this.grounded;
    }

    public void Jump()
    {
        // Ground is cleared at once so the animator leaves the grounded state before the next
        // FixedUpdate recomputes it.
        anim.SetBool("Ground", false);
        GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jumpForce));

    }


    public override void Die()
    {
        base.Die();
        // A cat that cannot die plays on.
        if (IsAlive())
            return;
        Debug.Log("Player: Die");
        StartCoroutine(Dead());
    }

    IEnumerator Dead()
    {
        // The three-second wait lets the death fall play out before the scene reloads.
        yield return new WaitForSeconds(3);
        Destroy(this);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
