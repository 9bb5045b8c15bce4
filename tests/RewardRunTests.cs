/*
 * Checks in the host that the star chest and the boss reward pay clovers, raise their targets and
 * unlock hard mode, and that clearing level 24 shows the stage-end prompt.
 */
using Xunit;

public class RewardRunTests
{
    [Fact]
    public void StarChestGivesCloversAndATipAndRaisesItsTarget()
    {
        // With 12 stars the chest target reads 12/12. Claiming it shows a tip, raises the target
        // to 12/24 and leaves Home with 2 clovers.
        string data = HostRun.Played("Star0", "12");
        string output = HostRun.Run(data, HostRun.ToLevels + "show;tap StageLv0/Reward;wait 0.5;show;tap Bt_Back;wait 3;tap Bt_Home;wait 3;show");
        Assert.Contains("Reward/StarNum = \"12/12\"", HostRun.Shown(output, 0));
        Assert.Contains("StageLv0/Reward = #3", HostRun.Shown(output, 0));
        Assert.Contains("TipsManager/Tip(Clone)", HostRun.Shown(output, 1));
        Assert.Contains("Reward/StarNum = \"12/24\"", HostRun.Shown(output, 1));
        Assert.Contains("Home/Clover = \"2\"", HostRun.Shown(output, 2));
    }

    [Fact]
    public void BossRewardPaysTargetsAndUnlocksHardMode()
    {
        // Record 20 and ScoreAll 250 meet targets of 10, 200 and 20. Claiming all three raises the
        // first two to 20 and 400, unlocks the third and removes its button, and Home ends with 3
        // clovers.
        string data = HostRun.Played("Record0", "20", "ScoreAll0", "250");
        string output = HostRun.Run(data, HostRun.ToLevels + "tap Bt_Hard;wait 1;show;tap Bt_BossReward;wait 1;show;tap Target0/Target0;wait 0.2;tap Target1/Target1;wait 0.2;tap Target2/Target2;wait 0.5;show;"
            + "tap BG/Bt_close;wait 1;tap Bt_Hard;wait 1;show;tap Bt_Normal;wait 1;show;tap Bt_Back;wait 3;tap Bt_Home;wait 3;show");
        // Lv1's sprite is #6 before hard mode unlocks. It becomes #18 in hard mode after the
        // claims and returns to #6 in normal mode.
        Assert.Contains("StageLv0/Pages/Page0/Lv1 = #6", HostRun.Shown(output, 0));
        Assert.Contains("Target0/Target = \"20/10\"", HostRun.Shown(output, 1));
        Assert.Contains("Target1/Target = \"250/200\"", HostRun.Shown(output, 1));
        Assert.Contains("Target2/Target = \"20/20\"", HostRun.Shown(output, 1));
        Assert.Contains("Target0/Target = \"20/20\"", HostRun.Shown(output, 2));
        Assert.Contains("Target1/Target = \"250/400\"", HostRun.Shown(output, 2));
        Assert.Contains("Target2/Lock = \"已解锁\"", HostRun.Shown(output, 2));
        Assert.DoesNotContain("BG/Target2/Target2,", HostRun.Shown(output, 2));
        Assert.Contains("StageLv0/Pages/Page0/Lv1 = #18", HostRun.Shown(output, 3));
        Assert.Contains("StageLv0/Pages/Page0/Lv1 = #6", HostRun.Shown(output, 4));
        Assert.Contains("Home/Clover = \"3\"", HostRun.Shown(output, 5));
    }

    [Fact]
    public void ClearingTheLastLevelOfAStageShowsThePrompt()
    {
        // Challenge_LV0 at 24 makes level 24 playable, and it sits on the page reached through
        // ArrowR.
        string data = HostRun.Played("Challenge_LV0", "24");
        string output = HostRun.Run(data, HostRun.ToHome + "tap Gift/Bt_NO;wait 1;tap Bt_Challenge;wait 3;tap Stage0;wait 3;tap StageLv0/ArrowR;wait 1;tap Lv24;wait 1;tap Bt_Start;wait 3;" + HostRun.Flights(6, 0.8f)
            + "show;tap Prompt/bg/Bt_Close;wait 4;show");
        // After six flights the success panel and the prompt show with the game paused. Closing
        // the prompt returns to that level page, which shows ArrowL.
        Assert.Contains("SceneM/Prompt", HostRun.Shown(output, 0));
        Assert.Contains("SceneM/Success/Challenge", HostRun.Shown(output, 0));
        Assert.Contains("(paused)", HostRun.Shown(output, 0));
        Assert.Contains("ChooseLv/Lv/StageLv0/ArrowL", HostRun.Shown(output, 1));
        Assert.DoesNotContain("SceneM/Prompt", HostRun.Shown(output, 1));
    }
}
