/*
 * Destroys any object tagged "Ennemie" that enters this trigger and ignores all other tags.
 */
using UnityEngine;

public class DeadArea : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Ennemie")
        {
            Debug.Log("DeadArea: Ennemie dead destroyed");
            Destroy(collider.gameObject);
        }
    }

}
