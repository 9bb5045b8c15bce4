/*
 * Fills the menu roots of the main scene with their controllers, buttons, texts, animations and
 * clips. It reads ButtonM, Buttons and the roots from the MainScene that BuildFrame prepared. Each
 * button sends its click by method name, either to its own root's controller or to ButtonM, whose
 * ButtonCtrl handles shared actions such as pause, music and the shop. The steps run in a fixed
 * order, because the SetGame step sets CtrlStyleChoose and the later SetMenu step hands it on to
 * SetCtrl.
 */
using UnityEngine;

/// <summary>
/// The menu roots of the main scene: Title, Plot, Home (with the SetCtrl menu), Set, SetGame, Exit
/// and Pause.
/// </summary>
public class MenuScenes
{
    public static void Build(MainScene scene)
    {
        GameObject buttonM = scene.ButtonM;

        GameObject title = scene.Root(SceneCtrl.SceneName.Title);
        // Title plays its first clip, Title (3 s), on its own, and Title_move loops. At 2.5 s into
        // Title, the clip calls MCollision on the components of the Title root, where TitleCtrl is
        // added.
        Animation titleAnim = SceneKit.Anim(title, true, "Title", 3f, "Title_move", 2f);
        titleAnim["Title_move"].wrapMode = WrapMode.Loop;
        titleAnim["Title"].clip.AddEvent(new AnimationEvent { time = 2.5f, functionName = "MCollision" });
        TitleCtrl titleCtrl = title.AddComponent<TitleCtrl>();
        titleCtrl.touchstart = SceneKit.Text("touchstart", title.transform, "点击开始").gameObject;
        titleCtrl.title = SceneKit.Sprite("title", title.transform).gameObject;
        titleCtrl.LandM = SceneKit.Obj("LandM", title.transform);
        titleCtrl.M_wind = SceneKit.Clip("M_wind");
        titleCtrl.M_collision = SceneKit.Clip("M_collision");

        GameObject plot = scene.Root(SceneCtrl.SceneName.Plot);
        // Four plot clips of 2 s each; the Plot root does not play them on its own.
        SceneKit.Anim(plot, false, "Plot1", 2f, "Plot2", 2f, "Plot3", 2f, "Plot4", 2f);
        plot.AddComponent<PlotCtrl>().M_plot = SceneKit.Clip("M_plot");
        SceneKit.Button("Next", plot.transform, plot, "NextClick", "Bt_Down", null).sendMessageTarget = plot;

        GameObject home = scene.Root(SceneCtrl.SceneName.Home);
        home.AddComponent<HomeCtrl>();
        // Pairs of a button name and the method it sends to HomeCtrl. The 22 strings make eleven
        // buttons, so i = 0 builds Bt_Challenge, which sends GoToMainChallenge. The array must
        // keep an even length, or homeButtons[i + 1] runs out of range.
        string[] homeButtons = {
            "Bt_Challenge", "GoToMainChallenge", "Bt_Set", "ShowSet", "Bt_Rank", "ShowRank", "Bt_Gift", "ShowGift",
            "Bt_FeedBack", "ShowFeedBack", "Bt_Redemption", "ShowRedemption", "Bt_Sign", "ShowSign",
            "Bt_Clover", "ShowShop", "Bt_Coin", "ShowCoin", "Bt_Prop", "ShowProp", "Bt_MoreGame", "ShowMoreGame" };
        for (int i = 0; i < homeButtons.Length; i += 2) {
            SceneKit.Button(homeButtons[i], home.transform, home, homeButtons[i + 1]);
        }
        SceneKit.Button("Bt_Shop", home.transform, buttonM, "Shop_Open", "Bt_Down", null);
        TransformChange share = SceneKit.Button("Bt_Share", home.transform, buttonM, "ShowUmengShare", "Bt_Down", null).gameObject.AddComponent<TransformChange>();
        share.defaultPos = new Vector3(3f, -2.5f, 0f);
        // Lists the position (2, -2.5) for PayID.Other beside the default (3, -2.5).
        share.pay2Positions = new Pay2Position[] { new Pay2Position { pay = PayID.Other, pos = new Vector3(2f, -2.5f, 0f) } };
        // The loop keeps no references, so Bt_MoreGame is found by name. Renaming it in the array
        // above makes Find return null here.
        GameObjectChange moreGame = home.transform.Find("Bt_MoreGame").gameObject.AddComponent<GameObjectChange>();
        moreGame.pay2Actives = new Pay2Active[] { new Pay2Active { pay = PayID.Other, active = true }, new Pay2Active { pay = PayID.MM, active = true } };
        SceneKit.Text("Coin", home.transform, "").gameObject.AddComponent<ShowNum>().s = ShowNum.Show.Coin;
        SceneKit.Text("Clover", home.transform, "").gameObject.AddComponent<ShowNum>().s = ShowNum.Show.Clover;

        GameObject setGame = scene.Root(SceneCtrl.SceneName.SetGame);
        // Both style buttons send Set_GameStyle to ButtonM; they differ only by name and by
        // position, at x -2.9 and x 1.25.
        SceneKit.Button("CtrlStyle1", setGame.transform, buttonM, "Set_GameStyle").transform.localPosition = new Vector3(-2.9f, 0f, 0f);
        SceneKit.Button("CtrlStyle2", setGame.transform, buttonM, "Set_GameStyle").transform.localPosition = new Vector3(1.25f, 0f, 0f);
        scene.CtrlStyleChoose = SceneKit.Sprite("CtrlStyleChoose", setGame.transform).gameObject;
        scene.Buttons.CtrlStyleChoose = scene.CtrlStyleChoose;
        SceneKit.Button("Bt_Close", setGame.transform, buttonM, "Set_GameClose");

        // The button object does not exist until Button returns. So it is made with no target and
        // then pointed at itself, where SetCtrl receives SetOnClick.
        tk2dUIItem setMenu = SceneKit.Button("SetMenu", home.transform, null, "SetOnClick");
        setMenu.sendMessageTarget = setMenu.gameObject;
        SetCtrl setCtrl = setMenu.gameObject.AddComponent<SetCtrl>();
        setCtrl.opensize = -1.5f;
        // Reads the CtrlStyleChoose set in the SetGame step above; running this step first would
        // pass null.
        setCtrl.CtrlStyleChoose = scene.CtrlStyleChoose;
        setCtrl.Set_choose = SceneKit.Obj("Set_choose", setMenu.transform);
        SceneKit.Button("Bt_SetGame", setCtrl.Set_choose.transform, setMenu.gameObject, "Set_Game");

        GameObject set = scene.Root(SceneCtrl.SceneName.Set);
        SetGameCtrl setGameCtrl = set.AddComponent<SetGameCtrl>();
        tk2dUIItem music = SceneKit.Button("Bt_Music", set.transform, buttonM, "MusicOnOff", "Bt_Down", null);
        // ButtonCtrl and SetGameCtrl share the sprite of the music button.
        scene.Buttons.music = music.GetComponent<tk2dSprite>();
        setGameCtrl.MusicSprite = scene.Buttons.music;
        SceneKit.Button("Bt_About", set.transform, set, "ShowAbout");
        SceneKit.Button("Bt_CService", set.transform, set, "ShowCService");
        SceneKit.Button("Bt_FeedBack", set.transform, set, "ShowFB");
        SceneKit.Button("Bt_Close", set.transform, set, "CloseSet");
        // The About and CService panels start inactive. Each has its own close button, which sends
        // HideAbout or HideCService to the Set root.
        setGameCtrl.AboutTrans = SceneKit.Off(SceneKit.Obj("About", set.transform)).transform;
        SceneKit.Text("Text", setGameCtrl.AboutTrans, "关于游戏");
        SceneKit.Button("Bt_Close", setGameCtrl.AboutTrans, set, "HideAbout");
        setGameCtrl.CServiceTrans = SceneKit.Off(SceneKit.Obj("CService", set.transform)).transform;
        SceneKit.Text("Text", setGameCtrl.CServiceTrans, "客服");
        SceneKit.Button("Bt_Close", setGameCtrl.CServiceTrans, set, "HideCService");

        GameObject exit = scene.Root(SceneCtrl.SceneName.Exit);
        exit.AddComponent<ExitCtrl>();
        SceneKit.Button("Bt_Quit", exit.transform, exit, "QuitGame");
        SceneKit.Button("Bt_Close", exit.transform, exit, "Bt_close");

        GameObject pause = scene.Root(SceneCtrl.SceneName.Pause);
        // Pause_Com starts inactive, and its clips, Pause (1 s) and Pause_Close (0.5 s), do not
        // play on their own.
        GameObject pauseCom = SceneKit.Off(SceneKit.Obj("Pause_Com", pause.transform));
        pause.AddComponent<PauseCtrl>().Pause_Com = pauseCom;
        SceneKit.Anim(pauseCom, false, "Pause", 1f, "Pause_Close", 0.5f);
        Pause_Common common = pauseCom.AddComponent<Pause_Common>();
        common.M_Pause_appear = SceneKit.Clip("M_Pause_appear");
        common.M_Bt_appear = SceneKit.Clip("M_Bt_appear");
        common.M_Bt_collision = SceneKit.Clip("M_Bt_collision");
        common.M_Play_appear = SceneKit.Clip("M_Play_appear");
        common.M_Play_collision = SceneKit.Clip("M_Play_collision");
        // Play, Back and Restart send to ButtonM with Bt_Down on press, like the pause button in
        // the frame.
        SceneKit.Button("Bt_Play", pauseCom.transform, buttonM, "Pause_Play", "Bt_Down", null);
        SceneKit.Button("Bt_Back", pauseCom.transform, buttonM, "Pause_Back", "Bt_Down", null);
        SceneKit.Button("Bt_Restart", pauseCom.transform, buttonM, "RestartOnClick", "Bt_Down", null);
    }
}
