/*
 * Drives the loaded game through clicks and engine steps and checks three areas: paid purchases
 * crediting the shop, gift and stage panels that asked for them; the daily sign-in after missed
 * days in its short and long styles; and the placement and price changes of a channel variant.
 * Click fails as soon as a button refuses its press, so each click also proves that the button was
 * reachable.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in one xUnit collection never run in parallel with each other, and these tests share
/// static engine, PlayerPrefs and controller state.
/// </summary>
[Collection("Engine")]
public class BillingRuleTests
{
    private static void Click(string path)
    {
        tk2dUIItem item = GameObject.Find(path).GetComponent<tk2dUIItem>();
        // Asserting on Press makes a refused button (inactive, disabled or without an enabled
        // collider) fail at the click itself; Release then sends up and click, and one Engine.Step
        // runs before the caller checks anything.
        Assert.True(item.Press());
        item.Release();
        Engine.Step();
    }

    [Fact]
    public void PaidResultsReachThePanelThatAsked()
    {
        MainFixture.Load();
        // Paid is cleared in finally, so a failed assertion cannot leave it set for later tests in
        // the collection.
        PayController.Paid = true;
        try {
            int clovers = DateCtrl.Clover, shields = DateCtrl.Shield;
            SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prop);
            SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Prop].GetComponent<End_Prop>().ShowShop();
            Click("SceneM/Prop/shop/1Buy30");
            Assert.Equal(clovers + 30, DateCtrl.Clover);

            SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Shop);
            Click("SceneM/Shop/shop/skill/stay");
            Assert.Equal(1, SkillDate.SkillID);
            Assert.True(PlayerPrefs.HasKey("stay"));
            Click("SceneM/Shop/shop/Tag2");
            Click("SceneM/Shop/shop/trail/12Trail2");
            Assert.True(PlayerPrefs.HasKey("Trail2"));
            Assert.Equal(2, PlayerPrefs.GetInt("Trail_Show"));

            SystemModel.Instance.ShowGift(GiftID.Large);
            Engine.Run(1f);
            Click("SystemModel/Gift/Bt_OK");
            Assert.Equal(shields + 8, DateCtrl.Shield);
            // Clovers add up across the panels: 30 from the shop buy plus 100 from the large gift.
            Assert.Equal(clovers + 30 + 100, DateCtrl.Clover);

            ChallengeChoose.StageN = 0;
            DateCtrl.StarNum[0] = DateCtrl.HStarNum[0] = 0;
            SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Main_Challenge);
            Click("SceneM/Main_Challenge/ChooseLv/StageM/ArrowR");
            Engine.Run(1f);
            // The cover is fetched before the purchase so that the same object can be checked as
            // hidden afterwards.
            GameObject cover = GameObject.Find("SceneM/Main_Challenge/ChooseLv/StageM/Stage/Stage1/Unlock");
            Click("SceneM/Main_Challenge/ChooseLv/StageM/Stage/Stage1/Lock/Bt_Buy");
            Assert.Equal(1, PlayerPrefs.GetInt("Challenge_LV1"));
            Assert.False(cover.activeSelf);
            Click("SceneM/Main_Challenge/ChooseLv/StageM/Stage/Stage1");
        }
        finally {
            PayController.Paid = false;
        }
    }

    /// <summary>
    /// Runs two sessions on one data folder: the first signs the given days against a time server
    /// started at 0, then the engine is reset, pointed back at the saved folder and started again
    /// against a server begun with daysAhead, so the sign model reads the saved days from a later
    /// date.
    /// </summary>
    private static SignModel SignAfterDays(SignStyle style, int daysAhead, params int[] signedDays)
    {
        EngineFixture.Fresh();
        TimeServer first = TimeServer.Start(0);
        Engine.HostMap["www.hko.gov.hk"] = "127.0.0.1:" + first.Port;
        GameStart.Register();
        Engine.LoadFirstScene(MainScene.Name);
        Engine.Run(0.1f);
        foreach (int day in signedDays) SignModel.onSignDayState(day);
        first.Stop();
        string data = Application.persistentDataPath;
        Engine.Reset();
        Engine.SetPaths(data, data, data);
        TimeServer later = TimeServer.Start(daysAhead);
        Engine.HostMap["www.hko.gov.hk"] = "127.0.0.1:" + later.Port;
        Engine.LoadFirstScene(MainScene.Name);
        // The style is set after the scene loads and before any frame runs.
        SignModel.Instance.mSignStyle = style;
        Engine.Run(0.1f);
        later.Stop();
        return SignModel.Instance;
    }

    [Fact]
    public void MissedDaysRestartTheShortCycleAndStayMissedInTheLongOne()
    {
        // Day 0 is signed and the player returns two days later: the short style drops the count
        // to 0 and clears day 0, while the long style keeps day 0 signed, leaves day 1 unsigned
        // and marks day 2 current with a count of 2; coming back one day later keeps the short
        // count at 1.
        SignModel shortStyle = SignAfterDays(SignStyle.Short, 2, 0);
        Assert.Equal(0, shortStyle.signDaysCount);
        Assert.Equal(SignID.UnSign, shortStyle.SignDaysState[0].signID);

        SignModel longStyle = SignAfterDays(SignStyle.Long, 2, 0);
        Assert.Equal(2, longStyle.signDaysCount);
        Assert.Equal(SignID.Signed, longStyle.SignDaysState[0].signID);
        Assert.Equal(SignID.UnSign, longStyle.SignDaysState[1].signID);
        Assert.True(longStyle.SignDaysState[2].isCurrent);

        SignModel streak = SignAfterDays(SignStyle.Short, 1, 0);
        Assert.Equal(1, streak.signDaysCount);
    }

    [Fact]
    public void ChannelVariantsPlaceAndPriceForOther()
    {
        MainFixture.Load();
        SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Home);
        SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Shop);
        Engine.Step();
        Assert.Equal(new Vector3(2f, -2.5f, 0f), GameObject.Find("SceneM/Home/Bt_Share").transform.localPosition);
        Assert.Equal(4, GameObject.Find("SceneM/Shop/shop/skill/stay").GetComponent<NeedMoney>().mMoney);
    }
}
