/*
 * Each physics step moves the platform toward the current target in points, and on arrival a
 * coroutine waits pauseTime and then advances pointSelection cyclically. isChoosingPath halts
 * movement while that coroutine runs, and running lets other scripts hold the platform still until
 * it is switched on. With waitForPlayer set, collisions track whether the Player is on it, and
 * without the Player it returns to point 0 and stays there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MovingPlateform : MonoBehaviour
{
    public Transform currentPoint;
    public Transform[] points;
    public float moveSpeed = 1;
    public bool waitForPlayer = false;
    public float pauseTime = 0;
    public int pointSelection = 0;
    public bool running = true;

    private bool playerIsIn = false;
    private bool isChoosingPath = false;

    void Start()
    {
        // The inspector value of pointSelection must index into points and picks the first target.
        currentPoint = points[pointSelection];
    }

    void FixedUpdate()
    {
        if (isChoosingPath == true || !running)
        {
            return;
        }
        if(waitForPlayer == true)
        {
            if(playerIsIn == false)
            {
                pointSelection = 0;
                currentPoint = points[pointSelection];
            }
        }

        transform.position = Vector3.MoveTowards(transform.position, currentPoint.position, moveSpeed * Time.deltaTime);

        // next position
        if (transform.position == currentPoint.position)
        {
            if(pointSelection == 0 && (waitForPlayer == true && playerIsIn == false))
            {
                return;
            }
            isChoosingPath = true;
            StartCoroutine(ChooseNewPath());
        }
    }

    IEnumerator ChooseNewPath()
    {
        yield return new WaitForSeconds(pauseTime);
        pointSelection++;

        // With 3 points, index 2 advances to 3, which wraps back to 0.
        if (pointSelection == points.Length)
        {
            pointSelection = 0;
        }
        
        currentPoint = points[pointSelection];
        isChoosingPath = false;
    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            playerIsIn = true;
        }

    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            playerIsIn = false;
        }
    }
}
