/*
 * Kills a player or enemy that enters this trigger by calling Die, skipping ones already dead. The
 * entering object must carry a Character component.
 */
using UnityEngine;

public class DeadlyArea : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.tag == "Player" || collider.tag == "Ennemie")
        {
            if (collider.gameObject.GetComponent<Character>().IsAlive())
            {
                collider.gameObject.GetComponent<Character>().Die();
            }
        }
    }
}
