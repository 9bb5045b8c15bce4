/*
 * Builds the challenge half of the main scene in code, filling components and fields on the scene
 * roots that MainScene provides. The hero's controls, effects and death panel come first. Then
 * come the tip, Success, End, Prompt and BossReward panels. The map comes next; it reads the Lv
 * texts and the BossReward component those panels created, so the order in Build must be kept.
 * Most buttons send their message to ButtonM, while some that concern only their own panel send to
 * that panel's root or controller instead.
 */
using UnityEngine;

/// <summary>
/// The hero's play parts and the challenge roots: the map with its stages and level pages, the
/// level start tip, the 48 levels, Success, End, BossReward, Prompt and the tutorial (Teach).
/// </summary>
public class ChallengeScenes
{
    public static void Build(MainScene scene)
    {
        // BuildHero fills the hero's fields first. BuildPanels must come before BuildMap, which
        // looks up the EndCtrl, SuccessCtrl and BossReward components that BuildPanels adds.
        BuildHero(scene);
        BuildPanels(scene);
        BuildMap(scene);
        // The tutorial is built last, after every challenge root is filled in.
        TeachScene.Build(scene);
    }

    private static void BuildMap(MainScene scene)
    {
        GameObject buttonM = scene.ButtonM;
        GameObject root = scene.Root(SceneCtrl.SceneName.Main_Challenge);
        // ChallengeCtrl gets the player, the player controller object and every level part
        // assigned below.
        ChallengeCtrl challenge = root.AddComponent<ChallengeCtrl>();
        challenge.Player = scene.Player;
        challenge.Player_C = scene.PlayerCtrlObj;
        // These find the text named Lv under the Challenge groups that BuildPanels made; renaming
        // either text, or building the map first, makes the lookup fail.
        challenge.T_End_lv = scene.Root(SceneCtrl.SceneName.End).GetComponent<EndCtrl>().Challenge.transform.Find("Lv").GetComponent<tk2dTextMesh>();
        challenge.T_Success_lv = scene.Root(SceneCtrl.SceneName.Success).GetComponent<SuccessCtrl>().Challenge.transform.Find("Lv").GetComponent<tk2dTextMesh>();
        // A 1 by 0.1 box tagged touch_walk. It is the only gameplay box in BuildMap made with
        // false as the last Box argument; the key, door and land use true.
        challenge.OnFoot = SceneKit.Obj("OnFoot", root.transform);
        challenge.OnFoot.tag = "touch_walk";
        SceneKit.Box(challenge.OnFoot, 1f, 0.1f, false);
        challenge.Key = SceneKit.Obj("Key", root.transform);
        challenge.Key.tag = "key";
        challenge.Key.AddComponent<ChallengeKey>();
        // The key's box is 0.6 wide and 2.4 high, the same height as the door built next.
        SceneKit.Box(challenge.Key, 0.6f, 2.4f, true);
        challenge.Door = Door(root.transform, 0f, 0f, 2.4f);
        // A 24-wide touch_die floor at y -3.4, mirroring the 12-wide ceiling at y 3.4 in each
        // level layout.
        challenge.Land = SceneKit.Obj("Land", root.transform, 0f, -3.4f);
        challenge.Land.tag = "touch_die";
        SceneKit.Box(challenge.Land, 24f, 0.6f, true);
        challenge.HardGO = SceneKit.Obj("HardGO", root.transform);
        challenge.HardGO.AddComponent<Renderer>();
        // All 48 level prefabs come from ChallengeLevels.Build.
        challenge.Level = ChallengeLevels.Build();

        challenge.ChooseLv = SceneKit.Obj("ChooseLv", root.transform);
        ChallengeChoose choose = challenge.ChooseLv.AddComponent<ChallengeChoose>();
        choose.Change = scene.Scenes.Change;
        choose.Bt_Down = SceneKit.Clip("Bt_Down");
        choose.StageM = SceneKit.Obj("StageM", challenge.ChooseLv.transform);
        choose.Stage = SceneKit.Obj("Stage", choose.StageM.transform);
        choose.Stagenum = new GameObject[2];
        // Two stage buttons, 6 apart, send StageClick to ChooseLv. Each gets a lock sprite and a
        // ShowStar whose stage is the loop index cast to ShowStar.stage.
        for (int i = 0; i < 2; i++) {
            tk2dUIItem stage = SceneKit.Button("Stage" + i, choose.Stage.transform, challenge.ChooseLv, "StageClick", "BT_Down", null);
            stage.transform.localPosition = new Vector3(i * 6f, 0f, 0f);
            choose.Stagenum[i] = stage.gameObject;
            GameObject stageLock = SceneKit.Sprite("Lock", stage.transform, "lock").gameObject;
            ShowStar stars = SceneKit.Text("StarNum", stage.transform, "").gameObject.AddComponent<ShowStar>();
            stars.s = (ShowStar.stage)i;
            stars.Lock = stageLock;
            // Only stage 1 gets a buy button inside its lock at local z -2, plus an Unlock cover
            // at local z -1 with a 4 by 4 box on the UI layer, set to stage 1 with target 1.
            if (i == 1) {
                SceneKit.Button("Bt_Buy", stageLock.transform, buttonM, "BuyStage").transform.localPosition = new Vector3(0f, 0f, -2f);
                Unlock cover = SceneKit.Sprite("Unlock", stage.transform, "lock_cover").gameObject.AddComponent<Unlock>();
                cover.transform.localPosition = new Vector3(0f, 0f, -1f);
                SceneKit.Box(cover.gameObject, 4f, 4f, false).gameObject.layer = SceneKit.UILayer;
                cover.s = Unlock.Style.StageLv;
                cover.Stage = 1;
                cover.UnlockTarget = 1;
            }
        }
        // Stage 1's own collider starts disabled, so that button cannot be pressed while it stays
        // off.
        choose.Stagenum[1].GetComponent<Collider>().enabled = false;
        // The stage arrows sit at x ±3.2 and send MoveLeft and MoveRight to ChooseLv; Home sits at
        // the top left and sends to ButtonM.
        choose.ArrowL = SceneKit.Button("ArrowL", choose.StageM.transform, challenge.ChooseLv, "MoveLeft", "BT_Down", null).gameObject;
        choose.ArrowL.transform.localPosition = new Vector3(-3.2f, 0f, 0f);
        choose.ArrowR = SceneKit.Button("ArrowR", choose.StageM.transform, challenge.ChooseLv, "MoveRight", "BT_Down", null).gameObject;
        choose.ArrowR.transform.localPosition = new Vector3(3.2f, 0f, 0f);
        SceneKit.Button("Bt_Home", choose.StageM.transform, buttonM, "HomeOnClick", "Bt_Down", null).transform.localPosition = new Vector3(-4.3f, 2.6f, 0f);

        // The level group Lv goes through SceneKit.Off, and its Back button sends BackClick to
        // ChooseLv.
        choose.Lv = SceneKit.Off(SceneKit.Obj("Lv", challenge.ChooseLv.transform));
        tk2dUIItem back = SceneKit.Button("Bt_Back", choose.Lv.transform, challenge.ChooseLv, "BackClick", "BT_Down", null);
        choose.BG_Hard = SceneKit.Obj("BG_Hard", choose.Lv.transform);
        // BG_Hard's renderer colour is white with alpha 0, and the same object is handed to
        // scene.Buttons.
        choose.BG_Hard.AddComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0f);
        scene.Buttons.BG_Hard = choose.BG_Hard;
        SceneKit.Button("Bt_Normal", choose.Lv.transform, buttonM, "Main_Normal", "Bt_Down", null);
        // The Hard button is the object stored as Bt_Difficulty here and in BossReward below, so
        // both fields refer to one object.
        tk2dUIItem hard = SceneKit.Button("Bt_Hard", choose.Lv.transform, buttonM, "Main_Hard", "Bt_Down", null);
        hard.gameObject.AddComponent<Renderer>();
        hard.gameObject.AddComponent<Bt_Hard>();
        choose.Bt_Difficulty = hard.gameObject;
        SceneKit.Button("Bt_BossReward", choose.Lv.transform, buttonM, "BossReward", "Bt_Down", null);
        SceneKit.Text("Score", choose.Lv.transform, "").gameObject.AddComponent<ShowNum>().s = ShowNum.Show.Score;
        // One page group per stage, each filled in by BuildLevelPage.
        choose.StageLv = new GameObject[2];
        for (int s = 0; s < 2; s++) {
            choose.StageLv[s] = SceneKit.Off(SceneKit.Obj("StageLv" + s, choose.Lv.transform));
            BuildLevelPage(scene, choose.StageLv[s]);
        }
        // Needs the BossReward component that BuildPanels added.
        scene.Root(SceneCtrl.SceneName.BossReward).GetComponent<BossReward>().Bt_Difficulty = hard.gameObject;
    }

    /// <summary>
    /// One stage's level page: two pages of twelve level buttons with their arrows, the star chest,
    /// and the thistle and spider modes.
    /// </summary>
    private static void BuildLevelPage(MainScene scene, GameObject stageLv)
    {
        GameObject buttonM = scene.ButtonM;
        GameObject pages = SceneKit.Obj("Pages", stageLv.transform);
        ChangePage pager = pages.AddComponent<ChangePage>();
        // Two pages 10 units apart, matching the x offset given to each Page object below.
        pager.Page_Max = 2;
        pager.Distance_page = 10f;
        pager.Distance_back = 1f;
        pager.MoveTime = 0.5f;
        pager.Bt_Down = SceneKit.Clip("Bt_Down");
        // Both page arrows send ArrwoClick to the pages object; at x ±4.3 they sit outside the
        // level grid, which spans x -3 to 3.
        pager.ArrowL = SceneKit.Button("ArrowL", stageLv.transform, pages, "ArrwoClick", "ArrowDown", null).gameObject;
        pager.ArrowL.transform.localPosition = new Vector3(-4.3f, 0f, 0f);
        pager.ArrowR = SceneKit.Button("ArrowR", stageLv.transform, pages, "ArrwoClick", "ArrowDown", null).gameObject;
        pager.ArrowR.transform.localPosition = new Vector3(4.3f, 0f, 0f);
        for (int p = 0; p < 2; p++) {
            GameObject page = SceneKit.Obj("Page" + p, pages.transform, p * 10f, 0f);
            for (int i = 1; i <= 12; i++) {
                // Level numbers run from 1 to 24 across the two pages: page 1, slot 8 is level 20.
                int lv = p * 12 + i;
                // The names Lv1 to Lv24 repeat on both stage pages, so a host tap needs a longer
                // path such as StageLv1/Pages/Page0/Lv3.
                tk2dUIItem bt = SceneKit.Button("Lv" + lv, page.transform, buttonM, "Main_Challenge_LV", "Bt_Down", null);
                // Slots 1 to 6 form the top row at y 1 and slots 7 to 12 the bottom row at y -0.5,
                // with x = -3 + ((i - 1) mod 6) × 1.2. Level 20 (slot 8) therefore sits at x -1.8,
                // y -0.5 on the page at x 10.
                bt.transform.localPosition = new Vector3(-3f + ((i - 1) % 6) * 1.2f, (i <= 6) ? 1f : -0.5f, 0f);
                ChallengeLvBt lvBt = bt.gameObject.AddComponent<ChallengeLvBt>();
                // Each level button gets a number text and three star sprites for ChallengeLvBt.
                lvBt.LvT = SceneKit.Text("Num", bt.transform, "");
                lvBt.star = new tk2dSprite[3];
                for (int k = 0; k < 3; k++) {
                    lvBt.star[k] = SceneKit.Sprite("star" + k, bt.transform);
                }
            }
        }
        // The chest is wired by hand rather than through SceneKit.Button: a sprite, a box, a
        // looping shake and a tk2dUIItem that sends GetReward to the chest itself, where
        // RewardCtrl sits.
        GameObject chest = SceneKit.Obj("Reward", stageLv.transform, 3.8f, 2.2f);
        chest.layer = SceneKit.UILayer;
        chest.AddComponent<tk2dSprite>();
        SceneKit.Box(chest, 1f, 1f, false);
        SceneKit.Anim(chest, false, "Reward_shake", 1f)["Reward_shake"].wrapMode = WrapMode.Loop;
        tk2dUIItem open = chest.AddComponent<tk2dUIItem>();
        open.sendMessageTarget = chest;
        open.SendMessageOnClickMethodName = "GetReward";
        chest.AddComponent<RewardCtrl>().StarNum = SceneKit.Text("StarNum", chest.transform, "");
        // The thistle and spider modes are reached from each stage page through ButtonM.
        SceneKit.Button("Bt_Thistle", stageLv.transform, buttonM, "ThistleOnClick", "Bt_Down", null);
        SceneKit.Button("Bt_Spider", stageLv.transform, buttonM, "SpiderOnClick", "Bt_Down", null);
    }

    /// <summary>
    /// The door (ChallengeDoor) with its inner door, tagged target, and its opening effect.
    /// </summary>
    public static GameObject Door(Transform parent, float x, float y, float height)
    {
        // The outer object holds ChallengeDoor; the tagged target is an inner child also named
        // Door, so its path ends in Door/Door.
        GameObject go = SceneKit.Obj("Door", parent, x, y);
        ChallengeDoor door = go.AddComponent<ChallengeDoor>();
        door.Door = SceneKit.Obj("Door", go.transform);
        door.Door.tag = "target";
        door.Door.AddComponent<Renderer>();
        // Only the inner door has a box, 0.8 wide and as high as the caller asks.
        SceneKit.Box(door.Door, 0.8f, height, true);
        door.open = SceneKit.Effect("open", go.transform);
        return go;
    }

    private static void BuildPanels(MainScene scene)
    {
        GameObject buttonM = scene.ButtonM;

        GameObject tipRoot = scene.Root(SceneCtrl.SceneName.StartLvTip);
        ToolTip tip = tipRoot.AddComponent<ToolTip>();
        // ToolTip gets the level number text and the transforms of the turn, stay and crash
        // labels.
        tip.LVNum = SceneKit.Text("LVNum", tipRoot.transform, "");
        tip.TurnTrans = SceneKit.Text("Turn", tipRoot.transform, "turn").transform;
        tip.StayTrans = SceneKit.Text("Stay", tipRoot.transform, "stay").transform;
        tip.CrashTrans = SceneKit.Text("Crash", tipRoot.transform, "crash").transform;
        // These three arrays run in parallel by index, so a new prop needs an entry in each. Each
        // prop button sends PropBuy to the tip root and shows its own count.
        string[] props = { "slower", "shield", "smaller" };
        ShowNum.Show[] counts = { ShowNum.Show.Slower, ShowNum.Show.Shield, ShowNum.Show.Smaller };
        CheckProp.Prop[] checks = { CheckProp.Prop.Slower, CheckProp.Prop.Shield, CheckProp.Prop.Smaller };
        for (int i = 0; i < props.Length; i++) {
            tk2dUIItem bt = SceneKit.Button(props[i], tipRoot.transform, tipRoot, "PropBuy");
            bt.gameObject.AddComponent<CheckProp>().mProp = checks[i];
            SceneKit.Text("Num", bt.transform, "").gameObject.AddComponent<ShowNum>().s = counts[i];
        }
        // Start sends GameLVStart to ButtonM; Close sends Hide to the tip root itself.
        SceneKit.Button("Bt_Start", tipRoot.transform, buttonM, "GameLVStart", "Bt_Down", null);
        SceneKit.Button("Bt_Close", tipRoot.transform, tipRoot, "Hide");

        GameObject successRoot = scene.Root(SceneCtrl.SceneName.Success);
        SuccessCtrl success = successRoot.AddComponent<SuccessCtrl>();
        success.Challenge = SceneKit.Off(SceneKit.Obj("Challenge", successRoot.transform));
        // This Lv text is the one BuildMap finds by name for T_Success_lv.
        SceneKit.Text("Lv", success.Challenge.transform, "");
        success.moneyT = SceneKit.Text("Money", success.Challenge.transform, "");
        success.GetStar = new GameObject[3];
        for (int i = 0; i < 3; i++) {
            // Three star_get sprites, each passed through SceneKit.Off.
            success.GetStar[i] = SceneKit.Off(SceneKit.Sprite("Star" + i, success.Challenge.transform, "star_get").gameObject);
        }
        success.Bt_Next = SceneKit.Button("Bt_Next", success.Challenge.transform, buttonM, "Success_Next", "Bt_Down", null).gameObject;
        SceneKit.Button("Bt_Back", success.Challenge.transform, buttonM, "Success_Back", "Bt_Down", null);
        // The hero's PropBt is the Success panel's prop button.
        scene.Hero.PropBt = SceneKit.Button("PropBt", success.Challenge.transform, buttonM, "Prop_Open", "Bt_Down", null).gameObject;
        success.M_Star_1 = SceneKit.Clip("M_Star_1");
        success.M_Star_2 = SceneKit.Clip("M_Star_2");
        success.M_Star_3 = SceneKit.Clip("M_Star_3");

        GameObject endRoot = scene.Root(SceneCtrl.SceneName.End);
        EndCtrl end = endRoot.AddComponent<EndCtrl>();
        // End has two groups: Thistle with score and record, and Challenge with its level text.
        // Both Restart buttons send RestartOnClick, and the Challenge Back button shares
        // Success_Back with the Success panel.
        end.Thistle = SceneKit.Off(SceneKit.Obj("Thistle", endRoot.transform));
        end.scoreT = SceneKit.Text("Score", end.Thistle.transform, "");
        end.recordT = SceneKit.Text("Record", end.Thistle.transform, "");
        SceneKit.Button("Bt_Restart", end.Thistle.transform, buttonM, "RestartOnClick", "Bt_Down", null);
        SceneKit.Button("Bt_Back", end.Thistle.transform, buttonM, "Mian_Click", "Bt_Down", null);
        end.Challenge = SceneKit.Off(SceneKit.Obj("Challenge", endRoot.transform));
        SceneKit.Text("Lv", end.Challenge.transform, "");
        SceneKit.Button("Bt_Restart", end.Challenge.transform, buttonM, "RestartOnClick", "Bt_Down", null);
        SceneKit.Button("Bt_Back", end.Challenge.transform, buttonM, "Success_Back", "Bt_Down", null);
        // The End prop button also carries ShopBt.
        SceneKit.Button("Bt_Prop", end.Challenge.transform, buttonM, "Prop_Open", "Bt_Down", null).gameObject.AddComponent<ShopBt>();

        GameObject promptRoot = scene.Root(SceneCtrl.SceneName.Prompt);
        PromptCtrl prompt = promptRoot.AddComponent<PromptCtrl>();
        // Prompt's single text and its close button sit under bg.
        prompt.bg = SceneKit.Obj("bg", promptRoot.transform);
        SceneKit.Text("Text", prompt.bg.transform, "更多关卡，敬请期待");
        SceneKit.Button("Bt_Close", prompt.bg.transform, promptRoot, "Bt_Close");

        GameObject bossRoot = scene.Root(SceneCtrl.SceneName.BossReward);
        BossReward boss = bossRoot.AddComponent<BossReward>();
        boss.NoClick = scene.NoClick;
        boss.BG = SceneKit.Obj("BG", bossRoot.transform);
        boss.Target = new GameObject[3];
        boss.Bt_Target = new GameObject[3];
        boss.targetT = new tk2dTextMesh[3];
        boss.rewardT = new tk2dTextMesh[3];
        // Three targets, each with target and reward texts and a claim button that sends GetReward
        // to the BossReward root; each claim button also gets a SpriteRenderer.
        for (int i = 0; i < 3; i++) {
            boss.Target[i] = SceneKit.Obj("Target" + i, boss.BG.transform);
            boss.targetT[i] = SceneKit.Text("Target", boss.Target[i].transform, "");
            boss.rewardT[i] = SceneKit.Text("Reward", boss.Target[i].transform, "");
            tk2dUIItem claim = SceneKit.Button("Target" + i, boss.Target[i].transform, bossRoot, "GetReward");
            claim.gameObject.AddComponent<SpriteRenderer>();
            boss.Bt_Target[i] = claim.gameObject;
        }
        // Only the third target has the lock text.
        boss.reward_lock = SceneKit.Text("Lock", boss.Target[2].transform, "");
        SceneKit.Button("Bt_close", boss.BG.transform, bossRoot, "Bt_close");
    }

    private static void BuildHero(MainScene scene)
    {
        PlayerCtrl hero = scene.Hero;
        GameObject buttonM = scene.ButtonM;
        // The Fly and Skill controls are children of P_Control, which sits under the player
        // controller object.
        hero.P_Control = SceneKit.Obj("P_Control", scene.PlayerCtrlObj.transform);
        // Unlike other buttons, these pass null where the click method goes and name FlyOnclick
        // and Fly_Up (SkillOnClick and Skill_Up) in the next two places; both objects are stored
        // in scene.Buttons.
        scene.Buttons.PlayerFly = SceneKit.Button("Fly", hero.P_Control.transform, buttonM, null, "FlyOnclick", "Fly_Up").gameObject;
        scene.Buttons.PlayerSkill = SceneKit.Button("Skill", hero.P_Control.transform, buttonM, null, "SkillOnClick", "Skill_Up").gameObject;

        // Five trail effects and the shield are children of the Player object; the shield goes
        // through SceneKit.Off.
        hero.Trail = new ParticleSystem[5];
        for (int i = 0; i < hero.Trail.Length; i++) {
            hero.Trail[i] = SceneKit.Effect("Trail" + i, scene.Player.transform);
        }
        hero.shield = SceneKit.Off(SceneKit.Sprite("shield", scene.Player.transform, "shield").gameObject);
        // Power holds two effects under PowerM.
        hero.PowerM = SceneKit.Obj("PowerM", scene.Player.transform);
        Power power = hero.PowerM.AddComponent<Power>();
        power.power1 = SceneKit.Effect("power1", hero.PowerM.transform);
        power.power2 = SceneKit.Effect("power2", hero.PowerM.transform);
        hero.M_Skill_crash = SceneKit.Clip("M_Skill_crash");
        hero.M_Skill_turn = SceneKit.Clip("M_Skill_turn");
        hero.M_Fly = SceneKit.Clip("M_Fly");
        hero.M_Touch_turn = SceneKit.Clip("M_Touch_turn");
        hero.M_Touch_die = SceneKit.Clip("M_Touch_die");
        hero.M_Touch_land = SceneKit.Clip("M_Touch_land");
        hero.M_Touch_door = SceneKit.Clip("M_Touch_door");
        hero.M_Touch_star = SceneKit.Clip("M_Touch_star");
        hero.M_Touch_key = SceneKit.Clip("M_Touch_key");

        // The death panel is built unparented and becomes the P_Die prefab; its relive button
        // sends Relive to the panel's own root.
        GameObject die = new GameObject("C_die");
        PlayerDie playerDie = die.AddComponent<PlayerDie>();
        playerDie.clover = SceneKit.Sprite("clover", die.transform).gameObject;
        playerDie.clover.AddComponent<Renderer>();
        playerDie.player = SceneKit.Sprite("player", die.transform).gameObject;
        playerDie.player.AddComponent<Renderer>();
        tk2dUIItem relive = SceneKit.Button("Bt_relive", die.transform, die, "Relive");
        relive.gameObject.AddComponent<Renderer>();
        playerDie.Bt_relive = relive.gameObject;
        playerDie.price = SceneKit.Text("price", relive.transform, "");
        playerDie.price.gameObject.AddComponent<Renderer>();
        // price and RelivePrice are the same text.
        playerDie.RelivePrice = playerDie.price;
        playerDie.Rtime = SceneKit.Obj("Rtime", die.transform).AddComponent<tk2dClippedSprite>();
        hero.P_Die = Engine.MakePrefab(playerDie);

        // IconTips goes through SceneKit.Off under ButtonM. Its fly tip text is on the UI layer
        // with a 1 by 1 box, and its transform is handed to scene.Buttons.
        GameObject iconTips = SceneKit.Off(SceneKit.Obj("IconTips", buttonM.transform));
        iconTips.AddComponent<IconTips>();
        GameObject tipFly = SceneKit.Text("Tip_fly", iconTips.transform, "点击飞翔").gameObject;
        tipFly.layer = SceneKit.UILayer;
        SceneKit.Box(tipFly, 1f, 1f, false);
        scene.Buttons.IconTipsTrans = iconTips.transform;
    }
}
