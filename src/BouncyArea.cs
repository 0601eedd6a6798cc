/*
 * While the player touches this area, its jumpForce is multiplied by augmentation and the player
 * jumps at once; on leaving, the force is divided back. With the default of 2, 300 becomes 600 and
 * then returns to 300.
 */
using UnityEngine;

public class BouncyArea : MonoBehaviour
{
    public float augmentation = 2f;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            CatController controller = collision.transform.GetComponent<CatController>();
            controller.jumpForce *= augmentation;
            controller.Jump();
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            CatController controller = collision.transform.GetComponent<CatController>();
            controller.jumpForce /= augmentation;
        }
    }
}
