using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One short test a job of the game, played through the start's level scenes.</summary>
public class JobTests : Level
{
    [Fact]
    public void ArrowsMoveAndTurnTheCatAndItJumpsOnlyFromTheGround()
    {
        Play("hold right 10");
        Assert.Equal(2, Cat.transform.position.x, 3);
        Play("hold left 1");
        Assert.False(Cat.IsFacingRight());
        Play("hold space 1", "wait 5");
        float rising = Cat.GetComponent<Rigidbody2D>().velocity.y;
        Assert.True(rising > 0);
        Play("hold up 1");
        Assert.True(Cat.GetComponent<Rigidbody2D>().velocity.y < rising);
    }

    [Fact]
    public void OnTheIceFloorTheCatSlidesOnInsteadOfStopping()
    {
        Play("put 2 0.5", "hold right 5", "wait 5");
        Assert.Equal(0, Cat.GetComponent<Rigidbody2D>().velocity.x);
        Play("put 8 0.5", "wait 2", "hold right 5", "wait 5");
        Assert.True(Cat.GetComponent<Rigidbody2D>().velocity.x > 1);
    }

    [Fact]
    public void TheCameraFollowsPansDownAtMostThreeUnitsAndStaysOnceTheCatIsDead()
    {
        Transform camera = Object.FindObjectOfType<CameraController>().transform;
        Play("hold right 10");
        Assert.Equal(Cat.transform.position.x, camera.position.x);
        Play("hold down 100");
        Assert.InRange(camera.position.y, Cat.transform.position.y - 3.11f, Cat.transform.position.y - 3);
        Play("put 120 1", "wait 60");
        Assert.False(Cat.IsAlive());
        Vector3 still = camera.position;
        Play("wait 20");
        Assert.Equal(still, camera.position);
    }

    [Fact]
    public void TheWalkerStartsWhenTheCatComesNearAndAStompKillsIt()
    {
        GameObject walker = Find("Ennemie");
        Play("put 19 0.5", "wait 10");
        Assert.Equal(30, walker.transform.position.x);
        Play("put 21 0.5", "wait 10");
        Assert.True(walker.transform.position.x < 30);
        Put(walker.transform.position.x, 1.55f);
        Play("wait 10");
        Assert.False(walker.GetComponent<Ennemie>().IsAlive());
        Assert.True(Cat.IsAlive());
        Play("wait 150");
        Assert.False(walker);
    }

    [Fact]
    public void TheFlyingEnemyChasesTheCatAndIsStompedFromTheAir()
    {
        Transform flyer = Find("FlyingEnnemie").transform;
        Play("put 44 0.5", "wait 20");
        Assert.True(flyer.position.x < 50 && flyer.position.y < 3);
        Put(flyer.position.x, flyer.position.y + 1.5f);
        Play("wait 10");
        Assert.False(flyer.GetComponent<FlyingEnnemie>().IsAlive());
        Assert.True(Cat.IsAlive());
    }

    [Fact]
    public void ThePathEnemyWalksBetweenItsPointsAndPauses()
    {
        Transform walker = Find("PathEnnemie").transform;
        Play("put 62 0.5", "wait 110");
        Assert.Equal(66, walker.position.x);
        Play("wait 30");
        Assert.Equal(66, walker.position.x);
        Play("wait 150");
        Assert.True(walker.position.x > 68);
    }

    [Fact]
    public void TheEnnemieControllerWalksOrFliesByItsFlagAndIsStomped()
    {
        Transform walking = Find("WalkingController").transform, flying = Find("FlyingController").transform;
        Play("put 97 0.5", "wait 25");
        Assert.True(walking.position.x < 90);
        Assert.True(flying.position.x < 105 && flying.position.y < 3);
        Put(walking.position.x, 1.55f);
        Play("wait 10");
        Assert.False(walking.GetComponent<EnnemieController>().IsAlive());
    }

    [Fact]
    public void TheDeadlyPitKillsAndTheSpikeDropsWhenTheCatComesUnderIt()
    {
        Transform spike = Find("FallingSpike").transform;
        Play("put 128 0.5", "wait 10");
        Assert.Equal(5.5f, spike.position.y);
        Play("put 130 0.5", "wait 10");
        Assert.True(spike.position.y < 5.4f);
        Play("put 120 1", "wait 60");
        Assert.False(Cat.IsAlive());
    }

    [Fact]
    public void TheBouncyAreaBouncesAtOnceAndTheTrampolineRaisesTheJumpWhileTouched()
    {
        SpriteRenderer trampoline = Find("Trampoline").GetComponent<SpriteRenderer>();
        Play("put 140 0.6", "wait 30");
        Assert.True(Cat.transform.position.y > 4);
        Play("put 150 0.6", "wait 10");
        Assert.Equal("TrampolineOff", trampoline.sprite.name);
        Assert.Equal(0.5f, Cat.transform.position.y, 3);
        Play("hold space 1", "wait 30");
        Assert.True(Cat.transform.position.y > 4);
        Assert.Equal("TrampolineOn", trampoline.sprite.name);
        Assert.Equal(300, Cat.jumpForce);
    }

    [Fact]
    public void PlatformsMoveBetweenPointsPauseWaitForARiderAndCarryTheCat()
    {
        Transform running = Find("RunningPlatform").transform, waiting = Find("WaitingPlatform").transform;
        Play("wait 230");
        Assert.Equal(164.5f, running.position.x);
        Play("wait 30");
        Assert.Equal(164.5f, running.position.x);
        Assert.Equal(173.5f, waiting.position.x);
        Play("put 173.5 0.6", "wait 100");
        Assert.True(waiting.position.x > 175);
        Assert.Equal(waiting.position.x, Cat.transform.position.x, 3);
    }

