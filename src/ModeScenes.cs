/*
 * Builds the two survival roots, Main_Thistle and Main_Spider, reading the hero, its PlayerCtrl
 * object and NoClick from the MainScene frame. Bounds gives each root its turning walls and its
 * top and bottom thorn strips. Each root's controller then gets its prefabs: a parentless object
 * is built, and a component on it is passed to Engine.MakePrefab. Children fills the thorn columns
 * with numbered inactive slots. Events attaches timed calls to the boss's animation clips, which
 * SceneKit.Anim must already have added.
 */
using UnityEngine;

/// <summary>
/// The survival roots: the thistle mode (Main_Thistle) and the spider boss mode (Main_Spider), each
/// between side walls that turn the hero, with hazards above and below that end a fall.
/// </summary>
public class ModeScenes
{
    public static void Build(MainScene scene)
    {
        BuildThistle(scene);
        BuildSpider(scene);
    }

    /// <summary>
    /// Walls stand at -wallX and wallX, 8 high. The two 14 by 0.6 trigger strips tagged touch_die
    /// lie at y -3.4 and at top. For the thistle root that gives walls at ±5 and strips at -3.4 and
    /// 3.4.
    /// </summary>
    private static void Bounds(Transform root, float wallX, float top)
    {
        SceneKit.Walls(root, wallX, 8f);
        foreach (float y in new float[] { -3.4f, top }) {
            GameObject thorns = SceneKit.Obj("Thorns", root, 0f, y);
            thorns.tag = "touch_die";
            SceneKit.Box(thorns, 14f, 0.6f, true);
        }
    }

    private static void BuildThistle(MainScene scene)
    {
        GameObject root = scene.Root(SceneCtrl.SceneName.Main_Thistle);
        Bounds(root.transform, 5f, 3.4f);
        ThistleCtrl thistle = root.AddComponent<ThistleCtrl>();
        thistle.Player = scene.Player;
        thistle.PlayerCtrl = scene.PlayerCtrlObj;
        thistle.Thistle_scoreT = SceneKit.Text("Score", root.transform, "");
        // A walkable ledge at (-2, 0): a thin solid box tagged touch_walk, unlike the trigger
        // hazards around it.
        thistle.Thistle_6 = SceneKit.Obj("Thistle_6", root.transform, -2f, 0f);
        thistle.Thistle_6.tag = "touch_walk";
        SceneKit.Box(thistle.Thistle_6, 1f, 0.1f, false);
        Thistle_All[] kinds = new Thistle_All[6];
        for (int i = 0; i < kinds.Length; i++) {
            // Six hazard kinds, each a 0.4 by 2.5 trigger tagged touch_die. kinds[i] is named
            // Thistle(i + 1) and goes to the field of that name.
            GameObject go = new GameObject("Thistle" + (i + 1));
            go.tag = "touch_die";
            go.AddComponent<tk2dSprite>();
            SceneKit.Box(go, 0.4f, 2.5f, true);
            kinds[i] = Engine.MakePrefab(go.AddComponent<Thistle_All>());
        }
        thistle.Thistle1 = kinds[0];
        thistle.Thistle2 = kinds[1];
        thistle.Thistle3 = kinds[2];
        thistle.Thistle4 = kinds[3];
        thistle.Thistle5 = kinds[4];
        thistle.Thistle6 = kinds[5];
        GameObject score = new GameObject("Score");
        score.tag = "prop";
        score.AddComponent<tk2dSprite>();
        SceneKit.Box(score, 0.5f, 0.5f, true);
        // The score pickup is a 0.5 by 0.5 trigger tagged prop.
        thistle.score = Engine.MakePrefab(score.AddComponent<Score>());

        // The left column gets six thorns and six dangers; the right column gets five of each.
        Thistle_left left = ThornSide(root.transform, "Left", -4.6f).AddComponent<Thistle_left>();
        left.Thorns = Children(left.transform, "Thorn", 6, true);
        left.Dangers = Children(left.transform, "Danger", 6, false);
        Thistle_right right = ThornSide(root.transform, "Right", 4.6f).AddComponent<Thistle_right>();
        right.Thorns = Children(right.transform, "Thorn", 5, true);
        right.Dangers = Children(right.transform, "Danger", 5, false);
    }

