/*
 * Serializable set of lines that DialogManager shows one at a time, edited as multi-line text.
 */
using UnityEngine;

[System.Serializable]
public class Dialog
{
    [TextArea(1, 10)]
    public string[] sentences;
}
