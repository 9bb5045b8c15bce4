/*
 * Runs the built host as a child process with command scripts and checks the menu flow in its
 * printed output: the first-run story and tutorial, the title opening Home, Home's buttons and
 * panels, settings kept for the next run, the exit dialog and saves read back later. Each test
 * gets a data folder from HostRun, either empty for a first run or from Played for a save past the
 * story and tutorial. Settings pass between runs only through that folder, so tests that check
 * persistence run the host twice on the same path.
 */
using Xunit;

public class MenuRunTests
{
    [Fact]
    public void LaunchShowsTheStoryOnAFirstRun()
    {
        // On an empty save folder, the launch opens the story panel with its Next button.
        string output = HostRun.Run(HostRun.NewData(), "wait 3;show");
        Assert.Contains("open: SceneM/Plot", output);
        Assert.Contains("SceneM/Plot/Next", output);
    }

    [Fact]
    public void StoryNextFourTimesOpensTheTutorial()
    {
        // After three Nexts the 80 characters following the first show still name the story. The
        // fourth Next opens the tutorial.
        string output = HostRun.Run(HostRun.NewData(), "wait 3;tap Next;tap Next;tap Next;show;tap Next;wait 3;show");
        Assert.Contains("open: SceneM/Plot", output.Substring(output.IndexOf("> show"), 80));
        Assert.Contains("SceneM/Teach", HostRun.After(output, "wait 3"));
    }

    [Fact]
    public void TitleOpensHomeOnATouchAfterItsIntro()
    {
        string output = HostRun.Run(HostRun.Played(), "wait 4;show;press 400 300;lift;wait 3;show;wait 3;press 400 300;lift;wait 3;show");
        // The first touch comes 4 seconds in, during the title's intro. Home must not appear
        // before the last press, so only the later touch opens it.
        string early = output.Substring(0, output.IndexOf("> lift"));
        Assert.Contains("open: SceneM/Title", early);
        Assert.DoesNotContain("SceneM/Home", output.Substring(0, output.LastIndexOf("> press")));
        Assert.Contains("open: SceneM/Home", HostRun.After(output, "show"));
    }

    [Fact]
    public void HomeButtonsOpenTheirPanelsAndServices()
    {
        // Service buttons are checked by their log lines, and panels by their paths appearing in
        // the shows.
        string output = HostRun.Run(HostRun.Played(), HostRun.ToHome
            + "tap Bt_Rank;tap Bt_Redemption;tap Home/Bt_FeedBack;tap Bt_MoreGame;tap Bt_Share;wait 1"
            + ";tap Bt_Set;wait 1;show;tap Set/Bt_Close;tap Bt_Gift;wait 1;show;tap Gift/Bt_NO;wait 1"
            + ";tap Bt_Sign;wait 1;show;tap Sign/Bt_NO;wait 1;tap Bt_Prop;wait 1;show;tap Prop/Bt_close;wait 1"
            + ";tap Bt_Coin;wait 1;show;tap Prop/Bt_close;wait 1;tap Bt_Clover;wait 1;show;tap Prop/Bt_close;wait 1"
            + ";tap Bt_Shop;wait 1;show;tap Shop/shop/Bt_close;wait 1;tap Bt_Challenge;wait 3;show");
        Assert.Contains("[KTPlay] community view", output);
        Assert.Contains("[KTPlay] redemption view", output);
        Assert.Contains("[UmengFeedBack]", output);
        Assert.Contains("[PayController] more games", output);
        Assert.Contains("[Social] share", output);
        foreach (string panel in new[] { "SceneM/Set", "SystemModel/Gift/GiftN", "SystemModel/Sign/Day7", "SceneM/Prop/prop", "SceneM/Prop/coin", "SceneM/Prop/shop", "SceneM/Shop/shop/skill", "SceneM/Main_Challenge" }) {
            Assert.Contains(panel, output);
        }
    }

