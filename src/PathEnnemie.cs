/*
 * An Ennemie that patrols between points in a cycle once activated, moving only along x and
 * pausing pauseTime seconds at each point. On arrival, ChooseNewPath waits, advances
 * pointSelection with wraparound and then clears isChoosingPath so that Move resumes.
 */
using System.Collections;
using UnityEngine;

public class PathEnnemie : Ennemie
{
    public Transform currentPoint;
    public Transform[] points;

    public float pauseTime;

    public int pointSelection;

    private bool isChoosingPath;

    protected override void Start()
    {
        base.Start();

        currentPoint = points[pointSelection];
    }

    public override void Move()
    {
        if (isChoosingPath)
            return;

        // The target keeps this enemy's own y and z, so the height of each waypoint plays no part.
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(currentPoint.position.x, transform.position.y, transform.position.z), maxSpeed * Time.deltaTime);
        if (transform.position.x > currentPoint.position.x && !IsFacingRight())
        {
            Flip();
        }
        else if (transform.position.x < currentPoint.position.x && IsFacingRight())
        {
            Flip();
        }
        // Exact equality works because MoveTowards returns the target itself once it is within one
        // step.
        if (transform.position.x == currentPoint.position.x)
        {
            isChoosingPath = true;
            StartCoroutine(ChooseNewPath());
                                
        }
        
    }

    IEnumerator ChooseNewPath()
    {
        yield return new WaitForSeconds(pauseTime);
        pointSelection += 1;
        // The index wraps after the last point, so with 2 points the order is 0, 1, 0.
        if (pointSelection == points.Length)
        {
            pointSelection = 0;
        }
        currentPoint = points[pointSelection];
        isChoosingPath = false;
    }
}
