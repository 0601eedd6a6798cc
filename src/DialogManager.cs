/*
 * Shows a Dialog sentence by sentence in a UI text, typing one character per frame. StartDialog
 * queues the sentences, opens the panel through the animator and wires the continue button to
 * DisplayNextSentence. Each press dequeues the next line, and when the queue is empty EndDialog
 * closes the panel and runs actionAtEnd. The static dialogIsDisplayed flag, which QuestionManager
 * also sets, blocks a new dialog while one is showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour
{
    public delegate void ActionAtEnd();

    public static bool dialogIsDisplayed = false;

    public Text dialogText;
    public Animator anim;
    public Button continueButton;
    public ActionAtEnd actionAtEnd;

    private Queue<string> sentences;

    void Start()
    {
        sentences = new Queue<string>();
        dialogIsDisplayed = false;
    }

    public void StartDialog(Dialog dialog)
    {
        if (dialogIsDisplayed)
        {
            return;
        }

        Debug.Log("Starting dialog");
        anim.SetBool("IsOpen", true);

        sentences.Clear();
        // Clearing listeners first keeps repeated dialogs from stacking handlers, so one press
        // advances exactly one sentence.
        continueButton.onClick.RemoveAllListeners();

        foreach (string sentence in dialog.sentences)
        {
            sentences.Enqueue(sentence);
        }

        continueButton.onClick.AddListener(DisplayNextSentence);

        DisplayNextSentence();

    }

    public void DisplayNextSentence()
    {
        Debug.Log("Displaying next sentence");
        if (sentences.Count == 0)
        {
            EndDialog();
            return;
        }

        dialogIsDisplayed = true;
        string sentence = sentences.Dequeue();
        // Stopping the previous typing coroutine keeps two coroutines from writing into the same
        // text.
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
    }


    private void EndDialog()
    {
        Debug.Log("End of the dialog");
        dialogIsDisplayed = false;
        anim.SetBool("IsOpen", false);
        // The end action runs once; a dialog whose caller set none just closes.
        ActionAtEnd action = actionAtEnd;
        actionAtEnd = null;
        action?.Invoke();
    }

    IEnumerator TypeSentence(string sentence)
    {
        dialogText.text = string.Empty;
        foreach (char letter in sentence.ToCharArray())
        {
            dialogText.text += letter;
            // yield return null waits one frame, so a 20-letter sentence takes 20 frames to
            // appear.
            yield return null;
        }
    }
}
