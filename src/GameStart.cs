using UnityEngine;

/// <summary>
/// The start: registers the game's scenes, built as code the way the engine would load them.
/// </summary>
public class GameStart
{
    public const string FirstScene = "Logo";

    public static void Register()
    {
        for (int layer = 0; layer < 32; layer++) {
            Physics.IgnoreLayerCollision(SceneKit.UILayer, layer);
        }
        Engine.RegisterScene(FirstScene, BuildLogo);
        Engine.RegisterScene(MainScene.Name, MainScene.Build);
    }

    /// <summary>
    /// The logo scene: LogoManager loads the main scene after its time.
    /// </summary>
    private static void BuildLogo()
    {
        new GameObject("LogoManager").AddComponent<LogoManager>();
    }
}
