/*
 * Drives the example in its own process with scripted clicks, frame waits and drags, and checks
 * what it printed after each input: model parameters, gauge sliders, sprites, music and scene
 * requests. Each s[i] holds the output printed after input i. Where a test needs a given level,
 * item count or affection, Play.Prepare writes the save files first.
 */
using Xunit;

public class TouchSceneTests
{
    [Fact]
    public void StrokingTheHeadMovesTheModelAndTheGauges()
    {
        string[] s = Play.Run(Play.Folder(), "MainScene", "click Botan1", "wait 299", "drag Square1 20 0 30 60", "wait 30", "drag Square2 20 20 30");
        Assert.Contains("param 5 0.4\nparam 11 1", s[2]);
        Assert.Contains("slider Canvas1 0.005\nslider Canvas2 0.975", s[2]);
        // After the wait, no parameter is printed and the sliders are unchanged; stroking Square2
        // with no saved level moves nothing either.
        Assert.DoesNotContain("param", s[3]);
        Assert.Contains("slider Canvas1 0.005\nslider Canvas2 0.975", s[3]);
        Assert.DoesNotContain("param", s[4]);
    }

    [Theory]
    [InlineData(2, "Notice2")]
    [InlineData(3, "Notice3")]
    public void TheSecondAreaAnswersFromLevelThreeAfterANotice(int level, string notice)
    {
        string dir = Play.Folder();
        Play.Prepare(dir, level, 1, 0);
        string[] s = Play.Run(dir, "OsawariScene", "wait 1", "click", "drag Square2 20 20 30", "click");
        Assert.Contains("sprite " + notice, s[0]);
        Assert.DoesNotContain("sprite Notice", string.Concat(s[1..]));
        // Only level 3 makes the Square2 drag move the model; at level 2 the notice still shows,
        // but nothing moves.
        Assert.Equal(level == 3, s[2].Contains("param 3 0.8\nparam 7 0.4\nparam 8 0.4\nparam 12 1\nparam 13 1"));
    }

    [Fact]
    public void AnEmptyGaugeWithNoItemEndsTheSceneAndKeepsTheAffection()
    {
        string dir = Play.Folder();
        Play.Prepare(dir, 1, 0, 0);
        string[] s = Play.Run(dir, "MainScene", "click Botan1", "wait 299", "drag Square1 -100 0 900", "click", "click", "wait 178", "wait 1", "wait 1",
            "click Botan3", "wait 60", "click Botan1", "wait 300");
        Assert.Contains("sprite End1", s[2]);
        Assert.Contains("sprite End3", s[3]);
        Assert.Contains("music stopped", s[4]);
        Assert.DoesNotContain("asked for", s[5]);
        Assert.Contains("asked for MainScene", s[6]);
        Assert.Contains("sprite Botan2 at 7.15", s[7]);
        Assert.Contains("text Canvas1: 1\nslider Canvas1 0.2\n", s[11]);
    }

    [Theory]
    [InlineData(4, 5)]
    [InlineData(5, 5)]
    public void AFullAffectionGaugeRaisesTheLevelUpToFive(int level, int after)
    {
        string dir = Play.Folder();
        Play.Prepare(dir, level, 0, 0.99f);
        Play.Run(dir, "MainScene", "click Botan1", "wait 299", "drag Square1 -100 0 900", "click", "click", "wait 180");
        // Only the settings file is read back, because SettingSaveData1 holds the saved level.
        Play.Fresh(dir).SettingLoad2();
        Assert.Equal(after, Status.SettingSaveData1);
    }

    [Fact]
    public void TheSecondScreenUsesAnItemAndStrokingGoesOn()
    {
        string[] s = Play.Run(Play.Folder(), "MainScene", "click Botan1", "wait 299", "drag Square1 -100 0 900", "click", "click", "drag Square1 10 0 20",
            "drag Square1 -100 0 900", "click");
        Assert.Contains("sprite End2", s[3]);
        Assert.DoesNotContain("sprite End", s[4]);
        // After the second screen, the Canvas2 gauge is back at 1, and the next stroke lowers it
        // again.
        Assert.Contains("slider Canvas2 1\n", s[4]);
        Assert.Contains("param 5 0.2", s[5]);
        Assert.Contains("slider Canvas2 0.9875", s[5]);
        Assert.Contains("sprite End3", s[7]);
    }
}
