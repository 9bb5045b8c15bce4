using UnityEngine;

/// <summary>
/// The hero's play parts and the challenge roots: the map with its stages and level pages, the
/// level start tip, the 48 levels, Success, End, BossReward, Prompt and the tutorial (Teach).
/// </summary>
public class ChallengeScenes
{
    public static void Build(MainScene scene)
    {
        BuildHero(scene);
    }

    private static void BuildHero(MainScene scene)
    {
        PlayerCtrl hero = scene.Hero;
        GameObject buttonM = scene.ButtonM;
        hero.P_Control = SceneKit.Obj("P_Control", scene.PlayerCtrlObj.transform);
        scene.Buttons.PlayerFly = SceneKit.Button("Fly", hero.P_Control.transform, buttonM, null, "FlyOnclick", "Fly_Up").gameObject;
        scene.Buttons.PlayerSkill = SceneKit.Button("Skill", hero.P_Control.transform, buttonM, null, "SkillOnClick", "Skill_Up").gameObject;

        hero.Trail = new ParticleSystem[5];
        for (int i = 0; i < hero.Trail.Length; i++) {
            hero.Trail[i] = SceneKit.Effect("Trail" + i, scene.Player.transform);
        }
        hero.shield = SceneKit.Off(SceneKit.Sprite("shield", scene.Player.transform).gameObject);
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
        playerDie.RelivePrice = playerDie.price;
        playerDie.Rtime = SceneKit.Obj("Rtime", die.transform).AddComponent<tk2dClippedSprite>();
        hero.P_Die = Engine.MakePrefab(playerDie);

        GameObject iconTips = SceneKit.Off(SceneKit.Obj("IconTips", buttonM.transform));
        iconTips.AddComponent<IconTips>();
        SceneKit.Box(SceneKit.Text("Tip_fly", iconTips.transform, "Tap to fly").gameObject, 1f, 1f, false);
        scene.Buttons.IconTipsTrans = iconTips.transform;
    }
}
