/*
 * Starts its Dialog on the scene's DialogManager whenever TriggerDialog is called, for example
 * from a UI event.
 */
using UnityEngine;

public class DialogTrigger : MonoBehaviour
{
    public Dialog dialog;

    public void TriggerDialog()
    {
        FindObjectOfType<DialogManager>().StartDialog(dialog);
    }
}
