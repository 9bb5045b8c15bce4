using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json.Nodes;

/// <summary>
/// Runs the built host as the user would: a child process with its own data folder and a command script.
/// </summary>
public static class HostRun
{
    public static string NewData()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-run-" + Path.GetRandomFileName());
        Directory.CreateDirectory(data);
        return data;
    }

    public static string Run(string data, string script, params string[] options)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
        start.ArgumentList.Add("--data");
        start.ArgumentList.Add(data);
        foreach (string option in options) start.ArgumentList.Add(option);
        using (Process process = Process.Start(start)) {
            process.StandardInput.Write(script.Replace(";", "\n"));
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    /// <summary>A save past the story and the tutorial: a first run's saves with "First" set.</summary>
    public static string Played(params string[] ints)
    {
        string data = NewData();
        Run(data, "wait 3");
        SetInts(data, ints);
        SetInts(data, "First", "1");
        return data;
    }

    public static void SetInts(string data, params string[] pairs)
    {
        string path = Path.Combine(data, "PlayerPrefs.json");
        JsonNode prefs = JsonNode.Parse(File.ReadAllText(path));
        for (int i = 0; i + 1 < pairs.Length; i += 2) prefs["ints"][pairs[i]] = int.Parse(pairs[i + 1]);
        File.WriteAllText(path, prefs.ToJsonString());
    }

    /// <summary>Sets an encoded save (coins, clovers, props), as DateCtrl stores them.</summary>
    public static void SetEncoded(string data, string key, int value)
    {
        string path = Path.Combine(data, "PlayerPrefs.json");
        JsonNode prefs = JsonNode.Parse(File.ReadAllText(path));
        prefs["strings"][key] = Base64.base64encode(value.ToString());
        File.WriteAllText(path, prefs.ToJsonString());
    }

    public static string Flights(int n, float every)
    {
        string script = "";
        for (int i = 0; i < n; i++) script += "tap Fly;wait " + every.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";";
        return script;
    }

    public const string ToMap = ToHome + "tap Bt_Challenge;wait 3;";
    public const string ToLevels = ToMap + "tap Stage0;wait 3;";
    public const string StartLv1 = ToLevels + "tap Lv1;wait 1;tap Bt_Start;wait 3;";

    /// <summary>What the n-th `show` printed (from the end when n is negative).</summary>
    public static string Shown(string output, int n)
    {
        string[] parts = output.Split("> show\n");
        int i = n >= 0 ? n + 1 : parts.Length + n;
        if (i < 1 || i >= parts.Length) return "";
        int end = parts[i].IndexOf("\n> ");
        return end < 0 ? parts[i] : parts[i].Substring(0, end);
    }

    /// <summary>The text after the last `show` that follows the given command.</summary>
    public static string After(string output, string command)
    {
        int at = output.LastIndexOf("> " + command);
        return at < 0 ? "" : output.Substring(at);
    }

    /// <summary>From saves with "First": the title's intro, then a touch, opens Home.</summary>
    public const string ToHome = "wait 8;press 400 300;lift;wait 3;";
}
