/*
 * While the Player touches the trampoline, its jumpForce is multiplied by augmentation and
 * offSprite is shown. When the Player leaves, the force is divided back and onSprite returns, and
 * with immediat set the Player also jumps at once.
 */
using UnityEngine;

public class Trampoline : MonoBehaviour
{
    public Sprite onSprite;
    public Sprite offSprite;
    public float augmentation = 2;
    public bool immediat;

    private SpriteRenderer renderer;
    private bool on = true;

    // Start is called before the first frame update
    void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            CatController catController = collision.transform.GetComponent<CatController>();
            renderer.sprite = offSprite;
            // For example, a jumpForce of 10 with augmentation 2 becomes 20 here and goes back to
            // 10 on exit.
            catController.jumpForce *= augmentation;
            if (immediat)
            {
                catController.Jump();
            }
        }

    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            CatController catController = collision.transform.GetComponent<CatController>();
            renderer.sprite = onSprite;
            catController.jumpForce /= augmentation;
        }

    }
}
