/*
 * Generates the challenge levels in code. For each of 48 level objects it builds two layouts, N
 * and H, each with three tagged stars, side walls and a touch_die ceiling. It then adds one
 * feature to each layout from a 13-entry table of builder methods, puts a recovery prop in H, and
 * turns the level into a prefab. Every feature builder takes a parent and an x and places its
 * objects at fixed heights. Enemy2 and Enemy5 are assembled on separate unparented objects, made
 * into prefabs with Engine.MakePrefab and handed to the Appear component that goes into the
 * layout.
 */
using UnityEngine;

/// <summary>
/// The 48 challenge levels (2 stages x 24) as ChallengeLVCtrl prefabs, with simple generated
/// layouts: the hero starts on the left, flies right through three stars, takes the key and enters
/// the door, between side walls that turn him and hazards above and below. Each level also holds
/// some of the level scripts, placed above the flight path, so that every one of them is in play.
/// </summary>
public class ChallengeLevels
{
    /// <summary>
    /// The one signature shared by every feature builder, so they can be indexed from a single
    /// array.
    /// </summary>
    private delegate void Feature(Transform parent, float x);

    public static ChallengeLVCtrl[] Build()
    {
        // Thirteen builders; their order decides which level gets which feature.
        Feature[] features = { Enemy1, Enemy2, Enemy3, Enemy5, Enemy6, Enemy8, Egg, Eye, Bubble, Mover, Rotator, Leaf, Skill };
        ChallengeLVCtrl[] levels = new ChallengeLVCtrl[48];
        for (int i = 0; i < levels.Length; i++) {
            GameObject go = new GameObject("Level" + (i + 1));
            ChallengeLVCtrl level = go.AddComponent<ChallengeLVCtrl>();
            // Start, key and door positions are the same in every level, and the key and door sit
            // at N's star row height of -0.6.
            level.Start_Position = new Vector3(-4f, -1.5f, 0f);
            level.Key_Position = new Vector3(2.8f, -0.6f, 0f);
            level.Door_Position = new Vector3(4.3f, -0.6f, 0f);
            level.N = Layout("N", go.transform, 0f);
            // H is the same layout lifted by 0.3, so its stars sit at y -0.3.
            level.H = Layout("H", go.transform, 0.3f);
            // N takes entry i mod 13 at x -1, and H takes entry (i + 5) mod 13 at x 1. Level 1 (i
            // 0) gets Enemy1 and Enemy8, and level 13 (i 12) gets Skill and Enemy6. With 48
            // levels, each builder is used three or four times in each layout.
            features[i % features.Length](level.N.transform, -1f);
            features[(i + 5) % features.Length](level.H.transform, 1f);
            // Only H gets the recovery prop, at x -3.
            Recover(level.H.transform, -3f);
            // The prefab is made after every part is attached, so each level prefab carries both
            // layouts and their features.
            levels[i] = Engine.MakePrefab(level);
        }
        return levels;
    }

    /// <summary>
    /// Stars on the path, walls that turn the hero and hazards above the path.
    /// </summary>
    private static GameObject Layout(string name, Transform parent, float lift)
    {
        GameObject layout = SceneKit.Obj(name, parent);
        // Star x positions along the path; each star's y is -0.6 plus the layout's lift.
        float[] starX = { -0.5f, 0.8f, 1.8f };
        for (int i = 0; i < starX.Length; i++) {
            GameObject star = SceneKit.Obj("Star" + i, layout.transform, starX[i], -0.6f + lift);
            // Each star is tagged star and gets a renderer, a 0.5 by 1.2 box and a Star component
            // whose explode effect is the star's own child.
            star.tag = "star";
            star.AddComponent<Renderer>();
            SceneKit.Box(star, 0.5f, 1.2f, true);
            star.AddComponent<Star>().star_explode = SceneKit.Effect("star_explode", star.transform);
        }
        SceneKit.Walls(layout.transform, 5.6f, 8f);
        // A 12-wide touch_die strip at y 3.4 closes the top of the layout.
        GameObject ceiling = SceneKit.Obj("Thorns", layout.transform, 0f, 3.4f);
        ceiling.tag = "touch_die";
        SceneKit.Box(ceiling, 12f, 0.4f, true);
        return layout;
    }

    private static tk2dSpriteAnimator Animator(GameObject go, params string[] clips)
    {
        // Every clip gets the same 0.5 and false arguments; the animator is returned so callers
        // can store it.
        tk2dSpriteAnimator animator = go.AddComponent<tk2dSpriteAnimator>();
        foreach (string clip in clips) animator.AddClip(clip, 0.5f, false);
        return animator;
    }

