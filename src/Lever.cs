/*
 * When the Player enters the trigger, the lever switches to its off sprite and acts on each
 * affected object: those tagged MovingPlatform start running, and all others are deactivated.
 */
using UnityEngine;

public class Lever : MonoBehaviour
{
    public GameObject[] affected;
    public Sprite offSprite;
    private SpriteRenderer renderer;
    private bool on = true;

    // Start is called before the first frame update
    void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.tag == "Player" && on)
        {
            renderer.sprite = offSprite;
            foreach(GameObject affectedObject in affected)
            {
                affectObject(affectedObject);

            }
        }
    }

    void affectObject(GameObject affectedObject)
    {
        if(affectedObject.tag == "MovingPlatform")
        {
            // A MovingPlatform-tagged object is expected to carry a MovingPlateform component
            // here.
            affectedObject.GetComponent<MovingPlateform>().running = true;
        } else
        {
            affectedObject.SetActive(false);
        }
        
    }

}
