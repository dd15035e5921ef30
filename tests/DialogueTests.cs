/*
 * Runs the dialogue scenes through input lines and checks the typed text, the motion played, when
 * the music stops and which scene is asked for at the end. One test also compares the save files
 * before and after a replay from the end list. Another calls Program.Build by reflection and times
 * a single pressed frame.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DialogueTests
{
    /// <summary>
    /// Four 60-frame waits, each followed by a click, so the odd indexes are the clicks.
    /// </summary>
    static readonly string[] Lines = { "wait 60", "click", "wait 60", "click", "wait 60", "click", "wait 60", "click" };

    /// <summary>Each click of Lines starts the next line typing from its first letter.</summary>
    static void TypedOneByOne(string[] s, int lines)
    {
        // For lines = 5 this checks indexes 1, 3, 5 and 7, the clicks after the first four lines.
        for (int i = 1; i < 2 * lines - 1; i += 2) Assert.Matches(@"text Text: \S\n", s[i]);
    }

    [Fact]
    public void ADialogueTypesEachLineThenGoesBackToTheMainScene()
    {
        // Twelve lines, then twenty one-frame waits so the frame where the music stops can be
        // found, then a 200-frame wait at index 32.
        string[] s = Play.Run(Play.Folder(), "LoadText", new[] { "wait 10", "click", "wait 60", "click", "wait 60", "click", "wait 60", "click", "wait 60", "click", "wait 50", "click" }
            .Concat(Enumerable.Repeat("wait 1", 20)).Append("wait 200").ToArray());
        Assert.Contains("music playing 0.2\ntext Text: はじめ\ntext Name: せつな\nanimator cv01\n", s[0]);
        Assert.Contains("text Text: はじめま\n", s[1]);
        Assert.Contains("text Text: はじめまして。今日からよろしくね。\n", s[2]);
        Assert.Contains("text Text: こ\ntext Name: せつな\nanimator cv02", s[3]);
        Assert.Contains("text Text: ここでの暮らしにはもう慣れた？\n", s[4]);
        Assert.Contains("text Text: じ\ntext Name: せつな\nanimator cv05", s[9]);
        Assert.Contains("text Text: じゃあ、また明日ね。\n", s[10]);
        Assert.Contains("text Text: じゃあ、また明日ね。\n", s[11]);
        int end = Enumerable.Range(12, 20).First(i => s[i].Contains("music stopped"));
        Assert.Contains("music playing 0.2", s[end - 1]);
        Assert.Contains("image RawImage", s[end + 1]);
        // The MainScene request must come 179 frames after the frame where the music stopped.
        int frame = int.Parse(Regex.Match(s[end], @"frame (\d+)").Groups[1].Value);
        Assert.Contains($"asked for MainScene at frame {frame + 179}\n", s[32]);
    }

    [Fact]
    public void EndingOneSavesTheClearAndAReplaySavesNothing()
    {
        string dir = Play.Folder();
        string[] s = Play.Run(dir, "ClearScene", Lines.Append("wait 300").ToArray());
        Assert.Contains("animator cv10", s[7]);
        TypedOneByOne(s, 5);
        Assert.Contains("asked for TitleScene", s[8]);
        Play.LoadAll(dir);
        Assert.True(Status.clearflag1);
        Assert.Equal(0, Status.NowProgress1);

        // Every save file's text is snapshotted, so after the replay any changed or added save
        // fails the comparison.
        string[] files = Directory.GetFiles(Path.Combine(dir, "save")).Select(File.ReadAllText).ToArray();
        // The endlist4 click at index 1 asks for ClearScene1 during the 180-frame wait; Lines then
        // run at indexes 3 to 10 and the 300-frame wait is index 11.
        s = Play.Run(dir, "EndList", new[] { "wait 1", "click endlist4", "wait 180" }.Concat(Lines).Append("wait 300").ToArray());
        Assert.Contains("asked for ClearScene1", s[2]);
        Assert.Contains("asked for TitleScene", s[11]);
        Assert.Equal(files, Directory.GetFiles(Path.Combine(dir, "save")).Select(File.ReadAllText).ToArray());
    }

    [Theory]
    [InlineData("LoadText2", "ClearScene2")]
    [InlineData("LoadText3", "ClearScene3")]
    public void TheLaterDialoguesPlayFourLines(string scene, string next)
    {
        // Six lines of Lines, then one more wait and click at indexes 6 and 7, and a 360-frame
        // wait at index 8.
        string[] s = Play.Run(Play.Folder(), scene, Lines.Take(6).Concat(new[] { "wait 60", "click", "wait 360" }).ToArray());
        Assert.Contains("animator cv13", s[6]);
        TypedOneByOne(s, 4);
        string last = s[6].Split('\n').First(l => l.StartsWith("text Text"));
        // The final click leaves the last line as it was.
        Assert.Contains(last + "\n", s[7]);
        Assert.Contains($"asked for {next}", s[8]);
    }

    [Theory]
    [InlineData("LoadText")]
    [InlineData("ClearScene")]
    [InlineData("LoadText2")]
    [InlineData("LoadText3")]
    public void TheClickThatStartsTheNextMotionDoesNotStallTheFrame(string scene)
    {
        Play.Fresh(Play.Folder());
        // Program is static and Build is private, so it is reached by reflection through the
        // Example assembly.
        MethodInfo build = Type.GetType("Program, Example").GetMethod("Build", BindingFlags.NonPublic | BindingFlags.Static);
        Player.build = name => (bool)build.Invoke(null, new object[] { name });
        Player.Load(scene);
        for (int i = 0; i < 60; i++) Player.Frame(false, default);
        Animator animator = GameObject.Find("setsuna_v").GetComponent<Animator>();
        string motion = animator.state;
        Stopwatch watch = Stopwatch.StartNew();
        // default is screen point (0, 0); after 60 released frames this is the first held one, so
        // Input reports it as a press.
        Player.Frame(true, default);
        Assert.InRange(watch.ElapsedMilliseconds, 0, 150);
        Assert.NotEqual(motion, animator.state);
    }
}
