using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// In-process engine tests share the stand-in's static state, so they run one at a time.
/// </summary>
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }

public static class EngineFixture
{
    /// <summary>A fresh engine with an empty save folder.</summary>
    public static string Fresh()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-test-" + Path.GetRandomFileName());
        Directory.CreateDirectory(data);
        Engine.Reset();
        Engine.SetPaths(data, data, data);
        return data;
    }
}

public static class MainFixture
{
    /// <summary>The main scene built in this process, on an empty save, past its first frame.</summary>
    public static void Load()
    {
        EngineFixture.Fresh();
        Engine.HostMap["www.hko.gov.hk"] = "127.0.0.1:9";
        GameStart.Register();
        Engine.LoadFirstScene(MainScene.Name);
        Engine.Step();
    }
}
