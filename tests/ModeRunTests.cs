/*
 * Plays Thistle and Spider runs and a weather level in the host, tapping Fly at set intervals.
 * Scores, records, boss states, props and weather effects are read from the shows. Each save comes
 * from HostRun.Played with the ints that case needs.
 */
using Xunit;

public class ModeRunTests
{
    [Fact]
    public void ThistleRunCountsSecondsAndEndsWithScoreAndRecord()
    {
        string data = HostRun.Played("Record0", "5");
        // Two Fly taps are 0.8 and 0.7 seconds apart. The first show has score 0 and the thorns.
        // The run ends with Main_Thistle at 1 and the end panel at 0, while the saved record of 5
        // stays.
        string output = HostRun.Run(data, HostRun.ToLevels + "tap StageLv0/Bt_Thistle;wait 3;show;tap Fly;wait 0.8;tap Fly;wait 0.7;show");
        Assert.Contains("Main_Thistle/Score = \"0\"", HostRun.Shown(output, 0));
        Assert.Contains("Main_Thistle/Right/Thistle_right", HostRun.Shown(output, 0));
        Assert.Contains("Thistle4(Clone)", HostRun.Shown(output, 0));
        string end = HostRun.Shown(output, 1);
        Assert.Contains("Main_Thistle/Score = \"1\"", end);
        Assert.Contains("End/Thistle/Score = \"0\"", end);
        Assert.Contains("End/Thistle/Record = \"5\"", end);
    }

    [Fact]
    public void ThistleHeroThroughAGapTurnsAtTheWallAndLives()
    {
        // With power 1 saved, the Skill tap is used after the first flight. After two more flights
        // the score is 2 and no end screen shows.
        string output = HostRun.Run(HostRun.Played("power", "1"), HostRun.ToLevels + "tap StageLv0/Bt_Thistle;wait 3;tap Fly;wait 0.3;tap Skill;wait 0.3;"
            + HostRun.Flights(2, 0.8f) + "show");
        Assert.Contains("Main_Thistle/Score = \"2\"", HostRun.Shown(output, 0));
        Assert.DoesNotContain("SceneM/End", HostRun.Shown(output, 0));
    }

    [Fact]
    public void SpiderIntroBlocksInputThenHitsScoreUntilTheRunEnds()
    {
        // The first flight waits 1.0 seconds, then twelve more follow 0.9 seconds apart.
        string flights = "tap Fly;wait 1.0;" + HostRun.Flights(12, 0.9f);
        string output = HostRun.Run(HostRun.Played(), HostRun.ToLevels + "tap StageLv0/Bt_Spider;wait 3;tap Fly;show;wait 9;" + flights + "wait 3;show");
        // A Fly tap during the boss intro is reported as covered by NoClick.
        Assert.Contains("Fly: covered by NoClick", output);
        Assert.Contains("Boss_Stage2(Clone) (Boss_appear)", HostRun.Shown(output, 0));
        // The score reaches 20. The end panel shows 20 as both score and record, and BossReward
        // opens.
        Assert.Contains("Score :20", output);
        string end = HostRun.Shown(output, 1);
        Assert.Contains("Boss_Stage2(Clone) (Boss_normal)", end);
        Assert.Contains("Enemy7M(Clone)", end);
        Assert.Contains("End/Thistle/Score = \"20\"", end);
        Assert.Contains("End/Thistle/Record = \"20\"", end);
        Assert.Contains("SceneM/BossReward", end);
    }

    [Fact]
    public void SpiderSkillPropFallsAndIsTakenByFlyingIntoIt()
    {
        string output = HostRun.Run(HostRun.Played(), HostRun.ToLevels + "tap StageLv0/Bt_Spider;wait 3;tap Fly;wait 8;" + HostRun.Flights(9, 0.8f)
            + "show;" + HostRun.Flights(2, 0.8f) + "show");
        // The skill prop is listed after nine flights and is gone after two more.
        Assert.Contains("Main_Spider/Prop_Skill = #1", HostRun.Shown(output, 0));
        Assert.DoesNotContain("Main_Spider/Prop_Skill", HostRun.Shown(output, 1));
    }

    [Fact]
    public void WeatherPlaysWithItsMusicAndChangesAfterItsTime()
    {
        // After 240 seconds the weather has changed from wind to fog, and its music has changed
        // with it, both at volume 0.8.
        string output = HostRun.Run(HostRun.Played(), HostRun.StartLv1 + "show;wait 240;show");
        Assert.Contains("effects: WeatherM/Weather_Wind", HostRun.Shown(output, 0));
        Assert.Contains("music: BGM_Wind volume 0.8", HostRun.Shown(output, 0));
        Assert.Contains("effects: WeatherM/Weather_Fogging", HostRun.Shown(output, 1));
        Assert.Contains("music: BGM_Fogging volume 0.8", HostRun.Shown(output, 1));
    }
}
