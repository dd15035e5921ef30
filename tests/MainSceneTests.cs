/*
 * Drives the main scene with clicks and waits and checks the labels, buttons, shop, menu and music
 * it shows, and what a second run in the same folder reads back. Timings count frames: a click
 * takes two, a press and a release, and a refused click none.
 */
using Xunit;

public class MainSceneTests
{
    [Fact]
    public void WorkAddsMoneyOnceADay()
    {
        // Work is clicked at frames 1 and 2. Money rises at frame 58 (index 2), Botan5 shows at
        // 7.15 two frames later, and a second work click is refused because Botan4 is off the
        // screen.
        string[] s = Play.Run(Play.Folder(), "MainScene", "click Botan4", "wait 55", "wait 1", "wait 2", "click Botan4", "click Botan5", "wait 60");
        Assert.Contains("text Money: 5000", s[1]);
        Assert.Contains("text Money: 7500", s[2]);
        Assert.DoesNotContain("sprite Botan5", s[2]);
        Assert.Contains("sprite Botan5 at 7.15", s[3]);
        Assert.Contains("refused Botan4: off the screen", s[4]);
        Assert.Contains("text Money: 7500", s[6]);
    }

    [Fact]
    public void NextDayBringsTheButtonsBackSavesAndEndsOnDaySix()
    {
        string dir = Play.Folder();
        // The day count reaches 2 at frame 121 and Botan4 returns at frame 123; ClearScene is
        // asked only at index 14, after the fifth Botan3 click.
        string[] s = Play.Run(dir, "MainScene", "click Botan4", "wait 60", "click Botan3", "wait 56", "wait 1", "wait 2",
            "click Botan3", "wait 60", "click Botan3", "wait 60", "click Botan3", "wait 60", "click Botan3", "wait 56", "wait 1");
        Assert.Contains("text Nisuu: 1", s[3]);
        Assert.Contains("text Nisuu: 2", s[4]);
        Assert.Contains("sprite Botan4 at 7.15", s[5]);
        Assert.DoesNotContain("asked for", string.Concat(s[..14]));
        Assert.Contains("asked for ClearScene at", s[14]);
        Play.Fresh(dir).SettingLoad2();
        // The saved value equals 7500, the money after one work.
        Assert.Equal(7500, Status.SettingSaveData2);
    }

    [Fact]
    public void TouchStopsTheMusicAndGoesToTheTouchScene()
    {
        // Released at frame 3, so OsawariScene is asked at frame 301, 298 frames later.
        string[] s = Play.Run(Play.Folder(), "MainScene", "wait 1", "click Botan1", "wait 297", "wait 1");
        Assert.Contains("music playing", s[0]);
        Assert.Contains("music stopped", s[1]);
        Assert.Contains("image RawImage", s[1]);
        Assert.DoesNotContain("asked for", s[2]);
        Assert.Contains("asked for OsawariScene at frame 301", s[3]);
    }

    [Fact]
    public void LabelsAreBlankWhileTheMenuIsOpen()
    {
        string[] s = Play.Run(Play.Folder(), "MainScene", "wait 1", "click Botan10", "click Botan11");
        Assert.Contains("text Nisuu: 1\ntext Money: 5000\ntext HPItem: 1", s[0]);
        // With the menu open, no text line is printed at all.
        Assert.DoesNotContain("text", s[1]);
        Assert.Contains("text Nisuu: 1\ntext Money: 5000\ntext HPItem: 1", s[2]);
    }

