/*
 * Saves a clear of the first ending only, then checks that on the end list just its entry can be
 * clicked, asking for ClearScene1, while pressing Botan1 first leads to TitleScene.
 */
using Xunit;

public class EndListTests
{
    [Fact]
    public void OnlyAClearedEndingCanBeReplayed()
    {
        string dir = Play.Folder();
        Status status = Play.Fresh(dir);
        status.ClearLoad();
        Status.clearflag1 = true;
        status.ClearSave();
        // Refused clicks run no frames, so endlist4 is released at frame 3 and ClearScene1 is
        // asked at frame 181.
        string[] s = Play.Run(dir, "EndList", "wait 1", "click endlist5", "click endlist6", "click endlist4", "wait 177", "wait 1");
        Assert.Contains("sprite endlist4 at -5.6 0", s[0]);
        Assert.Contains("refused endlist5: off the screen", s[1]);
        Assert.Contains("refused endlist6: off the screen", s[2]);
        Assert.Contains("image RawImage", s[3]);
        Assert.DoesNotContain("asked for", s[4]);
        Assert.Contains("asked for ClearScene1", s[5]);

        s = Play.Run(dir, "EndList", "wait 1", "click Botan1", "click endlist4", "wait 176");
        Assert.Contains("asked for TitleScene at frame 181", s[3]);
    }
}