    /// <summary>
    /// An eyed enemy: a wide trigger that notices the hero, its hazard body and its two eyes.
    /// </summary>
    private static tk2dSpriteAnimator EyedBody(GameObject go, out GameObject white, out GameObject black)
    {
        // The root's sphere trigger is the wide one; the body is a hazard child with a 0.6-high
        // capsule trigger. Enemy1 and Enemy2 both use this, so both get the Enemy1_1 and Enemy1_2
        // clips, and the eyes go back through out parameters straight into the enemy's fields.
        go.AddComponent<SphereCollider>().isTrigger = true;
        GameObject body = SceneKit.Hazard("Enemy", go.transform, 0f, 0f);
        CapsuleCollider capsule = body.AddComponent<CapsuleCollider>();
        capsule.isTrigger = true;
        capsule.height = 0.6f;
        white = SceneKit.Sprite("Eye_white", go.transform).gameObject;
        black = SceneKit.Sprite("Eye_black", go.transform).gameObject;
        return Animator(body, "Enemy1_1", "Enemy1_2");
    }

    private static void Enemy1(Transform parent, float x)
    {
        GameObject go = SceneKit.Obj("Enemy1", parent, x, 2.2f);
        Enemy1 enemy = go.AddComponent<Enemy1>();
        enemy.Enemy = EyedBody(go, out enemy.Eye_white, out enemy.Eye_black);
        enemy.M_Enemy1 = SceneKit.Clip("M_Enemy1");
    }

    private static void Enemy2(Transform parent, float x)
    {
        // Enemy2 is built on an unparented object with a Rigidbody and becomes a prefab. Only its
        // Enemy2_Appear is placed in the layout, at the fixed point 5.2, 2.6, which Appear_P
        // repeats.
        GameObject prefab = new GameObject("Enemy2");
        prefab.AddComponent<Rigidbody>();
        Enemy2 enemy = prefab.AddComponent<Enemy2>();
        enemy.Enemy = EyedBody(prefab, out enemy.Eye_white, out enemy.Eye_black);
        enemy.M_Enemy2 = SceneKit.Clip("M_Enemy2");
        GameObject go = SceneKit.Obj("Enemy2_Appear", parent, 5.2f, 2.6f);
        SceneKit.Anim(go, false, "Enemy2_appear", 0.2f);
        Enemy2_Appear appear = go.AddComponent<Enemy2_Appear>();
        appear.Enemy = Engine.MakePrefab(prefab);
        appear.Appear_P = new Vector3(5.2f, 2.6f, 0f);
        appear.Delay = 1f;
        appear.CD = 4f;
        appear.M_Enemy2_appear = SceneKit.Clip("M_Enemy2_appear");
    }

    private static void Enemy3(Transform parent, float x)
    {
        GameObject go = SceneKit.Hazard("Enemy3", parent, x, 2.4f);
        SceneKit.Box(go, 0.6f, 0.6f, true);
        Enemy3 enemy = go.AddComponent<Enemy3>();
        enemy.Enemy = Animator(go, "Enemy3_Hit");
        enemy.M_Touch_Enemy3 = SceneKit.Clip("M_Touch_Enemy3");
    }

    private static void Enemy5(Transform parent, float x)
    {
        // Enemy5 keeps its collider, Rigidbody and collision scripts on a child named Enemy tagged
        // Enemy5, while the root holds only Enemy5. The prefab goes to an Enemy5_Appear at the
        // fixed point 5.2, 2.8 with a range of 0.2 on each axis and a cooldown of 3.
        GameObject prefab = new GameObject("Enemy5");
        Enemy5 enemy = prefab.AddComponent<Enemy5>();
        enemy.Enemy = SceneKit.Obj("Enemy", prefab.transform);
        enemy.Enemy.tag = "Enemy5";
        enemy.Enemy.AddComponent<SphereCollider>();
        enemy.Enemy.AddComponent<Rigidbody>();
        EnemyCollision collision = enemy.Enemy.AddComponent<EnemyCollision>();
        collision.M_Touch_land = SceneKit.Clip("M_Touch_land");
        collision.M_Touch_palyer = SceneKit.Clip("M_Touch_palyer");
        enemy.Enemy.AddComponent<BubbleCollision>();
        GameObject go = SceneKit.Obj("Enemy5_Appear", parent, 5.2f, 2.8f);
        Enemy5_Appear appear = go.AddComponent<Enemy5_Appear>();
        appear.Enemy = Engine.MakePrefab(prefab);
        appear.Range_X = 0.2f;
        appear.Range_Y = 0.2f;
        appear.AppearCD = 3f;
    }

