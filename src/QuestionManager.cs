/*
 * Runs a three-choice question in the dialog panel. StartQuestion queues the question lines and
 * wires continue to DisplayNextQuestion; when the lines run out, the choice buttons get their
 * labels and appear, and continue is hidden. A choice handler calls ChoiceDone, which hides the
 * choices, rewires continue to DisplayNextSentence, acts on the right or wrong object, records the
 * answer in GameControl's data and saves. The handler then shows that choice's reply, and the
 * static dialog flag is shared with DialogManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestionManager : MonoBehaviour
{
    public Text dialogText;
    public Animator anim;
    public Button continueButton;

    private Queue<string> sentences;
    private Question question;

    void Start()
    {
        sentences = new Queue<string>();
    }

    public void StartQuestion(Question question)
    {

        // A question is asked only once: it is skipped when marked done or when the game data
        // already records an answer.
        if(question.done || FindObjectOfType<GameControl>().gameData.answeredQuestion)
        {
            return;
        }

        Debug.Log("Starting question");
        anim.SetBool("IsOpen", true);

        this.question = question;
        sentences.Clear();

        // Clearing first keeps handlers from stacking when a question starts more than once.
        continueButton.onClick.RemoveAllListeners();

        foreach (string sentence in question.questions)
        {
            sentences.Enqueue(sentence);
        }

        continueButton.onClick.AddListener(DisplayNextQuestion);

        DisplayNextQuestion();

    }

    public void DisplayNextSentence()
    {
        Debug.Log("Displaying next sentence");
        if (sentences.Count == 0)
        {
            EndDialog();
            return;
        }

        DialogManager.dialogIsDisplayed = true;
        string sentence = sentences.Dequeue();
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
    }

    public void DisplayNextQuestion()
    {
        Debug.Log("Displaying next question");
        if (sentences.Count == 0)
        {
            // Each label is written into the first Text component found under its choice object.
            question.objFirstChoice.GetComponentInChildren<Text>().text = question.firstChoice;
            question.objSecondChoice.GetComponentInChildren<Text>().text = question.secondChoice;
            question.objThirdChoice.GetComponentInChildren<Text>().text = question.thirdChoice;

            question.objFirstChoice.SetActive(true);
            question.objSecondChoice.SetActive(true);
            question.objThirdChoice.SetActive(true);

            continueButton.gameObject.SetActive(false);
            // DisplayNextQuestion is removed so that ChoiceDone can wire continue to
            // DisplayNextSentence instead.
            continueButton.onClick.RemoveAllListeners();

            return;
        }

        DialogManager.dialogIsDisplayed = true;
        string sentence = sentences.Dequeue();
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
    }

    public void FirstChoiceSelected()
    {
        // rightAnswer is 1-based, so rightAnswer 2 makes only SecondChoiceSelected count as right.
        ChoiceDone(question.rightAnswer == 1);
        // The queue is empty here, so the reply shows at once and the next continue press reaches
        // EndDialog.
        sentences.Enqueue(question.firstSelectedText);
        DisplayNextSentence();
    }

    public void SecondChoiceSelected()
    {
        ChoiceDone(question.rightAnswer == 2);
        sentences.Enqueue(question.secondSelectedText);
        DisplayNextSentence();
    }

    public void ThirdChoiceSelected()
    {
        ChoiceDone(question.rightAnswer == 3);
        sentences.Enqueue(question.thirdSelectedText);
        DisplayNextSentence();
    }

    private void ChoiceDone(bool isRight)
    {
        question.objFirstChoice.SetActive(false);
        question.objSecondChoice.SetActive(false);
        question.objThirdChoice.SetActive(false);
        continueButton.gameObject.SetActive(true);

        continueButton.onClick.AddListener(DisplayNextSentence);

        if(isRight)
        {
            // An object tagged "MovingPlatform" is set running instead of being hidden; any other
            // object is deactivated.
            if(question.right.tag == "MovingPlatform")
            {
                question.right.GetComponent<MovingPlateform>().running = true;
            } else
            {
                question.right.SetActive(false);
            }
        }
        else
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

        // The answer is saved right away so it survives a reload, and StartQuestion refuses
        // further questions once it is recorded.
        FindObjectOfType<GameControl>().gameData.answeredQuestion = true;
        FindObjectOfType<GameControl>().gameData.answerWasRight = isRight;
        FindObjectOfType<GameControl>().SaveGame("save");

        question.done = true;
    }


    private void EndDialog()
    {
        Debug.Log("End of the dialog");
        // Unlike DialogManager's end, this closes the panel without running any callback.
        DialogManager.dialogIsDisplayed = false;
        anim.SetBool("IsOpen", false);
    }

    IEnumerator TypeSentence(string sentence)
    {
        dialogText.text = string.Empty;
        foreach (char letter in sentence.ToCharArray())
        {
            dialogText.text += letter;
            yield return null;
        }
    }
}
