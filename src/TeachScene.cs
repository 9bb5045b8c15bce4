using UnityEngine;

/// <summary>
/// The tutorial root (Teach): the guided first flight. The hero starts on the left; Help0 meets him
/// after his first flights, Help1 stops him where Prop_Recover gives the power for the turn skill,
/// and after the turn the key and the door appear on the way back.
/// </summary>
public class TeachScene
{
    public static void Build(MainScene scene)
    {
        GameObject root = scene.Root(SceneCtrl.SceneName.Teach);
        TeachCtrl teach = root.AddComponent<TeachCtrl>();
        teach.PlayerCtrl = scene.PlayerCtrlObj;
        teach.Player = scene.Player;
        teach.oc = scene.Occlusion;

        GameObject level = SceneKit.Obj("Lv_teach", root.transform);
        level.AddComponent<tk2dSprite>();
        level.AddComponent<Lv_teach>();
        SceneKit.Walls(level.transform, 5.6f, 20f);
        GameObject floor = SceneKit.Obj("Floor", level.transform, 0f, -2.5f);
        floor.tag = "touch_walk";
        SceneKit.Box(floor, 11.2f, 0.1f, false);

        GameObject help0 = SceneKit.Obj("Help0", root.transform, -3f, 0f);
        SceneKit.Box(help0, 0.5f, 20f, true);
        Help0 first = help0.AddComponent<Help0>();
        first.Click = SceneKit.Sprite("Teach_click", help0.transform, "teach_click").gameObject;
        first.Click.AddComponent<Teach_click>();
        teach.click = first.Click.transform;
        first.target = SceneKit.Sprite("Teach_target", help0.transform, "teach_target").gameObject;
        first.target.AddComponent<Teach_target>();
        first.HelpT = SceneKit.Text("HelpT", help0.transform, "点击左屏飞翔");
        first.HelpT.gameObject.AddComponent<Renderer>();

        // Help1 turns on while the hero is between Help0 and the right wall (Help0.ShowHelp1); its
        // trigger, by the left wall, meets him on his way back, after tip 2.
        GameObject help1 = SceneKit.Obj("Help1", root.transform, 1f, 0f);
        first.Help1 = help1;
        SceneKit.Box(help1, 0.4f, 20f, true).center = new Vector3(-5.6f, 0f, 0f);
        Help1 second = help1.AddComponent<Help1>();
        second.Player = scene.Hero;
        second.Click = SceneKit.Off(SceneKit.Sprite("Teach_click", help1.transform, "teach_click").gameObject);
        second.Click.AddComponent<Teach_click>();
        second.target = SceneKit.Sprite("Teach_target", help1.transform, "teach_target").gameObject;
        second.target.AddComponent<Teach_target>();
        second.Prop_Recover = SceneKit.Prop("Prop_Recover", help1.transform, -5.6f, 0f, 20f);
        second.Prop_Recover.AddComponent<Prop_Recover>();
        second.Skill = scene.Buttons.PlayerSkill;
        second.Fly = scene.Buttons.PlayerFly;
        second.HelpT = SceneKit.Text("HelpT", help1.transform, "");
        second.HelpT.gameObject.AddComponent<Renderer>();
        second.HelpT2 = SceneKit.Text("HelpT2", help1.transform, "点击右屏施放技能");
        second.HelpT2.gameObject.AddComponent<Renderer>();
        second.key = SceneKit.Off(SceneKit.Obj("Key", root.transform, -1f, 1.5f));
        second.key.tag = "key";
        second.key.AddComponent<ChallengeKey>();
        SceneKit.Box(second.key, 0.6f, 20f, true);
        second.door = SceneKit.Off(ChallengeScenes.Door(root.transform, 1.1f, 1.86f, 20f));
    }
}
