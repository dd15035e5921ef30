using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>
    /// Runs the example as the README starts it, in its own process (so the game's statics start
    /// fresh), in the given folder; returns what it printed after each input line.
    /// </summary>
    public static string[] Run(string dir, string scene, params string[] input)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        start.ArgumentList.Add(scene);
        using Process p = Process.Start(start);
        p.StandardInput.Write(string.Join("\n", input) + "\n");
        p.StandardInput.Close();
        var error = p.StandardError.ReadToEndAsync();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Assert.Equal("", error.Result);
        return Regex.Split(output, @"^> .*\n", RegexOptions.Multiline)[1..];
    }

    public static string Folder() => Directory.CreateTempSubdirectory("game").FullName;

    // Status's statics as the game starts with them, read before any test changes them (the runtime
    // does not run a type initializer twice).
    static readonly (FieldInfo field, object value)[] Start = typeof(Status).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
        .Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToArray();

    /// <summary>Gives Status's statics their starting values, and new save records, as at a new start of the game.</summary>
    public static Status Fresh(string dir)
    {
        foreach (var (field, value) in Start)
        {
            field.SetValue(null, value == null || field.FieldType.IsValueType ? value : Activator.CreateInstance(field.FieldType));
        }
        Application.streamingAssetsPath = Directory.CreateDirectory(Path.Combine(dir, "save")).FullName;
        return new GameObject("DataObject2").AddComponent<Status>();
    }

    /// <summary>Reads every save file, as Status's Start does, and the status data once more, as MainButon does.</summary>
    public static Status LoadAll(string dir)
    {
        Status status = Fresh(dir);
        status.SettingLoad1();
        status.SettingLoad2();
        status.ClearLoad();
        status.Load();
        status.Load();
        return status;
    }

    /// <summary>Save files of a game in progress at the given level, item count and affection.</summary>
    public static void Prepare(string dir, int level, int items, float affection)
    {
        Status status = LoadAll(dir);
        Status.SettingSaveData1 = Status.SaveLevel = level;
        Status.SaveMoney = 5000;
        Status.SaveDay = 1;
        Status.SaveHPitem = items;
        Status.SaveSliderValue = affection;
        status.Save();
        status.SettingSave2();
        status.ClearSave();
    }
}
