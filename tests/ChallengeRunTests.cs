/*
 * Plays the challenge mode through HostRun scripts: each script is a semicolon-separated list of
 * taps, waits, keys, press-drag-lift gestures, show and prefs commands, run against save data
 * built from key and value pairs by HostRun.Played. Each test then reads the printed output, and
 * HostRun.Shown picks the n-th show by index from 0. Refused taps appear in the output as "cannot
 * press" lines giving the reason. The tests cover the stage map and its locks, the start tip and
 * its props, clearing and replaying a level, death with revive and game over, the super gift after
 * repeated game overs, and pause.
 */
using Xunit;

public class ChallengeRunTests
{
    [Fact]
    public void MapShowsStagesLocksAndLevelPages()
    {
        string data = HostRun.Played("Challenge_LV0", "3", "Challenge_Star02", "2", "Star0", "68");
        // The first tap on Bt_Challenge is refused because the gift's cover lies over Home, so the
        // gift is dismissed with Gift/Bt_NO and the tap is repeated.
        string output = HostRun.Run(data, HostRun.ToHome + "tap Bt_Challenge;tap Gift/Bt_NO;wait 1;tap Bt_Challenge;wait 3;show;tap ArrowR;wait 1;tap Stage1;show;tap ArrowL;wait 1;show;tap ArrowR;wait 1;press 300 300;drag 600 300;lift;wait 1;tap Stage0;wait 3;show;"
            + "tap StageLv0/Pages/Page0/Lv4;tap StageLv0/ArrowR;wait 1;show;key Escape;wait 3;show;key Escape;wait 3;show");
        Assert.Contains("Stage0/StarNum = \"68/144\"", HostRun.Shown(output, 0));
        // With Star0 at 68, stage 1 reads 68/69 and offers only Lock/Bt_Buy; the second run, at 69
        // stars, opens its level list directly.
        Assert.Contains("Stage1/StarNum = \"68/69\"", HostRun.Shown(output, 1));
        Assert.DoesNotContain("StageM/Stage/Stage1,", HostRun.Shown(output, 1));
        Assert.Contains("Stage1/Lock/Bt_Buy", HostRun.Shown(output, 1));
        Assert.Contains("StageM/Stage/Stage0,", HostRun.Shown(output, 2));
        string page = HostRun.Shown(output, 3);
        Assert.Contains("Page0/Lv1 = #6", page);
        Assert.Contains("Page0/Lv2/star1 = #4", page);
        Assert.Contains("Page0/Lv2/star2 = #5", page);
        Assert.Contains("Page0/Lv4 = #7", page);
        // With Challenge_LV0 at 3, the Lv4 button on page 0 is refused because its collider is
        // off.
        Assert.Contains("cannot press SceneM/Main_Challenge/ChooseLv/Lv/StageLv0/Pages/Page0/Lv4: collider off", output);
        Assert.Contains("StageLv0/ArrowL", HostRun.Shown(output, 4));
        Assert.Contains("ChooseLv/StageM", HostRun.Shown(output, 5));
        Assert.Contains("SceneM/Home,", HostRun.Shown(output, 6));
        Assert.Contains("cannot press SceneM/Main_Challenge/ChooseLv/StageM/Stage/Stage1: covered by SceneM/Main_Challenge/ChooseLv/StageM/Stage/Stage1/Unlock", output);
        Assert.Contains("cannot press SceneM/Home/Bt_Challenge: covered by SystemModel/Cover", output);
        string unlocked = HostRun.Run(HostRun.Played("Star0", "69"), HostRun.ToMap + "tap ArrowR;wait 1;tap Stage1;wait 3;show");
        Assert.Contains("ChooseLv/Lv/StageLv1/Reward/StarNum", HostRun.Shown(unlocked, 0));
    }

