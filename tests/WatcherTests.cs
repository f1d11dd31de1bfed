/*
 * Tests that Watcher passes a journal entry on only once its line is complete. Each test gets its
 * own temporary folder. Dispose restores the console, clears Main.Settings and Main's static
 * _Instance by reflection, and deletes the folder, so later tests don't see this test's Main.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Void_Buddy.Internals;
using Xunit;

namespace Tests;

public class WatcherTests : IDisposable
{
    private readonly string Folder = Directory.CreateTempSubdirectory().FullName;
    private readonly TextWriter ConsoleOut = Console.Out;

    public void Dispose()
    {
        Console.SetOut(ConsoleOut);
        typeof(Main).GetProperty(nameof(Main.Settings))!.SetValue(null, null);
        typeof(Main).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, null);
        Directory.Delete(Folder, true);
    }

    [Fact]
    public void ParseLogfileEntries_ForwardsAnEntryOnceAndWholeWhenItsLineIsComplete()
    {
        string log = Path.Combine(Folder, "Journal.2026-12-14T000000.01.log");
        File.WriteAllText(log, "{ \"timestamp\":\"2026-12-14T00:00:00Z\", \"event\":\"Fileheader\" }\r\n");

        // Main's constructor opens a window, so the settings and the Buddy that the watcher reads
        // through Main are set directly. Debug output shows each entry that reaches Buddy.
        typeof(Main).GetProperty(nameof(Main.Settings))!.SetValue(null, new Settings { ED_LOGFILE_LOCATION = Folder, WATCHER_MANUALCHECKTIMER_INTERVALMS = 0, DEBUG_OUTPUT_ENABLED = true });
        // GetUninitializedObject makes a Main without running its constructor, so no window opens
        // and Main holds only the Buddy set next.
        Main main = (Main)RuntimeHelpers.GetUninitializedObject(typeof(Main));
        typeof(Main).GetProperty(nameof(Main.Buddy))!.SetValue(main, new Buddy());
        typeof(Main).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, main);

        Watcher watcher = new();
        watcher.Fsw.Dispose();
        StringWriter output = new();
        Console.SetOut(output);

        // This entry stops mid-string with no line break, so nothing may be printed yet.
        File.AppendAllText(log, "{ \"timestamp\":\"2026-12-14T00:00:01Z\", \"event\":\"Music\", \"MusicTrack\":\"Café", Encoding.UTF8);
        watcher.ParseLogfileEntries();
        Assert.Equal(string.Empty, output.ToString());

        File.AppendAllText(log, " Ünïcode\" }\r\n", Encoding.UTF8);
        watcher.ParseLogfileEntries();
        watcher.ParseLogfileEntries();
        Assert.Contains("\"MusicTrack\":\"Café Ünïcode\" }", output.ToString());
        // Splitting into 2 pieces means the message appears exactly once, so the second call, with
        // no new text, forwards nothing again.
        Assert.Equal(2, output.ToString().Split("Received a 'Music' Event!").Length);
    }
}
