/*
 * Builds the main scene's shared frame of camera, pay bridge, pop-up layers, weather, hero,
 * buttons and scene switcher, then hands the same MainScene to four builders that fill its roots.
 * BuildFrame must run first. MenuScenes and ModeScenes read ButtonM, Buttons, Player,
 * PlayerCtrlObj, NoClick and the Roots array, and only BuildFrame fills these. Many frame objects
 * are wired to one another through fields: Hero and Occlusion point at each other, and ButtonCtrl
 * and SceneCtrl share the pause button. Sprites and TipPrefab make the tip images and the tip
 * resource.
 */
using UnityEngine;

/// <summary>
/// The main scene ("StrangeForest") as code: the objects the scripts refer to, joined as the editor
/// scene joined them. The frame is built here in the order the scripts need (DateCtrl first); the
/// panels of each scene root are built by the classes named in Build.
/// </summary>
public class MainScene
{
    public const string Name = "StrangeForest";

    public GameObject ButtonM;
    public ButtonCtrl Buttons;
    public GameObject SceneM;
    public SceneCtrl Scenes;
    /// <summary>
    /// One root per SceneCtrl.SceneName value, indexed by that value. It is filled in BuildFrame
    /// and handed to SceneCtrl as its gameObjs array.
    /// </summary>
    public GameObject[] Roots;
    public GameObject PlayerCtrlObj;
    public GameObject Player;
    public PlayerCtrl Hero;
    public GameObject Bt_Pause;
    public GameObject CtrlStyleChoose;
    public SystemModel Systems;
    public Occlusion Occlusion;
    public GameObject NoClick;

    /// <summary>
    /// Looks up by the enum's integer value, so Root(SceneName.Home) returns the root named "Home".
    /// It is valid only after BuildFrame, and only for values 0 to 17, the size of Roots.
    /// </summary>
    public GameObject Root(SceneCtrl.SceneName name)
    {
        return Roots[(int)name];
    }

    public static void Build()
    {
        MainScene scene = new MainScene();
        // Order matters: the frame must exist before the root builders, which read its fields and
        // fill the roots it creates.
        scene.BuildFrame();
        MenuScenes.Build(scene);
        ShopScenes.Build(scene);
        ChallengeScenes.Build(scene);
        ModeScenes.Build(scene);
    }

