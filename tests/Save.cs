/*
 * Tests of the save layer: values written through SaveFactory's plain and encrypted files and read
 * back by a new SaveFileX on the same name, BatchSaver's single save per frame and the save on
 * quit, and recovery of a broken file from its ".tmp" and ".back" files. Each test boots with a
 * new empty save folder from Play.Boot, so the file starts absent. Unwritable puts a folder at a
 * path so that a save cannot write there.
 */
using System.IO;
using SYMETRO.SaveX;
using UnityEngine;
using Xunit;

// Job 13, the save files: SaveFileX's XML file and its recovery, the encrypted values, BatchSaver, saving on quit.
public class Save
{
    /// <summary>
    /// The name is relative to the save folder; FilePath joins it with the folder that Play.Boot
    /// put in GAME_DATA_PATH.
    /// </summary>
    const string Name = "savegame/savex.sfx";
    static string FilePath => Path.Combine(Play.SaveFolder, Name);

    [Fact]
    public void SavedValuesAreReadBackFromTheFileAndEncryptedOnesAreNotInClear()
    {
        Play.Boot();
        var file = SaveFactory.SaveFile;
        file.SetInt("runs", 6);
        // Setting the same key twice keeps only the last value, 7.
        file.SetInt("runs", 7);
        file.SetLong("meters", 12345678901L);
        file.SetFloat("speed", 12.5f);
        file.SetString("name", "Ann");
        SaveFactory.CryptedSaveFile.SetString("trail", "Golden Trail");
        SaveFactory.CryptedSaveFile.SetInt("coins", 4242);
        file.Save();

        // A new SaveFileX on the same name reads what Save wrote, so these asserts check the disk,
        // not the values in memory.
        var again = new SaveFileX(Name);
        Assert.Equal(7, again.GetInt("runs"));
        Assert.Equal(12345678901L, again.GetLong("meters"));
        Assert.Equal(12.5f, again.GetFloat("speed"));
        Assert.Equal("Ann", again.GetString("name"));
        // CryptoDecorator over the reloaded plain file finds the encrypted entries in that same
        // file, whose XML must not show them in clear.
        var crypted = new CryptoDecorator(again);
        Assert.Equal("Golden Trail", crypted.GetString("trail"));
        Assert.Equal(4242, crypted.GetInt("coins"));
        var xml = File.ReadAllText(FilePath);
        Assert.Contains("Ann", xml);
        foreach (var clear in new[] { "trail", "Golden", "coins", "4242" }) Assert.DoesNotContain(clear, xml);
    }

    [Fact]
    public void BatchSaverSavesOnceInTheFrameOfItsRequestsAndQuittingSaves()
    {
        var game = Play.Boot();
        game.Run("wait 2");
        var saver = Object.FindObjectOfType<BatchSaver>();
        SaveFactory.SaveFile.SetInt("runs", 1);
        saver.RequestSave();
        saver.RequestSave();
        // Two requests leave the file unwritten until the frame ends; that one frame writes it
        // once.
        Assert.Equal(0, new SaveFileX(Name).GetInt("runs"));
        game.Run("frames 1");
        Assert.Equal(1, new SaveFileX(Name).GetInt("runs"));
        SaveFactory.SaveFile.SetInt("runs", 2);
        game.Run("frames 1");
        // A change with no request is not written by the next frame; only quitting writes the 2.
        Assert.Equal(1, new SaveFileX(Name).GetInt("runs"));
        game.Run("quit");
        Assert.Equal(2, new SaveFileX(Name).GetInt("runs"));
    }

