/*
 * Plays the tutorial from new data. Four Next taps pass the intro, and the first Fly tap is
 * blocked by the cover overlay. Three tips are then dismissed, with bursts of flights between
 * them, and the last stage uses a held skill. The run should end on the title with First saved as
 * 1.
 */
using Xunit;

public class TutorialRunTests
{
    [Fact]
    public void GuidedFlightSavesFirstAndOpensTheTitle()
    {
        string data = HostRun.NewData();
        string output = HostRun.Run(data, "wait 3;tap Next;tap Next;tap Next;tap Next;wait 3;tap Fly;show;wait 2;tap Occlusion/Tips;"
            + HostRun.Flights(3, 0.7f) + "wait 2;show;tap Occlusion/Tips;" + HostRun.Flights(6, 0.7f) + "wait 4;show;"
            + "tap Occlusion/Tips;hold Skill;wait 0.2;release Skill;" + HostRun.Flights(16, 0.7f) + "wait 6;show;prefs");
        Assert.Contains("Fly: covered by SystemModel/Cover", output);
        Assert.Contains("text Occlusion/Tips/tip1", HostRun.Shown(output, 0));
        Assert.Contains("text Occlusion/Tips/tip2", HostRun.Shown(output, 1));
        Assert.Contains("text Occlusion/Tips/tip3", HostRun.Shown(output, 2));
        Assert.Contains("open: SceneM/Title", HostRun.Shown(output, 3));
        Assert.Contains("First = 1", HostRun.After(output, "prefs"));
        // A second run on the same data skips the tutorial and opens the title within three
        // seconds.
        Assert.Contains("open: SceneM/Title", HostRun.Run(data, "wait 3;show"));
    }
}
