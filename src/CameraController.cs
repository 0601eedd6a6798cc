/*
 * The camera follows the player on x and z at the offset measured at Start. While the vertical
 * axis is held down, it sinks toward a limit three units below the player instead of tracking y.
 * It stops moving once the player is dead.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{

    public GameObject player;
    private Vector3 offset;
    public float cameraSpeed = 5;

    void Start()
    {
        offset = transform.position - player.transform.position;
    }

    void LateUpdate()
    {
        if (!player.GetComponent<CatController>().IsAlive())
            return;

        if (Input.GetAxis("Vertical") < 0)
        {
            // The camera moves down only while it is above the player's y minus 3, panning at
            // cameraSpeed units per second until it reaches that limit.
            if (transform.position.y > player.transform.position.y - 3)
            {
                transform.position -= transform.up * Time.deltaTime * cameraSpeed;
            }
        }
        else
        {
            transform.position = new Vector3(player.transform.position.x - 5 + offset.x, player.transform.position.y + offset.y, player.transform.position.z + offset.z);
        }

        transform.position = new Vector3(player.transform.position.x + offset.x, transform.position.y, player.transform.position.z + offset.z);

    }
}
