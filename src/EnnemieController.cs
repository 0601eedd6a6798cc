/*
 * Standalone enemy with ground and flying modes in one class. It activates like Ennemie once the
 * player is near. A grounded one walks left at maxSpeed, and a flying one moves straight toward
 * the player while the player lives and otherwise rises away. When the player touches it, the
 * deadCheck overlap decides who is hurt, and a flying one is hurt only if the player is also off
 * the ground.
 */
using UnityEngine;

public class EnnemieController : Character
{

    public bool flying;
    public Transform deadCheck;
    public LayerMask deadly;

    private bool moving;
    private Animator anim;

    public float playerDistanceBeforStarting = 10;
    public float attack = 1;
    public float deadRadius = .4f;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if (!IsAlive())
            return;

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
        // moving is already true when FixedUpdate calls this, so the check matters only for calls
        // from elsewhere.
        if (moving)
        {
            // The player is looked up by tag on every step, so a tagged object with a
            // CatController must exist.
            if (flying && GameObject.FindGameObjectWithTag("Player").GetComponent<CatController>().IsAlive())
            {
                GameObject target = GameObject.FindGameObjectWithTag("Player");
                Transform currentPoint = target.transform;
                transform.position = Vector3.MoveTowards(transform.position,
                    currentPoint.position, maxSpeed * Time.deltaTime);
                // The flip conditions mirror those in Alien: it flips when the target is to its
                // left while not facing right. Here IsFacingRight true therefore goes with heading
                // left.
                if (transform.position.x > currentPoint.position.x && !IsFacingRight())
                {
                    Flip();
                }
                else if (transform.position.x < currentPoint.position.x && IsFacingRight())
                {
                    Flip();
                }
            }
            else if (flying)
            {
                // A target far straight above makes the enemy drift upward at maxSpeed once the
                // player is dead.
                transform.position = Vector3.MoveTowards(transform.position,
                               new Vector3(transform.position.x, transform.position.y + 100000),
                               maxSpeed * Time.deltaTime);
            }
            else
            {
                GetComponent<Rigidbody2D>().velocity = new Vector3(-maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
            }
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
            // The enemy is hurt only with a deadCheck overlap, and a flying one also needs the
            // player airborne. A grounded player touching a flying enemy is therefore always the
            // one hurt.
            if (Physics2D.OverlapCircle(deadCheck.position, deadRadius, deadly)
                && ((flying && !GameObject.FindGameObjectWithTag("Player").GetComponent<CatController>().IsGrounded()) || !flying))
            {
                ApplyDamage(1, false);
                anim.SetBool("Alive", IsAlive());
            }
            else
            {
                // Otherwise the player takes attack damage, pushed toward the side where the
                // contact lies relative to this enemy.
                collision.gameObject.GetComponent<CatController>().ApplyDamage(attack, CollisionSide(collision)[Character.HitPosition_RIGHT]);
            }
        }
    }
}