    [Fact]
    public void ABrokenFileComesBackFromTheTmpFileElseTheBackupElseStartsAfresh()
    {
        Play.Boot();
        string path = FilePath, tmp = path + ".tmp", back = path + ".back";
        var file = new SaveFileX(Name);
        file.SetInt("level", 1);
        file.Save();
        new SaveFileX(Name);
        Assert.True(File.Exists(back));

        // A save that cannot write the file writes the tmp file, which a load of a broken file prefers to the backup.
        file.SetInt("level", 2);
        // With a folder at the file's path, the save writes the tmp file instead.
        Unwritable(path, () => file.Save());
        Assert.True(File.Exists(tmp));
        File.WriteAllText(path, "<broken");
        Assert.Equal(2, new SaveFileX(Name).GetInt("level"));
        // Loading the broken file took the tmp file's 2 and then deleted the tmp file.
        Assert.False(File.Exists(tmp));

        // A save that writes the file again removes a tmp file left from a failed one.
        file.SetInt("level", 3);
        Unwritable(path, () => file.Save());
        file.Save();
        Assert.False(File.Exists(tmp));

        File.WriteAllText(path, "<broken");
        // With no tmp file left, the broken file is read from the backup, which holds 2 here.
        Assert.Equal(2, new SaveFileX(Name).GetInt("level"));

        File.WriteAllText(path, "<broken");
        File.Delete(back);
        var fresh = new SaveFileX(Name);
        Assert.False(fresh.HasKey("level"));
        // Starting afresh writes a new file at once.
        Assert.Contains("SerializableSaveFile", File.ReadAllText(path));

        // A broken backup of a broken file ends in a fresh one too.
        File.WriteAllText(path, "<broken");
        File.WriteAllText(back, "<broken");
        Assert.False(new SaveFileX(Name).HasKey("level"));
    }

    [Fact]
    public void AReadableFileGivesWayToANewerTmpFileAndStaysLoadedWhenItsBackupCannotBeWritten()
    {
        Play.Boot();
        string path = FilePath, tmp = path + ".tmp", back = path + ".back";
        var file = new SaveFileX(Name);
        file.SetInt("level", 1);
        file.Save();

        // The file stays as it was when a save fails to replace it; the tmp file has the newer data.
        file.SetInt("level", 2);
        File.Move(path, path + ".old");
        // The file is moved aside so the save fails without losing it; moved back, it still holds
        // 1.
        Unwritable(path, () => file.Save());
        File.Move(path + ".old", path);
        // The newer tmp file wins over the readable file and is then deleted.
        Assert.Equal(2, new SaveFileX(Name).GetInt("level"));
        Assert.False(File.Exists(tmp));

        File.Delete(back);
        // A folder at the backup path makes writing the backup fail, yet the load still gives 2.
        Directory.CreateDirectory(back);
        Assert.Equal(2, new SaveFileX(Name).GetInt("level"));
        Directory.Delete(back);
    }

    // A folder in the file's place, while the action runs.
    static void Unwritable(string path, System.Action action)
    {
        // The file's content is deleted here unless it was moved aside first.
        File.Delete(path);
        Directory.CreateDirectory(path);
        action();
        Directory.Delete(path);
    }

    [Fact]
    public void EncryptedValuesLiveUnderHashedNamesAndFallBackToTheirDefaults()
    {
        Play.Boot();
        var crypted = SaveFactory.CryptedSaveFile;
        var plain = SaveFactory.SaveFile;
        Assert.Equal(5, crypted.GetInt("lives", 5));
        Assert.Equal("none", crypted.GetString("lives", "none"));

        crypted.SetInt("lives", 3);
        Assert.True(crypted.HasKey("lives"));
        Assert.False(plain.HasKey("lives"));
        plain.SetString("lives", "9");
        // The plain "lives" is a separate entry and leaves the encrypted 3 unchanged.
        Assert.Equal(3, crypted.GetInt("lives"));

        crypted.SetString("lives", "three");
        // An encrypted string that is not a number makes GetInt fall back to the default 7.
        Assert.Equal(7, crypted.GetInt("lives", 7));
        crypted.DeleteKey("lives");
        Assert.False(crypted.HasKey("lives"));
        // Deleting the encrypted key leaves the plain entry of the same name.
        Assert.Equal("9", plain.GetString("lives"));
    }
}
