/*
 * Tests FileUtility's settings, journal and exploration log files in the working directory, and
 * its check of a journal folder. Every test class deriving from WorkingDirectoryTests has Dispose
 * delete Settings.json, Journal.json and Exploration.log after each test, so no test starts from a
 * file another one left behind.
 */
using System.Text.Json;
using Void_Buddy.Internals;
using Xunit;

// FileUtility reads and writes in the one working directory that every test shares.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

/// <summary>
/// Removes what FileUtility wrote into the shared working directory.
/// </summary>
public abstract class WorkingDirectoryTests : IDisposable
{
    protected static string InWorkingDirectory(string _name) => Path.Combine(FileUtility.WorkingDirectory, _name);

    public void Dispose()
    {
        // File.Delete does nothing for a missing file, so a test that wrote none of these files
        // still disposes without error.
        foreach (string name in new[] { "Settings.json", "Journal.json", "Exploration.log" })
            File.Delete(InWorkingDirectory(name));
    }
}

public class FileUtilityTests : WorkingDirectoryTests
{
    [Fact]
    public void SettingsFile_IsWrittenAndReadBack()
    {
        // These values differ from the defaults checked in the corrupt-file test (capacity 3, POI
        // mode on). A read that returned defaults would therefore fail here.
        FileUtility.WriteSettingsFile(new Settings { SCANLOG_CAPACITY = 7, SCANINFO_WINDOW_SCALE = 1.5, SCANLOG_MODE_POI = false, GENERAL_COLOR_ACCENT = "#123456", ED_LOGFILE_LOCATION = "/some/folder" });

        Settings settings = FileUtility.ReadSettingsFile();

        Assert.Equal(7, settings.SCANLOG_CAPACITY);
        Assert.Equal(1.5, settings.SCANINFO_WINDOW_SCALE);
        Assert.False(settings.SCANLOG_MODE_POI);
        Assert.Equal("#123456", settings.GENERAL_COLOR_ACCENT);
        Assert.Equal("/some/folder", settings.ED_LOGFILE_LOCATION);
    }

    [Fact]
    public void SettingsFile_Corrupt_IsReplacedByDefaults()
    {
        // The JSON is cut off mid-object, so it can't be parsed.
        File.WriteAllText(InWorkingDirectory("Settings.json"), "{ \"SCANLOG_CAPACITY\": 7, ");

        Settings settings = FileUtility.ReadSettingsFile();

        // Capacity 3 and POI mode on are the defaults, not the 7 the broken file began with. The
        // check of Settings.json below shows the defaults were also written back to disk.
        Assert.Equal(3, settings.SCANLOG_CAPACITY);
        Assert.True(settings.SCANLOG_MODE_POI);
        using JsonDocument written = JsonDocument.Parse(File.ReadAllText(InWorkingDirectory("Settings.json")));
        Assert.Equal(3, written.RootElement.GetProperty("SCANLOG_CAPACITY").GetInt32());
    }

    [Fact]
    public void JournalFile_IsWrittenAndReadBack_WithOneRecordPerClass()
    {
        Journal journal = new() { TotalScanCount = 4 };
        // BodyRecords holds one record per body class, so index 3 is one class's record, and its
        // class, count and name must all survive the round trip.
        journal.BodyRecords[3].ScanCount = 4;
        journal.BodyRecords[3].MassMaxBodyName = "Body 1";
        FileUtility.WriteJournalFile(journal);

        Journal read = FileUtility.ReadJournalFile();

        Assert.Equal(4, read.TotalScanCount);
        Assert.Equal(journal.BodyRecords.Count, read.BodyRecords.Count);
        Assert.Equal(journal.BodyRecords[3].BodyClass, read.BodyRecords[3].BodyClass);
        Assert.Equal(4, read.BodyRecords[3].ScanCount);
        Assert.Equal("Body 1", read.BodyRecords[3].MassMaxBodyName);
    }

    [Fact]
    public void ValidateLogfileLocation_Strict_NeedsBackpackJsonAndJournalLog()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            // Non-strict mode needs only a journal log. The empty folder fails, and adding a file
            // named like a journal log makes it pass.
            Assert.False(FileUtility.ValidateLogfileLocation(folder, false));

            File.WriteAllText(Path.Combine(folder, "Journal.2026-12-14T000000.01.log"), "");
            Assert.True(FileUtility.ValidateLogfileLocation(folder, false));
            // Strict mode also needs Backpack.json and a log named like a journal. After the log
            // is renamed to Other.log, the folder fails again.
            Assert.False(FileUtility.ValidateLogfileLocation(folder, true));

            File.WriteAllText(Path.Combine(folder, "Backpack.json"), "{}");
            Assert.True(FileUtility.ValidateLogfileLocation(folder, true));

            File.Move(Path.Combine(folder, "Journal.2026-12-14T000000.01.log"), Path.Combine(folder, "Other.log"));
            Assert.False(FileUtility.ValidateLogfileLocation(folder, true));
        }
        finally
        {
            Directory.Delete(folder, true);
        }

        // A folder that no longer exists gives false instead of throwing.
        Assert.False(FileUtility.ValidateLogfileLocation(folder, false));
    }

    [Fact]
    public void WriteToExplorationLog_AppendsOneLinePerCall()
    {
        FileUtility.WriteToExplorationLog("first");
        FileUtility.WriteToExplorationLog("second");

        string[] lines = File.ReadAllLines(InWorkingDirectory("Exploration.log"));

        Assert.Equal(2, lines.Length);
        // Each line ends with "] " and then the text, so whatever FileUtility writes before the
        // text closes with a bracket.
        Assert.EndsWith("] first", lines[0]);
        Assert.EndsWith("] second", lines[1]);
    }
}