    private void BuildFrame()
    {
        SceneKit.Obj("DateCtrl", null).AddComponent<DateCtrl>();

        GameObject cam = SceneKit.Obj("Main Camera", null, 0f, 0f);
        // At z -10 the camera is in front of every layer built here; the nearest of these is
        // NoClick at z -5.
        cam.transform.position = new Vector3(0f, 0f, -10f);
        cam.tag = "MainCamera";
        Camera camera = cam.AddComponent<Camera>();
        CameraCtrl cameraCtrl = cam.AddComponent<CameraCtrl>();
        cameraCtrl.URAnchor = SceneKit.Obj("URAnchor", cam.transform, 4.8f, 3.2f);
        cam.AddComponent<GrayScale>().GrayShader = Shader.Find("Custom/GrayScale");
        CameraEffect effect = cam.AddComponent<CameraEffect>();
        effect.mat = new Material(Shader.Find("Custom/CameraEffect"));
        effect.cam = camera;

        LORVOTEC lorvotec = SceneKit.Obj("LORVOTEC", null).AddComponent<LORVOTEC>();
        lorvotec.gameObject.AddComponent<Test>();
        lorvotec.mPay = PayID.Other;
        // The pay bridge is set to PayID.Other and gets fifteen pay entries whose codes use two
        // digits. For example, i = 3 gives "OTHER_PAYCODE_03", and the last is "OTHER_PAYCODE_14".
        AppPay[] pays = new AppPay[15];
        for (int i = 0; i < pays.Length; i++) {
            pays[i] = new AppPay(new string[] { "OTHER_PAYCODE_" + i.ToString("00") });
        }
        // Both the app info and the pay list go into the slot indexed by (int)PayID.Other, the
        // same pay chosen above.
        lorvotec.mPayInfo[(int)PayID.Other].appinfos = new string[] { "YOUR_OTHER_APP_ID", "YOUR_OTHER_APP_KEY" };
        lorvotec.mPayInfo[(int)PayID.Other].apppays = pays;

        GameObject system = SceneKit.Obj("SystemModel", null);
        Systems = system.AddComponent<SystemModel>();
        Systems.CoverTrans = SceneKit.Off(SceneKit.Obj("Cover", system.transform)).transform;
        // A 20 by 20 solid box on the UI layer. GameStart makes physics ignore the UI layer
        // against all 32 layers, so this box does not collide with the hero or other play objects.
        SceneKit.Box(Systems.CoverTrans.gameObject, 20f, 20f, false);
        Systems.CoverTrans.gameObject.layer = SceneKit.UILayer;
        // The cover lies in front of the screens (z 0) and behind the pop-ups shown over it.
        Systems.CoverTrans.localPosition = new Vector3(0f, 0f, -1f);
        Systems.systemTrans = new Transform[] { SceneKit.Obj("Gift", system.transform).transform, SceneKit.Obj("Sign", system.transform).transform };
        // Gift and Sign sit at z -2, nearer the camera than the cover at -1, so they show over it.
        // Gift starts inactive, while Sign follows the active state of SystemModel.
        Systems.systemTrans[0].localPosition = Systems.systemTrans[1].localPosition = new Vector3(0f, 0f, -2f);
        SceneKit.Off(Systems.systemTrans[0].gameObject);

        GameObject occlusion = SceneKit.Obj("Occlusion", null);
        occlusion.transform.localPosition = new Vector3(0f, 0f, -2f);
        Occlusion = occlusion.AddComponent<Occlusion>();
        // The Tips button sends ShowMask to the Occlusion object and starts inactive, as does
        // MaskObj. The Click button under MaskOther sends Relive to the same object.
        tk2dUIItem tipsObj = SceneKit.Button("Tips", occlusion.transform, occlusion, "ShowMask");
        SceneKit.Off(tipsObj.gameObject);
        Occlusion.TipsObj = tipsObj.transform;
        Occlusion.tip1 = SceneKit.Text("tip1", tipsObj.transform, "仙鹤：点击左屏飞翔").transform;
        Occlusion.tip2 = SceneKit.Text("tip2", tipsObj.transform, "骑仙鹤：点击右屏施放技能").transform;
        Occlusion.tip3 = SceneKit.Text("tip3", tipsObj.transform, "打开门：取得钥匙，飞进门").transform;
        GameObject mask = SceneKit.Off(SceneKit.Obj("MaskObj", occlusion.transform));
        Occlusion.MaskObj = mask.transform;
        Occlusion.Mask = SceneKit.Obj("Mask", mask.transform).AddComponent<tk2dUIMask>();
        Occlusion.MaskNormal = SceneKit.Obj("MaskNormal", mask.transform).transform;
        Occlusion.MaskOther = SceneKit.Obj("MaskOther", mask.transform).transform;
        Occlusion.ClickTrans = SceneKit.Button("Click", Occlusion.MaskOther, occlusion, "Relive").transform;

        GameObject tips = SceneKit.Obj("TipsManager", null);
        // The same five sprites go to TipsSystem and to the tip resource, so both index one shared
        // array.
        Sprite[] tipImages = Sprites("tip_clover2", "tip_clover4", "tip_clover6", "tip_clover8", "tip_clover10");
        tips.AddComponent<BelviNia.Common.TipsSystem>().images = tipImages;
        Engine.RegisterResource("Tips/Tip", Engine.MakePrefab(TipPrefab(tipImages)));
        Engine.RegisterResource("button_click", SceneKit.Clip("button_click"));

        GameObject weatherM = SceneKit.Off(SceneKit.Obj("WeatherM", null));
        WeatherCtrl weather = weatherM.AddComponent<WeatherCtrl>();
        // Weather[i] pairs with weathers[i], so index 2 holds the particle system named
        // "Weather_Rain". The array size and the loop bound must both match the eight names.
        weather.Weather = new ParticleSystem[8];
        string[] weathers = { "Null", "SunShine", "Rain", "Snow", "Leaves", "Fogging", "Wind", "Storm" };
        for (int i = 0; i < 8; i++) {
            weather.Weather[i] = SceneKit.Effect("Weather_" + weathers[i], weatherM.transform);
        }
        weather.BGM_Null = SceneKit.Clip("BGM_Null");
        weather.BGM_SunShine = SceneKit.Clip("BGM_SunShine");
        weather.BGM_Rain = SceneKit.Clip("BGM_Rain");
        weather.BGM_Snow = SceneKit.Clip("BGM_Snow");
        weather.BGM_Wind = SceneKit.Clip("BGM_Wind");
        weather.BGM_Fogging = SceneKit.Clip("BGM_Fogging");

        PlayerCtrlObj = SceneKit.Obj("PlayerCtrl", null);
        Player = SceneKit.Obj("Player", PlayerCtrlObj.transform);
        Player.tag = "Player";
        Player.AddComponent<tk2dSprite>();
        Player.AddComponent<CapsuleCollider>();
        Player.AddComponent<Rigidbody>();
        Player.AddComponent<TrailRenderer>();
        // Hero and Occlusion refer to each other, and the camera gets both the hero and its parent
        // PlayerCtrl object.
        Hero = Player.AddComponent<PlayerCtrl>();
        Hero.oc = Occlusion;
        Occlusion.player = Hero;
        cameraCtrl.Player = Player;
        cameraCtrl.PlayerCtrl = PlayerCtrlObj;

        ButtonM = SceneKit.Obj("ButtonM", null);
        Buttons = ButtonM.AddComponent<ButtonCtrl>();
        ButtonM.AddComponent<FollowCamera>().Tk2dCamera = cam;
        Buttons.Player = Player;
        Buttons.BtOnclick = SceneKit.Clip("BtOnclick");
        Buttons.M_Skill_stay = SceneKit.Clip("M_Skill_stay");
        // The pause button sends PauseOnClick to ButtonM on click and Bt_Down on press. It starts
        // hidden, and ButtonCtrl and SceneCtrl both hold it.
        Bt_Pause = SceneKit.Off(SceneKit.Button("Bt_Pause", ButtonM.transform, ButtonM, "PauseOnClick", "Bt_Down", null).gameObject);
        Buttons.Bt_Pause = Bt_Pause;

        GameObject change = SceneKit.Off(SceneKit.Obj("Change", null));
        // White with alpha 0, so the Change sprite starts fully transparent as well as inactive.
        change.AddComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
        NoClick = SceneKit.Off(SceneKit.Obj("NoClick", null));
        // At z -5 NoClick is the nearest overlay to the camera, in front of the cover at -1 and
        // the pop-ups at -2. It carries a 20 by 20 box on the UI layer and starts inactive.
        NoClick.transform.position = new Vector3(0f, 0f, -5f);
        SceneKit.Box(NoClick, 20f, 20f, false);
        NoClick.layer = SceneKit.UILayer;

        SceneM = SceneKit.Obj("SceneM", null);
        Scenes = SceneM.AddComponent<SceneCtrl>();
        Scenes.PlayerCtrl = PlayerCtrlObj;
        Scenes.Bt_Pause = Bt_Pause;
        Scenes.WeatherM = weatherM;
        Scenes.Change = change;
        Scenes.btnManager = Buttons;
        Scenes.BGM_Title = SceneKit.Clip("BGM_Title");
        Scenes.BGM_Home = SceneKit.Clip("BGM_Home");
        Scenes.M_Defeat = SceneKit.Clip("M_Defeat");
        Scenes.M_Success = SceneKit.Clip("M_Success");
        Roots = new GameObject[18];
        for (int i = 0; i < Roots.Length; i++) {
            // Each root is named by casting its index to SceneName, so the array order follows the
            // enum. Every root starts inactive under SceneM.
            Roots[i] = SceneKit.Off(SceneKit.Obj(((SceneCtrl.SceneName)i).ToString(), SceneM.transform));
        }
        Scenes.gameObjs = Roots;
        // The StartLvTip root serves SceneCtrl as StartTip and ButtonCtrl as ToolTipTrans.
        Scenes.StartTip = Root(SceneCtrl.SceneName.StartLvTip);
        Buttons.ToolTipTrans = Scenes.StartTip.transform;
    }

    public static Sprite[] Sprites(params string[] names)
    {
        // Makes one new sprite per name, in the order given and carrying only that name; a call
        // with no names returns an empty array.
        Sprite[] sprites = new Sprite[names.Length];
        for (int i = 0; i < names.Length; i++) {
            sprites[i] = new Sprite();
            sprites[i].name = names[i];
        }
        return sprites;
    }

    /// <summary>
    /// The "Tips/Tip" resource: a floating tip with its image and label.
    /// </summary>
    private static GameObject TipPrefab(Sprite[] images)
    {
        GameObject go = new GameObject("Tip");
        Tip tip = go.AddComponent<Tip>();
        // The image renderer and the label are children of the tip, and the tip shares the images
        // array passed in.
        tip.image = SceneKit.Obj("Image", go.transform).AddComponent<SpriteRenderer>();
        tip.text = SceneKit.Text("Label", go.transform, "");
        tip.images = images;
        return go;
    }
}
