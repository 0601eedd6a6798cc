using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : Level
{
    [Fact]
    public void ASideBiteKillsTheCatAndTheLevelReloadsThreeSecondsLater()
    {
        Play("put 28 0.5", "wait 30");
        CatController dead = Cat;
        Assert.False(dead.IsAlive());
        Assert.True(Find("Ennemie").GetComponent<Ennemie>().IsAlive());
        Play("wait 140");
        Assert.True(dead);
        Play("wait 20");
        Assert.False(dead);
        Assert.True(Cat.IsAlive());
    }

    [Fact]
    public void AFlyersStompNeedsTheCatInTheAir()
    {
        // The cat stands on the pit's edge; the flyer comes at its feet from below the overhang.
        GameObject flyer = Find("FlyingEnnemie");
        Play("put 117.9 0.5", "wait 2");
        flyer.transform.position = new Vector3(118.6f, -0.5f);
        Play("wait 10");
        Assert.False(Cat.IsAlive());
        Assert.True(flyer.GetComponent<FlyingEnnemie>().IsAlive());
    }

    [Fact]
    public void ACheatNeedsItsWholeSequenceAStrayKeyResetsItAndTogglesFlipBack()
    {
        CheatControl cheats = Object.FindObjectOfType<CheatControl>();
        Play("type hxturl");
        Assert.False(Cat.GetComponent<Collider2D>().isTrigger);
        Play("type immqoxf");
        Assert.True(Cat.canDie);
        Play("type 123fly", "type 123fly");
        Assert.False(cheats.flyingArea.active);
    }

    [Fact]
    public void TheQuestionStaysClosedOnceAnsweredAndAWrongAnswerIsReappliedAfterAReload()
    {
        GameObject wall = Find("QuestionWall");
        Answer("FirstChoice");
        Play("click QuestionContinue", "wait 10");
        Assert.False(wall.activeInHierarchy);
        Assert.False(Find("QuestionPlatform").GetComponent<MovingPlateform>().running);
        Assert.False(Find("QuestionPanel").GetComponent<Animator>().GetBool("IsOpen"));
        Play("put 120 1", "wait 250", "put 228 0.5", "wait 10");
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), transform => transform.gameObject.name == "QuestionWall");
        Assert.False(Find("QuestionPanel").GetComponent<Animator>().GetBool("IsOpen"));
    }

    [Fact]
    public void AWaitingPlatformHeadsBackToItsFirstPointWhenItsRiderLeaves()
    {
        Transform waiting = Find("WaitingPlatform").transform;
        Play("put 173.5 0.6", "wait 100");
        Assert.True(waiting.position.x > 174.5f);
        Play("put 170 0.5", "wait 100");
        Assert.Equal(173.5f, waiting.position.x);
    }
}