    [Fact]
    public void ShopSellsAnItemFor5000AndShowsTheNoMoneyNotice()
    {
        // The starting 5000 buys one item, leaving 0 and two items; the second Botan7 click shows
        // h2 and hides Botan7.
        string[] s = Play.Run(Play.Folder(), "MainScene", "click Botan6", "click RawImage2", "click Botan7", "click Botan7", "wait 30", "click");
        Assert.Contains("image shopbg", s[0]);
        Assert.Contains("sprite Botan7", s[1]);
        Assert.Contains("text Money: 0\ntext HPItem: 2", s[2]);
        Assert.Contains("sprite h2", s[3]);
        Assert.DoesNotContain("sprite Botan7", s[3]);
        Assert.DoesNotContain("image shopbg", s[5]);
        Assert.Contains("text HPItem: 2", s[5]);
    }

    [Fact]
    public void ShopCancelsAndCloses()
    {
        // Botan8 hides Botan7 and keeps the money at 5000.
        string[] s = Play.Run(Play.Folder(), "MainScene", "click Botan6", "click RawImage2", "click Botan8", "click Botan6", "click Botan9", "wait 1");
        Assert.DoesNotContain("sprite Botan7", s[2]);
        Assert.Contains("text Money: 5000", s[2]);
        Assert.Contains("sprite Botan9", s[3]);
        Assert.DoesNotContain("image shopbg", s[5]);
    }

    [Fact]
    public void MenuSavesAndTheSaveComesBackAfterARestart()
    {
        string dir = Play.Folder();
        // The restart reads back day 2, money 5000 + 2500 - 5000 = 2500, and two items.
        string[] s = Play.Run(dir, "MainScene", "click Botan4", "wait 60", "click Botan3", "wait 60", "click Botan6", "click RawImage2", "click Botan7", "click Botan9",
            "click Botan10", "click Botan12", "wait 118", "wait 1");
        Assert.Contains("sprite s1", s[9]);
        Assert.Contains("sprite s1", s[10]);
        Assert.DoesNotContain("sprite s1", s[11]);
        Assert.DoesNotContain("sprite bg1", s[11]);
        s = Play.Run(dir, "MainScene", "wait 1");
        Assert.Contains("text Nisuu: 2\ntext Money: 2500\ntext HPItem: 2", s[0]);
    }

    [Fact]
    public void MenuSetsAndSavesTheResolution()
    {
        string dir = Play.Folder();
        // Botan16 sets 1280x720 at frame 6 and Botan18 1920x1080 fullscreen at frame 8, moving
        // resbg from y 2.1 to -2.1; the second run shows it at -2.1, so the choice was saved.
        string[] s = Play.Run(dir, "MainScene", "click Botan10", "click Botan14", "click Botan16", "click Botan18");
        Assert.Contains("sprite resbg at -5.7 2.1", s[1]);
        Assert.Contains("frame 6 MainScene 1280x720\n", s[2]);
        Assert.Contains("frame 8 MainScene 1920x1080 fullscreen", s[3]);
        Assert.Contains("sprite resbg at -5.7 -2.1", s[3]);
        s = Play.Run(dir, "MainScene", "click Botan10", "click Botan14");
        Assert.Contains("sprite resbg at -5.7 -2.1", s[1]);
    }

    [Fact]
    public void MenuVolumePanelOpensAndCloses()
    {
        string[] s = Play.Run(Play.Folder(), "MainScene", "click Botan10", "click Botan13", "click Botan11");
        Assert.Contains("sprite volbg", s[1]);
        Assert.DoesNotContain("sprite Botan12", s[1]);
        Assert.DoesNotContain("sprite volbg", s[2]);
        Assert.DoesNotContain("sprite bg1", s[2]);
    }

    [Fact]
    public void MenuQuitStopsTheMusicAndGoesToTheTitle()
    {
        string[] s = Play.Run(Play.Folder(), "MainScene", "wait 1", "click Botan10", "click Botan15", "wait 297", "wait 1");
        Assert.Contains("music stopped", s[2]);
        Assert.DoesNotContain("asked for", s[3]);
        // TitleScene is asked at frame 303, and Build has no such scene, so the run ends there.
        Assert.Contains("asked for TitleScene at frame 303\nended: TitleScene is not held", s[4]);
    }
}
