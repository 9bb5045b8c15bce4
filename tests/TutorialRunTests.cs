using System.Text;
using Xunit;

public class TutorialRunTests
{
    private static string FlightsOf(int n)
    {
        StringBuilder script = new StringBuilder();
        for (int i = 0; i < n; i++) script.Append("tap Fly;wait 0.5;");
        return script.ToString();
    }

    [Fact]
    public void GuidedFlightSavesFirstAndOpensTheTitle()
    {
        string data = HostRun.NewData();
        string output = HostRun.Run(data, "wait 3;tap Next;tap Next;tap Next;tap Next;wait 3;show;wait 2;tap Occlusion/Tips;"
            + FlightsOf(6) + "show;wait 4;show;tap Occlusion/Tips;hold Skill;wait 0.2;release Skill;" + FlightsOf(10) + "wait 6;show;prefs");
        Assert.Contains("text Occlusion/Tips/tip1", output.Substring(output.IndexOf("> show")));
        Assert.Contains("SceneM/Teach/Help1", HostRun.After(output, "wait 4"));
        Assert.Contains("open: SceneM/Title", HostRun.After(output, "wait 6"));
        Assert.Contains("First = 1", HostRun.After(output, "prefs"));
        Assert.Contains("open: SceneM/Title", HostRun.Run(data, "wait 3;show"));
    }
}
