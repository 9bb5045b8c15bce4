/*
 * Tests tween-driven motion by advancing the simulated clock with Engine.Run and checking
 * positions and scales at chosen times. ChallengeKey bobbing is checked on a fresh engine, the
 * hero shrinking at the door before GameSuccess on the loaded main scene, and ChangePage sliding
 * to its last page.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class TweenButtonTests
{
    [Fact]
    public void KeyBobsDownAndUpUntilDisabled()
    {
        EngineFixture.Fresh();
        GameObject key = new GameObject("Key");
        key.AddComponent<ChallengeKey>();
        Engine.Run(1.4f);
        // The key reaches its low point of -0.2 at 1.4 seconds and returns near 0 after another
        // 1.4.
        Assert.Equal(-0.2f, key.transform.position.y, 2);
        Engine.Run(1.4f);
        Assert.Equal(0f, key.transform.position.y, 1);
        Engine.Run(0.5f);
        key.SetActive(false);
        float y = key.transform.position.y;
        // Disabling the key leaves no iTween on it, and re-enabling it restarts the downward bob.
        Assert.Equal(0, iTween.Count(key));
        key.SetActive(true);
        Engine.Run(0.2f);
        Assert.True(key.transform.position.y < y);
    }

    [Fact]
    public void HeroAtTheDoorShrinksAndSucceedsAfterTwoSeconds()
    {
        MainFixture.Load();
        SceneCtrl.Instance.PlayerCtrl.SetActive(true);
        GameObject hero = GameObject.FindGameObjectWithTag("Player");
        Engine.Run(0.6f);
        // Door_P lies 0.5 to the hero's right, and the door's box sits on the hero so the two
        // overlap at once.
        ChallengeLVCtrl.Door_P = hero.transform.position + new Vector3(0.5f, 0f, 0f);
        GameEventManager.TriggerGameStart();
        GameObject door = new GameObject("Door");
        door.tag = "target";
        door.transform.position = hero.transform.position;
        SceneKit.Box(door, 1f, 1f, true);
        bool succeeded = false;
        GameEventManager.GameEvent done = () => succeeded = true;
        GameEventManager.GameSuccess += done;
        // GameSuccess must not fire by 1.8 seconds but must fire by 2.2, leaving the hero at zero
        // scale.
        Engine.Run(1.8f);
        Assert.False(succeeded);
        Engine.Run(0.4f);
        GameEventManager.GameSuccess -= done;
        Assert.True(succeeded);
        Assert.Equal(Vector3.zero, hero.transform.localScale);
    }

    [Fact]
    public void MoveEndSlidesToTheLastPage()
    {
        EngineFixture.Fresh();
        GameObject pages = new GameObject("Pages");
        ChangePage pager = pages.AddComponent<ChangePage>();
        pager.Page_Max = 3;
        pager.Distance_page = 10f;
        pager.MoveTime = 0.5f;
        pager.ArrowL = new GameObject("ArrowL");
        pager.ArrowR = new GameObject("ArrowR");
        pager.MoveEnd();
        Engine.Run(1f);
        // Three pages 10 apart put the last one at -(3 - 1) * 10 = -20, and the right arrow is
        // hidden there.
        Assert.Equal(-20f, pages.transform.localPosition.x, 3);
        Assert.False(pager.ArrowR.activeSelf);
    }
}
