/*
 * Base enemy that stays still until a player comes within playerDistanceBeforStarting, then calls
 * the virtual Move on every physics step; the base Move walks left at maxSpeed. On touching the
 * player, Bite decides the outcome. If the deadCheck circle overlaps the deadly layers, the enemy
 * takes one damage; otherwise the player takes attack damage, pushed toward the contact side.
 * Subclasses override Move and Bite.
 */
using UnityEngine;

public class Ennemie : Character
{
    public Transform deadCheck;
    public LayerMask deadly;

    public float playerDistanceBeforStarting = 10;
    public float attack = 1;
    public float deadRadius = .4f;

    protected bool moving;
    protected Animator anim;

    protected virtual void Start()
    {
        anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if (!IsAlive())
            return;

        // Once moving is set it is never cleared, so the enemy keeps going even after the player
        // leaves range.
        if (!moving && CheckCloseToTag("Player", playerDistanceBeforStarting))
        {
            moving = true;
        }

        if (moving)
        {
            Move();
            anim.SetFloat("Speed", Mathf.Abs(maxSpeed));
        }
    }

    public virtual void Move()
    {
        // Only the x velocity is set, and gravity keeps acting on y.
        GetComponent<Rigidbody2D>().velocity = new Vector3(-maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
    }

    public virtual void Bite(CatController player, Collision2D collision)
    {
        // If deadCheck is not assigned, every contact hurts the player.
        if (deadCheck && Physics2D.OverlapCircle(deadCheck.position, deadRadius, deadly))
        {
            ApplyDamage(1, false);
            anim.SetBool("Alive", IsAlive());
        }
        else
        {
            // CollisionSide is computed from this enemy's center, so the player is pushed right
            // when the contact lies right of the enemy.
            player.ApplyDamage(attack, CollisionSide(collision)[Character.HitPosition_RIGHT]);
        }
    }    

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);

        if(collision.transform.tag == "MovingPlateform")
        {
            transform.parent = collision.transform;
        }
        
        Debug.Log("Ennemie: Collision Enter");
        if (collision.gameObject.tag == "Player")
        {
            Debug.Log("Ennemie: Collision with player");
            Bite(collision.gameObject.GetComponent<CatController>(), collision);
        }
    }



}
