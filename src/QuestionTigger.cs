/*
 * On Start, this reapplies a previously answered question's outcome from GameControl's data: it
 * starts the right or wrong object if that object is a moving platform and deactivates it
 * otherwise. Each physics step, it tests a circle of radius 0.2 at boxCheck against mask, and any
 * overlap while no dialog is shown starts the question through QuestionManager.
 */
using UnityEngine;

public class QuestionTigger : MonoBehaviour
{
    public Question question;
    public Transform boxCheck;
    public LayerMask mask;

    void Start()
    {
        if (FindObjectOfType<GameControl>().gameData.answeredQuestion)
        {
            if (FindObjectOfType<GameControl>().gameData.answerWasRight)
            {
                if(question.right.tag == "MovingPlatform")
                {
                    question.right.GetComponent<MovingPlateform>().running = true;
                } else
                {
                    question.right.SetActive(false);

                }
            } else
            {
                if (question.wrong.tag == "MovingPlatform")
                {
                    question.wrong.GetComponent<MovingPlateform>().running = true;
                }
                else
                {
                    question.wrong.SetActive(false);
                }
            }
        }

    }
    void FixedUpdate()
    {
        float checkRadius = 0.2f;
        if (Physics2D.OverlapCircle(boxCheck.position, checkRadius, mask) && !DialogManager.dialogIsDisplayed)
        {
            FindObjectOfType<QuestionManager>().StartQuestion(question);
        }
    }
}
