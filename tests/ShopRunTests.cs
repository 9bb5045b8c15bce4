/*
 * Drives whole game runs through HostRun: each test builds saved data, runs a semicolon-separated
 * script of tap, wait, show, prefs and quit commands, and searches the text output.
 * HostRun.Shown(output, n) picks the nth show snapshot, so the assertions depend on the order of
 * show commands in each script. Buying anything not covered by saved currency ends in a PayFailed
 * line naming a paycode, which the tests use to confirm the game tried to bill.
 */
using Xunit;

public class ShopRunTests
{
    /// <summary>
    /// Coin and Clover are set through SetEncoded on the same data before it is returned.
    /// </summary>
    private static string Saved(int coins, int clovers, params string[] ints)
    {
        string data = HostRun.Played(ints);
        HostRun.SetEncoded(data, "Coin", coins);
        HostRun.SetEncoded(data, "Clover", clovers);
        return data;
    }

    [Fact]
    public void ShopChoosesOwnedSkillsAndTrailsAndBillsTheOthers()
    {
        // The save owns crash and Trail1 but holds no coins or clovers, so tapping stay and Trail2
        // can only reach a failed payment.
        string data = Saved(0, 0, "crash", "1", "Trail1", "1");
        string output = HostRun.Run(data, HostRun.ToHome + "tap Bt_Shop;wait 1;tap skill/crash;tap skill/stay;tap Tag2;tap 12Trail2;tap 11Trail1;show;tap Shop/shop/Bt_close;wait 1;"
            + "tap Bt_Challenge;wait 3;tap Stage0;wait 3;tap Lv1;wait 1;show;tap Bt_Start;wait 3;show;prefs");
        Assert.Contains("PayFailed - OTHER_PAYCODE_09", output);
        Assert.Contains("PayFailed - OTHER_PAYCODE_12", output);
        // Snapshot 0 is the trail tab: owned Trail1 shows no price while unowned Trail2 still
        // does.
        Assert.DoesNotContain("trail/11Trail1/price", HostRun.Shown(output, 0));
        Assert.Contains("trail/12Trail2/price", HostRun.Shown(output, 0));
        // Snapshot 1 is the level-start tip showing crash as the chosen skill, and snapshot 2 is
        // play with Trail1 on the player.
        Assert.Contains("StartLvTip/Crash = \"crash\"", HostRun.Shown(output, 1));
        Assert.Contains("Player/Trail1", HostRun.Shown(output, 2));
        // stay was never paid for, so prefs never record it as owned.
        Assert.DoesNotContain("  stay = 1", output);
        Assert.Contains("Trail_Show = 1", output);
    }

    [Fact]
    public void PropShopSellsForCoinsAndCloversOrSendsToTheRightTab()
    {
        // The first two purchases are expected to take 800 coins and 10 clovers: 1000 - 800 = 200
        // and 22 - 10 = 12. Buy1000 then trades 10 clovers for coins, giving 1200 coins and 2
        // clovers.
        string output = HostRun.Run(Saved(1000, 22), HostRun.ToHome + "tap Bt_Prop;wait 1;tap prop/slower;tap prop/shield;show;tap prop/smaller;show;"
            + "tap Buy1000;show;tap Buy5300;show;tap 0Buy6;tap Tag1;tap prop/shield;show");
        string bought = HostRun.Shown(output, 0);
        Assert.Contains("prop/slower/Num = \"1\"", bought);
        Assert.Contains("prop/shield/Num = \"1\"", bought);
        Assert.Contains("Prop/Coin = \"200\"", bought);
        Assert.Contains("Prop/Clover = \"12\"", bought);
        // With too little currency left, tapping smaller is expected to switch to the coin tab.
        Assert.Contains("SceneM/Prop/coin", HostRun.Shown(output, 1));
        Assert.Contains("Prop/Coin = \"1200\"", HostRun.Shown(output, 2));
        Assert.Contains("Prop/Clover = \"2\"", HostRun.Shown(output, 2));
        // Two clovers cannot cover Buy5300, so the shop tab opens instead.
        Assert.Contains("SceneM/Prop/shop", HostRun.Shown(output, 3));
        Assert.Contains("PayFailed - OTHER_PAYCODE_00", output);
        // After the failed payment for 0Buy6, shield still sends the player to the shop tab, and
        // clovers stay at 2.
        Assert.Contains("SceneM/Prop/shop", HostRun.Shown(output, 4));
        Assert.Contains("Prop/Clover = \"2\"", HostRun.Shown(output, 4));
    }

