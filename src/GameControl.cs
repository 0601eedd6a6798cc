using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Keeps the game data across scene loads and writes it to the save file.
/// </summary>
public class GameControl : MonoBehaviour
{
    public GameData gameData = new GameData();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Fills the save file info, then writes gameData as JSON to fileName in the persistent data path.
    /// </summary>
    public void SaveGame(string fileName)
    {
        gameData.lastSaveFile = fileName;
        gameData.lastSaveTime = DateTime.Now.Ticks;
        gameData.savedScene = SceneManager.GetActiveScene().name;
        gameData.sceneWasSaved = true;
        File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), JsonUtility.ToJson(gameData));
    }
}


[System.Serializable]
public class GameFlag
{
    public string flag;
    public int value;

    public GameFlag() { }
    public GameFlag(string flag, int value)
    {
        this.flag = flag;
        this.value = value;
    }
}


[System.Serializable]
public class GameData
{
    public int currentChapter = 1;
    public List<GameFlag> gameFlags;

    //Saves after question
    public bool answeredQuestion = false;
    public bool answerWasRight = false;

    //Save file info
    public string lastSaveFile;
    public long lastSaveTime;
    public string savedScene;
    public bool sceneWasSaved = false;

    /// <summary>
    /// Starts a fresh save at chapter one with an empty flag list, so gameFlags is never null on
    /// new data.
    /// </summary>
    public GameData() {
        this.currentChapter = 1;
        savedScene = string.Empty;
        gameFlags = new List<GameFlag>();        //flag storage
        answeredQuestion = false;
        answerWasRight = false;
        sceneWasSaved = false;
    }
}
