/*
 * An NPC patrols between waypoints and stops to run a dialog once when the player comes near.
 * FixedUpdate moves it toward currentPoint with MoveTowards. When it reaches that x, ChooseNewPath
 * pauses it and then advances pointSelection in a cycle. When a "Player"-tagged object is within
 * distanceForDialog and talked is false, it hands DialogFinished to the DialogManager, starts the
 * dialog and turns to face the player. DialogFinished sets talked, hides door if one is assigned
 * and resumes the patrol, while isChoosingPath and isTalking freeze movement during pauses and
 * conversations.
 */
using System.Collections;
using UnityEngine;

public class Alien : Character
{
    public int distanceForDialog = 7;

    public Dialog dialog;
    public Transform currentPoint;
    public Transform[] points;

    public GameObject door;

    public int pointSelection;

    public bool talked;

    private Animator anim;
    private bool isChoosingPath;

    private bool isTalking;
    
    void Start()
    {
        anim = GetComponent<Animator>();

        // pointSelection must be a valid index into points, or this throws at start.
        currentPoint = points[pointSelection];
    }

    void FixedUpdate()
    {
        // Returning early keeps a pause or a running conversation from restarting movement or the
        // dialog on every physics step.
        if(isChoosingPath || isTalking)
            return;
        
        
        if(CheckCloseToTag("Player", distanceForDialog) && !talked){
            DialogManager dm = FindObjectOfType<DialogManager>();
            // The callback is assigned before StartDialog so that it is in place when the dialog's
            // last sentence is dismissed.
            dm.actionAtEnd = DialogFinished;
            dm.StartDialog(dialog);
            isTalking = true;
            anim.SetFloat("Speed", 0);
            
            
            Transform player = GameObject.FindGameObjectWithTag("Player").transform;
            // The NPC turns toward the player: it flips when the player is on the side it is not
            // facing.
            if(transform.position.x > player.position.x && IsFacingRight())
            {
                Flip();
            }else if(transform.position.x < player.position.x && !IsFacingRight())
            {
                Flip();
            }
            return;
        }

        anim.SetFloat("Speed", 1);
        transform.position = Vector3.MoveTowards(transform.position, currentPoint.position, maxSpeed * Time.deltaTime);
        if(transform.position.x > currentPoint.position.x && IsFacingRight()){
            Flip();
        }else if(transform.position.x < currentPoint.position.x && !IsFacingRight())
        {
            Flip();
        }

        // Exact float equality works here because MoveTowards returns the target itself once the
        // target is within one step.
        if(transform.position.x == currentPoint.position.x){
            anim.SetFloat("Speed", 0);
            isChoosingPath = true;
            StartCoroutine(ChooseNewPath());
        }
    }


    private void DialogFinished(){
        isChoosingPath = true;
        talked = true;
        isTalking = false;

        if(door)
        {
            door.SetActive(false);
        }
        
        StartCoroutine(ChooseNewPath());
    }

    IEnumerator ChooseNewPath()
    {
        // The pause before heading to the next point is a random length between 0 and 4 seconds.
        yield return new WaitForSeconds(Random.Range(0f, 4f));
        pointSelection += 1;
        // The index wraps after the last point, so with 3 points the order is 0, 1, 2, 0.
        if(pointSelection == points.Length)
        {
            pointSelection = 0;
        }
        currentPoint = points[pointSelection];
        isChoosingPath = false;
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.transform.tag == "MovingPlatform")
        {
            // The waypoints are reparented as well, so the patrol route travels with the platform
            // instead of staying behind in world space.
            transform.parent = collision.transform;
            foreach(Transform point in points)
            {
                point.parent = collision.transform;
            }
        }
    }

    protected override void OnCollisionExit2D(Collision2D collision)
    {
        if(collision.transform.tag == "MovingPlatform")
        {
            transform.parent = null;
            foreach(Transform point in points)
            {
                point.parent = null;
            }
        }
    }
}