    [Fact]
    public void StartTipShowsTheLevelAndUsesPropsFromStock()
    {
        string data = HostRun.Played();
        HostRun.SetEncoded(data, "Shield", 1);
        // A shield stock of 1 is spent by the tap, so the tip then shows 0 with the used sprite
        // and the player carries the shield after Bt_Start; slower, which the data does not set,
        // opens the prop shop instead.
        string output = HostRun.Run(data, HostRun.ToLevels + "tap Lv1;wait 1;show;tap slower;wait 1;show;tap Prop/Bt_close;wait 1;tap shield;show;tap Bt_Start;wait 3;show");
        Assert.Contains("StartLvTip/LVNum = \"1\"", HostRun.Shown(output, 0));
        Assert.Contains("StartLvTip/Turn = \"turn\"", HostRun.Shown(output, 0));
        Assert.Contains("SceneM/Prop/prop", HostRun.Shown(output, 1));
        Assert.Contains("StartLvTip/shield/Num = \"0\"", HostRun.Shown(output, 2));
        Assert.Contains("StartLvTip/shield = yishiyong", HostRun.Shown(output, 2));
        Assert.Contains("Player/shield = shield", HostRun.Shown(output, 3));
    }

    [Fact]
    public void LevelIsFlownThroughStarsKeyAndDoorToSuccess()
    {
        // Clearing level 1 with no earlier result pays +300, shows the second star, and saves
        // Challenge_LV0 as 2 and Challenge_Star01 as 3.
        string output = HostRun.Run(HostRun.Played(), HostRun.StartLv1 + "show;" + HostRun.Flights(6, 0.8f) + "wait 2;show;prefs;tap Success/Challenge/Bt_Back;wait 3;show");
        Assert.Contains("Level1(Clone)/N", HostRun.Shown(output, 0));
        Assert.Contains("SceneM/Success/Challenge", HostRun.Shown(output, 1));
        Assert.Contains("Money = \"+300\"", HostRun.Shown(output, 1));
        Assert.Contains("Success/Challenge/Star2 = star_get", HostRun.Shown(output, 1));
        Assert.Contains("Challenge_LV0 = 2", output);
        Assert.Contains("Challenge_Star01 = 3", output);
        Assert.Contains("ChooseLv/Lv/StageLv0", HostRun.Shown(output, 2));
    }

    [Fact]
    public void ReplayPaysOnlyForNewStarsAndNextOpensTheNextTip()
    {
        string data = HostRun.Played("Challenge_LV0", "2", "Challenge_Star01", "1");
        // With one star saved from before, the replay pays +100 and shows Star1 but not Star2;
        // Bt_Next then opens the start tip of level 2.
        string output = HostRun.Run(data, HostRun.StartLv1 + HostRun.Flights(6, 0.9f) + "wait 2;show;tap Bt_Next;wait 4;show");
        Assert.Contains("Money = \"+100\"", HostRun.Shown(output, 0));
        Assert.Contains("Success/Challenge/Star1 = star_get", HostRun.Shown(output, 0));
        Assert.DoesNotContain("Success/Challenge/Star2", HostRun.Shown(output, 0));
        Assert.Contains("StartLvTip/LVNum = \"2\"", HostRun.Shown(output, 1));
    }

    [Fact]
    public void DeathOffersTheReviveAtRisingPricesAndEndsInGameOver()
    {
        string data = HostRun.Played("firstDead", "1");
        HostRun.SetEncoded(data, "Clover", 7);
        string die = HostRun.Flights(2, 0.8f) + "wait 2;show;";
        // Three deaths on 7 clovers with firstDead set: the revives cost 1 and then 5, leaving 1
        // clover, so the third revive, priced 10, opens the prop shop showing 1 clover, and
        // closing the shop ends in game over.
        string output = HostRun.Run(data, HostRun.StartLv1 + die + "tap Bt_relive;wait 1.5;" + die + "tap Bt_relive;wait 1.5;"
            + die + "tap Bt_relive;wait 1;show;tap Prop/Bt_close;wait 6;show");
        Assert.Contains("Bt_relive/price = \"1\"", HostRun.Shown(output, 0));
        Assert.Contains("Bt_relive/price = \"5\"", HostRun.Shown(output, 1));
        Assert.Contains("Bt_relive/price = \"10\"", HostRun.Shown(output, 2));
        Assert.Contains("SceneM/Prop/shop", HostRun.Shown(output, 3));
        Assert.Contains("Prop/Clover = \"1\"", HostRun.Shown(output, 3));
        Assert.Contains("SceneM/End/Challenge", HostRun.Shown(output, 4));
    }

