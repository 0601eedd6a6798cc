using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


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
