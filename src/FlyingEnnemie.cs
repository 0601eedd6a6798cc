/*
 * An Ennemie that flies at the player while the player lives and drifts upward once the player is
 * dead. It takes damage from a touch only when its deadCheck overlaps the deadly layers and the
 * player is airborne.
 */
using UnityEngine;

public class FlyingEnnemie : Ennemie
{
	public override void Move()
	{
		// The player is looked up by tag on every step; the lookup needs a tagged object carrying
		// a CatController.
		if (GameObject.FindGameObjectWithTag("Player").GetComponent<CatController>().IsAlive())
		{
			Transform target = GameObject.FindGameObjectWithTag("Player").transform;
			transform.position = Vector3.MoveTowards(transform.position,
				target.position, maxSpeed * Time.deltaTime);
			if (transform.position.x > target.position.x && !IsFacingRight())
			{
				Flip();
			}
			else if (transform.position.x < target.position.x && IsFacingRight())
			{
				Flip();
			}
		}
		else
		{
			transform.position = Vector3.MoveTowards(transform.position,
							   new Vector3(transform.position.x, transform.position.y + 100000),
							   maxSpeed * Time.deltaTime);
		}
	}

	public override void Bite(CatController player, Collision2D collision)
    {
		// Unlike the base Bite, this override uses deadCheck without checking it, so the field
		// must be assigned.
		if (Physics2D.OverlapCircle(deadCheck.position, deadRadius, deadly)
			&& !player.IsGrounded())
		{
			ApplyDamage(1, false);
			anim.SetBool("Alive", IsAlive());
		}
		else
		{
			player.ApplyDamage(attack, CollisionSide(collision)[Character.HitPosition_RIGHT]);
		}
	}
}