    /// <summary>
    /// A thorn column beside a wall; it slides in on the side the hero faces. Its thorns reach in
    /// past the wall (at 5), and its trigger, which withdraws them, lies behind the wall's inner side.
    /// </summary>
    private static GameObject ThornSide(Transform root, string name, float x)
    {
        GameObject side = SceneKit.Obj(name, root, x, 0f);
        GameObject column = SceneKit.Obj("Thistle_" + name.ToLower(), side.transform);
        // The trigger is 0.3 wide and shifted 0.35 outward. For x = 4.6 its center is 4.95, so it
        // spans 4.8 to 5.1, while the wall at 5, 0.4 wide, spans 4.8 to 5.2. The left side mirrors
        // this, centered at -4.95.
        SceneKit.Box(column, 0.3f, 8f, true).center = new Vector3(x > 0f ? 0.35f : -0.35f, 0f, 0f);
        return column;
    }

    private static GameObject[] Children(Transform parent, string name, int count, bool hazard)
    {
        // Slots are named name plus index, such as Thorn0 to Thorn5, and all start inactive.
        // Hazard slots get a 0.3 by 0.4 trigger tagged touch_die; the others get a particle child
        // named Effect.
        GameObject[] children = new GameObject[count];
        for (int i = 0; i < count; i++) {
            children[i] = SceneKit.Off(SceneKit.Obj(name + i, parent));
            if (hazard) {
                children[i].tag = "touch_die";
                SceneKit.Box(children[i], 0.3f, 0.4f, true);
            }
            else {
                SceneKit.Effect("Effect", children[i].transform);
            }
        }
        return children;
    }