    [Fact]
    public void TheLeverTurnsOffStartsItsPlatformAndHidesItsGate()
    {
        GameObject gate = Find("LeverGate");
        MovingPlateform platform = Find("LeverPlatform").GetComponent<MovingPlateform>();
        Play("put 186 0.5", "wait 2");
        Assert.Equal("LeverOff", Find("Lever").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(platform.running);
        Assert.False(gate.activeInHierarchy);
    }

    [Fact]
    public void TheAlienPatrolsTalksOnceWhenTheCatComesNearAndThenHidesTheDoor()
    {
        Transform alien = Find("Alien").transform;
        GameObject door = Find("Door");
        Play("wait 50");
        Assert.True(alien.position.x < 210);
        Play("put 202 0.5", "wait 40");
        Assert.Equal("Hello, little cat.", Find("DialogText").GetComponent<Text>().text);
        Assert.True(door.activeInHierarchy);
        Play("click Continue", "wait 40", "click Continue", "wait 10");
        Assert.False(door.activeInHierarchy);
        Assert.False(DialogManager.dialogIsDisplayed);
    }

    [Fact]
    public void DialogLinesAreTypedALetterAFrameAndContinueStepsThroughThemAndCloses()
    {
        Text text = Find("DialogText").GetComponent<Text>();
        Play("click Talk");
        Assert.Equal("A", text.text);
        Play("wait 2");
        Assert.Equal("Arr", text.text);
        Play("wait 30", "click Continue");
        Assert.Equal("M", text.text);
        Play("wait 30", "click Continue");
        Assert.DoesNotContain("Continue", Host.Shown().Select(button => button.gameObject.name));
    }

    [Fact]
    public void TheQuestionShowsItsLinesThreeChoicesAndTheReplyAndTheRightAnswerStartsTheLift()
    {
        Text text = Find("QuestionText").GetComponent<Text>();
        MovingPlateform lift = Find("QuestionPlatform").GetComponent<MovingPlateform>();
        Play("put 228 0.5", "wait 30");
        Assert.Equal("A question for you.", text.text);
        Play("click QuestionContinue", "wait 30", "click QuestionContinue");
        Assert.Equal(new[] { "FirstChoice", "SecondChoice", "ThirdChoice" }, Host.Shown().Select(button => button.gameObject.name).Where(name => name.EndsWith("Choice")));
        Assert.Equal("Nine", Find("ThirdChoice").GetComponent<Text>().text);
        Play("click ThirdChoice", "wait 10");
        Assert.Equal("Right!", text.text);
        Assert.True(lift.running);
        Assert.True(Find("QuestionWall").activeInHierarchy);
    }

    [Fact]
    public void TheLevelEndTalksThenSavesAndLoadsTheNextLevelAndTheLastLevelReloadsItself()
    {
        Answer("ThirdChoice");
        Play("click QuestionContinue");
        Play("put 249 0.5", "wait 40");
        Assert.Equal("Well done!", Find("DialogText").GetComponent<Text>().text);
        Play("click Continue", "click Continue", "wait 1");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Contains("\"savedScene\":\"Level2\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "save")));
        Assert.False(Find("QuestionPlatform").GetComponent<MovingPlateform>().running);
        Play("put 249 0.5", "wait 2", "click Continue", "click Continue", "wait 1");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Equal(0, Cat.transform.position.x);
    }

    [Fact]
    public void ThePauseMenuPausesResumesRestartsAndExits()
    {
        Play("click Pause", "hold right 10");
        Assert.Equal(0, Cat.transform.position.x);
        Play("click Resume", "hold right 10");
        Assert.Equal(2, Cat.transform.position.x, 3);
        Play("click Pause", "click Restart", "wait 1");
        Assert.Equal(0, Cat.transform.position.x);
        Assert.Equal(1, Time.timeScale);
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Play("click Pause", "click Exit");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void EachCheatCodeDoesItsPart()
    {
        CheatControl cheats = Object.FindObjectOfType<CheatControl>();
        CatController cat = Cat;
        Play("type immoxf", "put 28 0.5", "wait 200");
        Assert.True(cat && cat.IsAlive());
        Play("type 123fly", "type hotaru", "type axturl", "type speedz");
        Assert.True(cheats.flyingArea.active);
        Assert.False(cheats.ennemies.active);
        Assert.True(cat.GetComponent<Collider2D>().isTrigger);
        Assert.Equal(20, cat.maxSpeed);
    }

    [Fact]
    public void GameControlSavesOnEntryAndAfterTheQuestionAndKeepsItsDataAcrossLoads()
    {
        string save = Path.Combine(Application.persistentDataPath, "save");
        File.Delete(save);
        Host.Start();
        Assert.Contains("\"savedScene\":\"Level1\"", File.ReadAllText(save));
        GameControl gameControl = Object.FindObjectOfType<GameControl>();
        GameData gameData = gameControl.gameData;
        Answer("FirstChoice");
        Assert.Contains("\"answeredQuestion\":true,\"answerWasRight\":false", File.ReadAllText(save));
        Play("put 120 1", "wait 250");
        Assert.Same(gameControl, Object.FindObjectOfType<GameControl>());
        Assert.Same(gameData, gameControl.gameData);
    }
}
