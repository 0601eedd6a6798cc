/*
 * Serializable data for a three-choice quiz. It holds the lines asked before the choices, a label
 * and reply text per choice, the right answer numbered 1 to 3, the choice button objects, the
 * objects acted on for a right or wrong answer, and a done flag.
 */
using UnityEngine;

[System.Serializable]
public class Question
{
    [TextArea(1, 10)]
    public string[] questions;

    [TextArea(1, 10)]
    public string firstChoice;

    [TextArea(1, 10)]
    public string secondChoice;

    [TextArea(1, 10)]
    public string thirdChoice;

    [TextArea(1, 10)]
    public string firstSelectedText;

    [TextArea(1, 10)]
    public string secondSelectedText;

    [TextArea(1, 10)]
    public string thirdSelectedText;

    public int rightAnswer;

    public GameObject objFirstChoice;
    public GameObject objSecondChoice;
    public GameObject objThirdChoice;

    public GameObject right;
    public GameObject wrong;

    public bool done;
}