    private static void BuildSpider(MainScene scene)
    {
        GameObject root = scene.Root(SceneCtrl.SceneName.Main_Spider);
        // The spider arena is wider and taller, with walls at ±6.2 and strips at -3.4 and 4.2.
        Bounds(root.transform, 6.2f, 4.2f);
        ChallengeLevels.Skill(root.transform, 0f);
        SpiderCtrl spider = root.AddComponent<SpiderCtrl>();
        spider.Player = scene.Player;
        spider.PlayerCtrl = scene.PlayerCtrlObj;
        spider.NoClick = scene.NoClick;

        GameObject web = new GameObject("Skill_web");
        web.tag = "web";
        web.AddComponent<tk2dSprite>();
        SceneKit.Box(web, 1.5f, 1.5f, true);

        GameObject boss = new GameObject("Boss_Stage2");
        // Boss_appear (10 s) is the default clip, but the boss plays nothing on its own.
        Animation anim = SceneKit.Anim(boss, false, "Boss_appear", 10f, "Boss_normal", 2f, "Boss_behurt", 1f, "Boss_bite", 1f,
            "Boss_stab", 1.5f, "Boss_stab2", 1.5f, "Skill_web", 1f);
        // Each event time lies inside its clip's length; for example, CameraShake_shout at 6.1 s
        // falls within the 10 s Boss_appear.
        Events(anim, "Boss_appear", 1f, "MP_step", 2f, "CameraShake_step", 6f, "MP_shout", 6.1f, "CameraShake_shout");
        Events(anim, "Boss_normal", 0.5f, "MP_breath", 1.5f, "MP_step");
        Events(anim, "Boss_bite", 0.5f, "MP_bite");
        Events(anim, "Boss_stab", 0.7f, "MP_stab1");
        Events(anim, "Boss_stab2", 0.7f, "MP_stab2");
        Events(anim, "Skill_web", 0.2f, "MP_Sweb", 0.5f, "MP_web");
        Boss_Stage2 stage = boss.AddComponent<Boss_Stage2>();
        stage.web = Engine.MakePrefab(web.AddComponent<Skill_web>());
        stage.M_step = SceneKit.Clip("M_step");
        stage.M_hurt = SceneKit.Clip("M_hurt");
        stage.M_shout = SceneKit.Clip("M_shout");
        stage.M_breath = SceneKit.Clip("M_breath");
        stage.M_bite = SceneKit.Clip("M_bite");
        stage.M_stab1 = SceneKit.Clip("M_stab1");
        stage.M_stab2 = SceneKit.Clip("M_stab2");
        stage.M_Sweb = SceneKit.Clip("M_Sweb");
        stage.M_web = SceneKit.Clip("M_web");
        // Of the boss boxes, only Boss_Trigger, the behurt box at (-1.5, 0.5), is solid. Attack1
        // at -2.5 and Attack2 at -5 are triggers, and so is the Foot hazard under Skill_stab.
        GameObject hit = SceneKit.Obj("Boss_Trigger", boss.transform, -1.5f, 0.5f);
        SceneKit.Box(hit, 1f, 2f, false);
        hit.AddComponent<Boss_Trigger>().style = Boss_Trigger.trigger.behurt;
        GameObject bite = SceneKit.Obj("Attack1", boss.transform, -2.5f, 0.5f);
        SceneKit.Box(bite, 1.5f, 3f, true);
        bite.AddComponent<Boss_Trigger>().style = Boss_Trigger.trigger.attack1;
        GameObject stab = SceneKit.Obj("Attack2", boss.transform, -5f, 0f);
        SceneKit.Box(stab, 3f, 6f, true);
        stab.AddComponent<Boss_Trigger>().style = Boss_Trigger.trigger.attack2;
        GameObject leg = SceneKit.Obj("Skill_stab", boss.transform, -4f, 0f);
        Skill_stab stabber = leg.AddComponent<Skill_stab>();
        stabber.M_stab0 = SceneKit.Clip("M_stab0");
        stabber.Foot = SceneKit.Hazard("Foot", leg.transform, 0f, 0f);
        SceneKit.Box(stabber.Foot, 0.3f, 1f, true);
        // The prefab is made from the boss component, so the child triggers, the stab leg and the
        // clips set above go with it.
        spider.Boss_Spider = Engine.MakePrefab(stage);

        // A hanging small enemy. The thread object carries the line renderer and the hinge, and
        // its child body Enemy7 is a gravity-free trigger sphere tagged Enemy7.
        GameObject thread = new GameObject("Enemy7M");
        thread.AddComponent<LineRenderer>();
        thread.AddComponent<HingeJoint>();
        Enemy7M small = thread.AddComponent<Enemy7M>();
        GameObject body = SceneKit.Obj("Enemy7", thread.transform);
        body.tag = "Enemy7";
        body.AddComponent<tk2dSprite>();
        body.AddComponent<SphereCollider>().isTrigger = true;
        body.AddComponent<Rigidbody>().useGravity = false;
        small.enemy = body.AddComponent<tk2dSpriteAnimator>();
        small.enemy.AddClip("Enemy7", 0.5f, false);
        body.AddComponent<Enemy7>();
        spider.spider = Engine.MakePrefab(small);
    }

    private static void Events(Animation anim, string clip, params object[] events)
    {
        // Reads the events as pairs of a time and a method name; the condition i + 1 < Length
        // drops a trailing odd element. Times may be any numeric type that Convert.ToSingle
        // accepts. anim[clip] must name a clip already added, or it is null and the call throws.
        for (int i = 0; i + 1 < events.Length; i += 2) {
            anim[clip].clip.AddEvent(new AnimationEvent { time = System.Convert.ToSingle(events[i]), functionName = (string)events[i + 1] });
        }
    }
}