    [Fact]
    public void MusicSettingMutesSavesAndComesBack()
    {
        string data = HostRun.Played();
        string output = HostRun.Run(data, HostRun.ToHome + "tap Bt_Set;wait 1;tap Bt_Music;show;prefs;tap Bt_About;show;tap About/Bt_Close;tap Bt_CService;show;tap CService/Bt_Close;show");
        string muted = HostRun.After(output, "tap Bt_Music");
        Assert.Contains("music: BGM_Home volume 0", muted);
        Assert.Contains("Bt_Music = set_btn_sound2", muted);
        // The mute is saved as Music = -1, and the button switches to its second sprite.
        Assert.Contains("Music = -1", muted);
        Assert.Contains("SceneM/Set/About", HostRun.After(output, "tap Bt_About"));
        Assert.Contains("SceneM/Set/CService", HostRun.After(output, "tap Bt_CService"));
        // After its close button is tapped, the last show no longer lists the customer service
        // panel.
        Assert.DoesNotContain("SceneM/Set/CService", HostRun.After(output, "tap CService/Bt_Close"));

        // A second run on the same folder reads the mute back: Home's music is at volume 0 before
        // any tap, and one tap restores 0.8 and the first sprite.
        output = HostRun.Run(data, HostRun.ToHome + "tap Bt_Set;wait 1;show;tap Bt_Music;show");
        Assert.Contains("music: BGM_Home volume 0", HostRun.After(output, "wait 1"));
        Assert.Contains("Bt_Music = set_btn_sound2", HostRun.After(output, "wait 1"));
        Assert.Contains("music: BGM_Home volume 0.8", HostRun.After(output, "tap Bt_Music"));
        Assert.Contains("Bt_Music = set_btn_sound1", HostRun.After(output, "tap Bt_Music"));
    }

    [Fact]
    public void ControlStyleIsReadBackByTheNextRun()
    {
        string data = HostRun.Played();
        // The run quits right after SetGame is closed. The next run only reaches the title and
        // prints prefs, which is enough to find CtrlStyle 2.
        HostRun.Run(data, HostRun.ToHome + "tap Bt_SetGame;wait 1;tap CtrlStyle2;tap SetGame/Bt_Close;quit");
        Assert.Contains("CtrlStyle = 2", HostRun.Run(data, "wait 3;prefs"));
    }

    [Fact]
    public void BackKeyOnHomeOpensTheExitDialogAndQuitEndsTheGame()
    {
        string output = HostRun.Run(HostRun.Played(), HostRun.ToHome + "key Escape;wait 1;show;tap Bt_Quit;show");
        Assert.Contains("SceneM/Exit", HostRun.After(output, "key Escape"));
        // No "> show" echo follows Bt_Quit, so quitting ended the host before the script's last
        // command.
        Assert.DoesNotContain("> show", HostRun.After(output, "tap Bt_Quit"));
    }

    [Fact]
    public void SavesWrittenInOneRunAreReadBackByTheNext()
    {
        // Played writes Star0 12 and Record0 7 into the save before the first run.
        string data = HostRun.Played("Star0", "12", "Record0", "7");
        // Claiming stage 0's star chest is the only change this run makes before it quits.
        HostRun.Run(data, HostRun.ToHome + "tap Bt_Challenge;wait 3;tap Stage0;wait 3;tap StageLv0/Reward;wait 0.5;quit");
        string output = HostRun.Run(data, HostRun.ToHome + "show;prefs;tap Bt_Challenge;wait 3;tap Stage0;wait 3;show");
        // The next run shows 2 clovers on Home, the encoded Clover string in prefs and StarReward0
        // set to 1. Stage 0 shows the record 7 and the raised star target 12/24.
        Assert.Contains("Home/Clover = \"2\"", HostRun.Shown(output, 0));
        Assert.Contains("Clover = \"Mg==\"", output);
        Assert.Contains("StarReward0 = 1", output);
        Assert.Contains("ChooseLv/Lv/Score = \"7\"", HostRun.Shown(output, 1));
        Assert.Contains("Reward/StarNum = \"12/24\"", HostRun.Shown(output, 1));
    }
}
