/*
 * Pause menu. Open shows three buttons and freezes time with a timeScale of 0, and Continue hides
 * them and restores 1. RestartLevel reloads the active scene and resets timeScale, because that
 * global value persists across scene loads. Exit quits the application.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public Button continueButton;
    public Button restartLevelButton;
    public Button exitButton;

    public void Open()
    {
        continueButton.gameObject.SetActive(true);
        restartLevelButton.gameObject.SetActive(true);
        exitButton.gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    public void Continue()
    {
        continueButton.gameObject.SetActive(false);
        restartLevelButton.gameObject.SetActive(false);
        exitButton.gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    public void RestartLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1;
    }

    public void Exit()
    {
        Application.Quit();
    }
}
