/*
 * Checks that save data written through Status's save methods comes back through Play.LoadAll in
 * the matching Now and SettingSaveData statics, both on a first run and on a run that found the
 * files, and that a status file not in the game's own format makes Load throw.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

public class SaveDataTests
{
    [Fact]
    public void SavedStateComesBackFromTheFiles()
    {
        string dir = Play.Folder();
        Status status = Play.LoadAll(dir);
        Status.SaveDay = 4;
        Status.SaveMoney = 12500;
        Status.SaveHPitem = 3;
        Status.SaveLevel = 2;
        Status.Nowres = 2;
        Status.clearflag1 = true;
        status.Save();
        status.SettingSave1();
        status.SettingSave2();
        status.ClearSave();
        // The saved status file must not show the key Day as plain text.
        Assert.DoesNotContain("Day", File.ReadAllText(Path.Combine(dir, "save", "TrialStatusData.json")));

        status = Play.LoadAll(dir);
        Assert.Equal(4, Status.NowDay);
        // Money and level come back in the settings statics, not in Now ones.
        Assert.Equal(12500, Status.SettingSaveData2);
        Assert.Equal(3, Status.NowHPitem);
        Assert.Equal(2, Status.SettingSaveData1);
        Assert.Equal(2, Status.Nowres);
        Assert.True(Status.clearflag1);

        // A run that found the files saves too.
        Status.SaveDay = 5;
        Status.Nowres = 1;
        Status.clearflag2 = true;
        status.Save();
        status.SettingSave1();
        status.SettingSave2();
        status.ClearSave();
        Play.LoadAll(dir);
        Assert.Equal(5, Status.NowDay);
        Assert.Equal(1, Status.Nowres);
        Assert.True(Status.clearflag2);
    }

    [Fact]
    public void AFileNotInTheGameCipherMakesTheLoadThrow()
    {
        string dir = Play.Folder();
        Status status = Play.Fresh(dir);
        // Plain JSON turned into Base64 is not the format Save writes, so Load has to fail on it.
        File.WriteAllText(Path.Combine(dir, "save", "TrialStatusData.json"), Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"Day\":3}")));
        Assert.ThrowsAny<Exception>(() => status.Load());
    }
}
