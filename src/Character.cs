/*
 * Base class for the player and enemies that holds movement tuning, life points, and alive and
 * facing state. ApplyDamage subtracts damage and then either knocks the character back or calls
 * Die. Unless canDie is false, Die marks it dead, flips it upside down, turns its colliders into
 * triggers and pops it upward so it falls out of the level. The collision handlers parent it to
 * "MovingPlatform" objects so it rides them, and the trigger handlers toggle icy for "IceFloor"
 * zones, which subclasses read for sliding.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    /// <summary>
    /// These are indices into the array returned by CollisionSide.
    /// </summary>
    public static int HitPosition_RIGHT = 0;
    public static int HitPosition_TOP = 1;

    public bool icy;

    public float maxSpeed = 10;
    public float jumpForce = 300f;
    public float iceForce = 20;
    public float lifePoint = 1;
    public bool canDie = true;


    private bool alive = true;

    private bool facingRight = true;

    /// <summary>
    /// Only the first contact point is used, compared with the center of the collider bounds. A
    /// contact at x 2 against a center at x 1 gives isRight true.
    /// </summary>
    protected bool[] CollisionSide(Collision2D collision)
    {
        Vector3 collisionPosition = collision.contacts[0].point;
        Vector3 playerPosition = GetComponent<Collider2D>().bounds.center;

        bool isRight = collisionPosition.x > playerPosition.x;
        bool isTop = collisionPosition.y > playerPosition.y;

        Debug.Log("CollisionSide: Right: " + isRight + " ; Top: " + isTop);

        return new bool[] { isRight, isTop };
    }

    /// <summary>
    /// Returns true if any object with the tag is within minimumDistance. It searches the whole
    /// scene on each call.
    /// </summary>
    protected bool CheckCloseToTag(string tag, float minimumDistance)
    {
        GameObject[] objectArray = GameObject.FindGameObjectsWithTag(tag);
        for (int i = 0; i < objectArray.Length; i++)
        {
            if (Vector3.Distance(this.transform.position, objectArray[i].transform.position) <= minimumDistance)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsAlive() {
        return this.alive; 
    }

    public bool IsFacingRight()
    {
        return this.facingRight;
    }

    public virtual void ApplyDamage(float damage, bool isRight)
    {
        lifePoint -= damage;

        // The knockback direction follows isRight: true pushes right with +jumpForce, and false
        // pushes left.
        float knockback = isRight ? jumpForce : -jumpForce;

        // With the default lifePoint of 1, one point of damage leaves 0 and kills.
        if (lifePoint <= 0)
        {
            Die();
        }
        else
        {
            // Both components are divided by 1.3, so a jumpForce of 300 gives a push of about 231
            // both sideways and upward.
            GetComponent<Rigidbody2D>().AddForce(new Vector2(knockback / 1.3f, jumpForce / 1.3f));
        }
    }

    public virtual void Die()
    {
        // When canDie is false, nothing changes and IsAlive stays true; CatController.Die checks
        // this after calling the base method.
        if (!canDie)
        {
            return;
        }

        Debug.Log("Character: Die");
        alive = false;

        Vector3 theScale = transform.localScale;
        theScale.y *= -1;
        transform.localScale = theScale;

        Collider2D[] colliders = GetComponents<Collider2D>();
        foreach (Collider2D collider in colliders)
        {
            // Trigger colliders no longer rest on the ground, so after the upward push the body
            // falls through.
            collider.isTrigger = true;
        }

        GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jumpForce));
        GetComponent<Rigidbody2D>().gravityScale = 1;
    }

    protected void Flip()
    {
        // Facing is shown by mirroring the x scale, so the flag and the scale change together only
        // here.
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    protected virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "MovingPlatform")
        {
            transform.parent = collision.transform;
        }
    }

    protected virtual void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.tag == "MovingPlatform")
        {
            // Leaving the platform detaches the character back to the scene root.
            transform.parent = null;
        }
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "IceFloor")
        {
            this.icy = true;
        }
    }

    protected virtual void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "IceFloor")
        {
            this.icy = false;
        }
    }

}