    [Fact]
    public void FirstDeathIsGuidedAndDeathWithoutStarsIsGameOver()
    {
        string data = HostRun.Played();
        HostRun.SetEncoded(data, "Clover", 1);
        // Without firstDead, the first death shows the guide mask and a revive priced 0, saves
        // firstDead as 1, and brings the player back with no C_die in the next show.
        string output = HostRun.Run(data, HostRun.StartLv1 + HostRun.Flights(2, 0.8f) + "wait 2;show;tap Occlusion/MaskObj/MaskOther/Click;wait 2;show;prefs");
        Assert.Contains("Occlusion/MaskObj/MaskOther/Click", HostRun.Shown(output, 0));
        Assert.Contains("Bt_relive/price = \"0\"", HostRun.Shown(output, 0));
        Assert.Contains("firstDead = 1", output);
        Assert.DoesNotContain("C_die", HostRun.Shown(output, 1));
        Assert.Contains("PlayerCtrl/Player", HostRun.Shown(output, 1));

        output = HostRun.Run(HostRun.Played(), HostRun.StartLv1 + "tap Fly;wait 2;show");
        Assert.Contains("SceneM/End/Challenge", HostRun.Shown(output, 0));

        // Challenge_LV0 at 2 unlocks level 2; one tap and 12 seconds end the run, and the shown
        // output lists an Enemy2 spawn.
        output = HostRun.Run(HostRun.Played("Challenge_LV0", "2"), HostRun.ToLevels + "tap Lv2;wait 1;tap Bt_Start;wait 3;tap Fly;wait 12;show");
        Assert.Contains("SceneM/End/Challenge", HostRun.Shown(output, 0));
        Assert.Contains("spawned: Enemy2(Clone)\n", HostRun.Shown(output, 0));
    }

    [Fact]
    public void GameOverRestartsOrGoesBackAndTheFifthOffersTheSuperGift()
    {
        string restarts = "";
        // One game over from the first flight plus four restarts makes five, after which GiftS is
        // offered.
        for (int i = 0; i < 4; i++) restarts += "tap End/Challenge/Bt_Restart;wait 4;tap Fly;wait 2;";
        string output = HostRun.Run(HostRun.Played(), HostRun.StartLv1 + "tap Fly;wait 2;show;" + restarts + "show;tap Gift/Bt_NO;wait 1;tap End/Challenge/Bt_Back;wait 3;show");
        Assert.Contains("text SceneM/End/Challenge/Lv = \"1\"", HostRun.Shown(output, 0));
        Assert.Contains("SystemModel/Gift/GiftS", HostRun.Shown(output, 1));
        Assert.Contains("ChooseLv/Lv", HostRun.Shown(output, 2));
    }

    [Fact]
    public void PauseStopsTimeAndPlayOrBackLeaveIt()
    {
        // Bt_Pause marks the next show as paused and Bt_Play clears that mark; Escape then brings
        // up the Pause panel, whose Bt_Back returns to the level list.
        string output = HostRun.Run(HostRun.Played(), HostRun.StartLv1 + "tap Bt_Pause;wait 1;show;tap Bt_Play;wait 1;show;key Escape;wait 1;show;tap Bt_Back;wait 3;show");
        Assert.Contains("(paused)", HostRun.Shown(output, 0));
        Assert.DoesNotContain("(paused)", HostRun.Shown(output, 1));
        Assert.Contains("SceneM/Pause", HostRun.Shown(output, 2));
        Assert.Contains("ChooseLv/Lv/StageLv0", HostRun.Shown(output, 3));
    }
}
