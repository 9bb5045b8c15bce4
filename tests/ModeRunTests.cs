using Xunit;

public class ModeRunTests
{
    [Fact]
    public void ThistleRunCountsSecondsAndEndsWithScoreAndRecord()
    {
        string data = HostRun.Played("Record0", "5");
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
    public void SpiderIntroBlocksInputThenHitsScoreUntilTheRunEnds()
    {
        string flights = "tap Fly;wait 1.0;" + HostRun.Flights(5, 0.8f) + "show;" + HostRun.Flights(7, 0.8f);
        string output = HostRun.Run(HostRun.Played(), HostRun.ToLevels + "tap StageLv0/Bt_Spider;wait 3;tap Fly;show;wait 8;" + flights + "wait 3;show");
        Assert.Contains("Fly: covered by NoClick", output);
        Assert.Contains("Boss_Stage2(Clone) (Boss_appear)", HostRun.Shown(output, 0));
        Assert.Contains("Boss_Stage2(Clone) (Boss_normal)", HostRun.Shown(output, 1));
        Assert.Contains("Enemy7M(Clone)", HostRun.Shown(output, 1));
        Assert.Contains("Score :20", output);
        string end = HostRun.Shown(output, 2);
        Assert.Contains("End/Thistle/Score = \"20\"", end);
        Assert.Contains("End/Thistle/Record = \"20\"", end);
        Assert.Contains("SceneM/BossReward", end);
    }

    [Fact]
    public void WeatherPlaysWithItsMusicAndChangesAfterItsTime()
    {
        string output = HostRun.Run(HostRun.Played(), HostRun.StartLv1 + "show;wait 240;show");
        Assert.Contains("effects: WeatherM/Weather_Wind", HostRun.Shown(output, 0));
        Assert.Contains("music: BGM_Wind volume 0.8", HostRun.Shown(output, 0));
        Assert.Contains("effects: WeatherM/Weather_Fogging", HostRun.Shown(output, 1));
        Assert.Contains("music: BGM_Fogging volume 0.8", HostRun.Shown(output, 1));
    }
}
