/*
 * Drives Thistle mode and the end screen in-process on the main scene. The tests set statics such
 * as ChallengeChoose.StageN, ButtonCtrl.bo_hard and DateCtrl values directly, then step frames and
 * read how the game responds. MainFixture.Load resets the engine, builds the main scene on an
 * empty save and runs its first frame before each case.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ModeRuleTests
{
    private static void OpenThistle()
    {
        MainFixture.Load();
        // Selects stage 0 in normal mode. bo_hard is static, so without this a value left by an
        // earlier test would carry over.
        ChallengeChoose.StageN = 0;
        ButtonCtrl.bo_hard = false;
        SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Main_Thistle);
        GameEventManager.TriggerGameStart();
    }

    [Fact]
    public void ThistleStagesFollowTheTimeSurvived()
    {
        OpenThistle();
        Engine.Step();
        // At the start, the collider count under Thistle_right minus one is 3.
        Assert.Equal(3, GameObject.Find("SceneM/Main_Thistle/Right/Thistle_right").GetComponentsInChildren<BoxCollider>().Length - 1);
        // Survived seconds of 10, 40, 80 and 140 give levels 1, 2, 3 and then 1 again. Meanwhile
        // the left thorns grow from 3 to 6 and the right thorns end at 5.
        int[] seconds = { 10, 40, 80, 140 };
        int[] levels = { 1, 2, 3, 1 };
        int[] thorns = { 3, 4, 5, 6 };
        for (int i = 0; i < seconds.Length; i++) {
            ThistleCtrl.Thistle_score = seconds[i];
            Engine.Step();
            Assert.Equal(levels[i], ThistleCtrl.Thistle_LV);
            Assert.Equal(thorns[i], Thistle_left.ThornL_n);
        }
        Assert.Equal(5, Thistle_right.ThornR_n);
    }

    [Fact]
    public void ScorePickUpAddsTenAndTheNextAppearsOnTheOtherSide()
    {
        OpenThistle();
        Score pickUp = Object.FindObjectOfType(typeof(Score)) as Score;
        float side = pickUp.transform.position.x;
        int before = DateCtrl.Score;
        // Moving the player onto the pickup and stepping twice collects it: the score rises by 10
        // and the next pickup appears at the mirrored x.
        GameObject.FindGameObjectWithTag("Player").transform.position = pickUp.transform.position;
        Engine.Step();
        Engine.Step();
        Assert.Equal(before + 10, DateCtrl.Score);
        Score next = Object.FindObjectOfType(typeof(Score)) as Score;
        Assert.Equal(-side, next.transform.position.x);
    }

    [Fact]
    public void RecordIsKeptWhenHigherAndTwentyOpensTheBossRewardOnce()
    {
        MainFixture.Load();
        ChallengeChoose.StageN = 0;
        ButtonCtrl.bo_hard = false;
        // CurrentScene is set without opening Thistle, so activating End alone is what updates the
        // record and may open the boss reward.
        SceneCtrl.CurrentScene = SceneCtrl.SceneName.Main_Thistle;
        DateCtrl.Record[0] = 0;
        GameObject end = SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.End];
        GameObject boss = SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.BossReward];
        // Scores of 15, 10, 25 and 30 leave records of 15, 15, 25 and 30, because the lower 10
        // keeps 15. The boss reward opens only at 25, the first score of at least twenty; 30 does
        // not open it again, and firstThistle ends as 1.
        int[] scores = { 15, 10, 25, 30 };
        int[] records = { 15, 15, 25, 30 };
        bool[] reward = { false, false, true, false };
        for (int i = 0; i < scores.Length; i++) {
            DateCtrl.Score = scores[i];
            end.SetActive(true);
            Assert.Equal(records[i], DateCtrl.Record[0]);
            Assert.Equal(reward[i], boss.activeSelf);
            end.SetActive(false);
            boss.SetActive(false);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("firstThistle"));
    }
}
