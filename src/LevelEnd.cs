/*
 * When the Player enters the trigger, this plays the assigned dialog and hands the dialog manager
 * EndLevel as its end callback. EndLevel clears the question state, saves, and loads the next
 * scene by build index, or reloads the current scene for the last level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelEnd : MonoBehaviour
{
    public Dialog dialog;
    public bool isLastLevel;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            Debug.Log("Level is finished!");
            DialogManager dm = FindObjectOfType<DialogManager>();
            dm.actionAtEnd = new DialogManager.ActionAtEnd(EndLevel);
            dm.StartDialog(dialog);

        }
    }

    void EndLevel()
    {
        Debug.Log("END THE LEVEL");
        FindObjectOfType<GameControl>().gameData.answeredQuestion = false;
        FindObjectOfType<GameControl>().gameData.answerWasRight = false;
        // SaveGame writes sceneWasSaved as true into the file; resetting it afterwards leaves the
        // in-memory flag false for the next scene.
        FindObjectOfType<GameControl>().SaveGame("save");
        FindObjectOfType<GameControl>().gameData.sceneWasSaved = false;
        if(isLastLevel)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        } else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
