using UnityEngine;

/// <summary>
/// The survival roots: the thistle mode (Main_Thistle) and the spider boss mode (Main_Spider).
/// </summary>
public class ModeScenes
{
    public static void Build(MainScene scene)
    {
    }
}