    private static void Enemy6(Transform parent, float x)
    {
        GameObject go = SceneKit.Hazard("Enemy6", parent, x, 2.4f);
        SceneKit.Box(go, 0.6f, 0.6f, true);
        // The bite clip is 0.6 long and gets an event at 0.2 that calls M_Bit on the object's
        // scripts.
        SceneKit.Anim(go, false, "Enemy6_bite", 0.6f)["Enemy6_bite"].clip.AddEvent(new AnimationEvent { time = 0.2f, functionName = "M_Bit" });
        go.AddComponent<Enemy6>().M_bit = SceneKit.Clip("M_bit");
    }

    private static void Enemy8(Transform parent, float x)
    {
        // The web is tagged web and lies at y 1.9; Enemy8 starts one unit to its right at y 2.4,
        // with gravity off.
        GameObject web = SceneKit.Obj("Web", parent, x, 1.9f);
        web.tag = "web";
        web.AddComponent<Web>();
        SceneKit.Box(web, 1.2f, 0.6f, true);
        GameObject go = SceneKit.Hazard("Enemy8", parent, x + 1f, 2.4f);
        go.AddComponent<SphereCollider>().isTrigger = true;
        go.AddComponent<Rigidbody>().useGravity = false;
        Animator(go, "Enemy8");
        go.AddComponent<Enemy8>().movespeed = 1f;
    }

    private static void Egg(Transform parent, float x)
    {
        GameObject go = SceneKit.Obj("Enemy_Egg", parent, x, 2.4f);
        SceneKit.Anim(go, false, "Egg_shake", 0.5f);
        // The egg's eye sprite is its own child, handed to Enemy_Egg.
        go.AddComponent<Enemy_Egg>().Eye = SceneKit.Sprite("Eye", go.transform).gameObject;
    }

    private static void Eye(Transform parent, float x)
    {
        Enemy_Eye eye = SceneKit.Sprite("Enemy_Eye", parent).gameObject.AddComponent<Enemy_Eye>();
        eye.transform.localPosition = new Vector3(x, 2.4f, 0f);
        eye.BlinkCD_min = 2f;
        eye.BlinkCD_max = 4f;
    }

    private static void Bubble(Transform parent, float x)
    {
        GameObject go = SceneKit.Obj("Bubble", parent, x, 2f);
        // The bubble is tagged down, has a sphere trigger, and its spring animation is 0.3 long.
        go.tag = "down";
        go.AddComponent<SphereCollider>().isTrigger = true;
        SceneKit.Anim(go, false, "Bubble_spring", 0.3f);
        go.AddComponent<Bubble>().M_spring = SceneKit.Clip("M_spring");
    }

    private static void Mover(Transform parent, float x)
    {
        GameObject go = SceneKit.Hazard("Move", parent, x, 2.6f);
        SceneKit.Box(go, 0.5f, 0.5f, true);
        Move move = go.AddComponent<Move>();
        // TargetPositon is 1.5 to the right of the starting point at the same height.
        move.TargetPositon = new Vector3(x + 1.5f, 2.6f, 0f);
        move.speed = 1f;
        move.speed_back = 1f;
        move.staytime = 0.5f;
        move.staytime_back = 0.5f;
    }

    private static void Rotator(Transform parent, float x)
    {
        GameObject center = SceneKit.Obj("Center", parent, x, 2.5f);
        // The hazard is a child of Center, offset by 0.5, and Center is also handed to Rotation as
        // its centre, with speed 90.
        GameObject go = SceneKit.Hazard("Rotation", center.transform, 0.5f, 0f);
        SceneKit.Box(go, 0.3f, 0.3f, true);
        Rotation rotation = go.AddComponent<Rotation>();
        rotation.center = center.transform;
        rotation.speed = 90f;
    }

    private static void Leaf(Transform parent, float x)
    {
        GameObject go = SceneKit.Sprite("Leaf", parent).gameObject;
        go.transform.localPosition = new Vector3(x, 2.6f, 0f);
        SceneKit.Anim(go, false, "Leaf_fall", 1f);
        go.AddComponent<Leaf>();
        // A rock 0.8 to the right of the leaf gets a gravity-free Rigidbody and ReliveSet.
        GameObject rock = SceneKit.Obj("Rock", parent, x + 0.8f, 2.6f);
        rock.AddComponent<Rigidbody>().useGravity = false;
        rock.AddComponent<ReliveSet>();
    }

    public static void Skill(Transform parent, float x)
    {
        // Skill is the only public builder; it places a crash-style Prop_Skill at x.
        SceneKit.Prop("Prop_Skill", parent, x, -0.6f, 2.4f).AddComponent<Prop_Skill>().style = Prop_Skill.SkillStye.crash;
    }

    private static void Recover(Transform parent, float x)
    {
        // Build calls this for H only.
        SceneKit.Prop("Prop_Recover", parent, x, -0.6f, 2.4f).AddComponent<Prop_Recover>();
    }
}
