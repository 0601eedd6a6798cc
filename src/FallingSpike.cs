/*
 * A Player entering the trigger sets gravity scale to 3, dropping the spike.
 */
using UnityEngine;

public class FallingSpike : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            GetComponent<Rigidbody2D>().gravityScale = 3;
        }

    }
}
