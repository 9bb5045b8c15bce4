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