    [Fact]
    public void GiftButtonShowsNoviceThenSuperThenLargeWithTheChannelsContents()
    {
        // The saved Novice_Gift and Super_Gift flags choose the gift: neither shows the novice
        // gift, Novice_Gift alone shows the super gift, and both show the large gift.
        string script = HostRun.ToHome + "tap Bt_Gift;wait 1;show;tap Gift/Bt_OK;wait 1;tap Gift/Bt_NO;wait 1";
        string output = HostRun.Run(HostRun.Played(), script);
        Assert.Contains("GiftN/Slower = \"2\"", HostRun.Shown(output, 0));
        Assert.Contains("Gift/Bt_OK = gift_buy_other", HostRun.Shown(output, 0));
        Assert.Contains("PayFailed - OTHER_PAYCODE_04", output);
        Assert.Contains("GiftS/Shield = \"6\"", HostRun.Shown(HostRun.Run(HostRun.Played("Novice_Gift", "1"), script), 0));
        string large = HostRun.Shown(HostRun.Run(HostRun.Played("Novice_Gift", "1", "Super_Gift", "1"), script + ";show"), 0);
        Assert.Contains("GiftL/Shield = \"8\"", large);
        Assert.Contains("GiftL/Clover = \"100\"", large);
    }

    [Fact]
    public void SignInFollowsTheServersDaysAndNeedsTheNetwork()
    {
        // Every run starts from the same data, and --days moves the server's date forward.
        string data = HostRun.Played();
        string sign = HostRun.ToHome + "tap Bt_Sign;wait 1;show;tap Sign/Bt_OK;wait 0.2;show;quit";
        string first = HostRun.Run(data, sign);
        Assert.Contains("SystemModel/Sign/Day7", HostRun.Shown(first, 0));
        Assert.Contains("SystemModel/Sign/Bt_OK", HostRun.Shown(first, 0));
        Assert.Contains("Home/Coin = \"100\"", HostRun.Shown(first, 1));
        Assert.Contains("Day1/Signed = sign_done", HostRun.Shown(first, 1));
        Assert.DoesNotContain("Sign/Bt_OK", HostRun.Shown(first, 1));
        // The expected coins rise from 100 on the first sign-in to 300 one day later.
        string next = HostRun.Shown(HostRun.Run(data, sign, "--days", "1"), 1);
        Assert.Contains("Home/Coin = \"300\"", next);
        Assert.Contains("Day2/Signed = sign_done", next);
        // A three-day gap gives 400 coins and leaves Day2 unsigned.
        string missed = HostRun.Shown(HostRun.Run(data, sign, "--days", "3"), 1);
        Assert.Contains("Home/Coin = \"400\"", missed);
        Assert.DoesNotContain("Day2/Signed", missed);
        // Without a time server, the sign button logs a PayController tip instead of opening the
        // panel.
        Assert.Contains("[PayController] tip:", HostRun.Run(data, HostRun.ToHome + "tap Bt_Sign;wait 1", "--no-time-server"));
    }

    [Fact]
    public void ChannelVariantsPickTheirStateForOther()
    {
        // With both gifts owned, the home screen shows Bt_MoreGame and prop tab 3 offers 3Buy128.
        string output = HostRun.Run(HostRun.Played("Novice_Gift", "1", "Super_Gift", "1"), HostRun.ToHome + "show;tap Bt_Prop;wait 1;tap Tag3;show");
        Assert.Contains("SceneM/Home/Bt_MoreGame", HostRun.Shown(output, 0));
        Assert.Contains("SceneM/Prop/shop/3Buy128", HostRun.Shown(output, 1));
    }
}
