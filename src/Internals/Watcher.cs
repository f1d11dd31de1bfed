using System;
using System.IO;
using System.Linq;
using System.Text;
using Void_Buddy.Internals;

namespace Void_Buddy.Internals {
    /// <summary>
    /// Follows the newest journal log and forwards each newly appended timestamped entry once.
    /// </summary>
    public class Watcher {
        public string WorkingLogfileLocation { get; set; } = string.Empty;
        public FileSystemWatcher Fsw { get; private set; } = new();
        private long Cursor { get; set; } = 0;
        private bool ParseLock { get; set; } = false;

        public Watcher() {
            Fsw.Path = Main.Settings.ED_LOGFILE_LOCATION;
            Fsw.Filter = "*.log";

            //Configure NoticeFilters
            Fsw.NotifyFilter
                = NotifyFilters.FileName
                | NotifyFilters.DirectoryName
                | NotifyFilters.Attributes
                | NotifyFilters.Size
                | NotifyFilters.LastWrite
                | NotifyFilters.LastAccess
                | NotifyFilters.CreationTime
                | NotifyFilters.Security;

            Fsw.IncludeSubdirectories = false;
            Fsw.Created += OnCreated;
            Fsw.Changed += OnChanged;
            Fsw.InternalBufferSize = 1024 * 64;

            Fsw.EnableRaisingEvents = true;

            // Picks the newest log by last write time and sets the cursor to its end.
            FindRecentLogfile();

            //Check if we know what WorkingFile is to start looking for Changes
            if (!string.IsNullOrEmpty(WorkingLogfileLocation)) {
                //Setup Manual Check Timer
                ManualCheckTimer.Elapsed += OnManualCheckTimerElapsed;
                ManualCheckTimer.Interval = Main.Settings.WATCHER_MANUALCHECKTIMER_INTERVALMS;
                // An interval of zero or less leaves the polling timer off, relying only on
                // watcher events.
                ManualCheckTimer.Enabled = ManualCheckTimer.Interval > 0;
            }
            else {
                Logger.DebugMessage("The set working Logfile Location is invalid, likely because no Logfile (*.log) is present in the Logfile Folder!", Logger.MessageTypes.Error);
            }
        }

        private void OnCreated(object sender, FileSystemEventArgs e) {
            Logger.DebugMessage($"Logfile changed! Attempting to use the new Logfile!", Logger.MessageTypes.Normal);
            // A newly created log replaces the working file, and reading resumes from its current
            // length.
            FindRecentLogfile();
        }

        private void OnChanged(object sender, FileSystemEventArgs e) {
            Logger.DebugMessage($"Logfile modified!", Logger.MessageTypes.Normal);
            // FileSystemWatcher raises events on a worker thread; parsing is marshalled to the UI
            // thread so the assistant receives entries there.
            System.Windows.Application.Current.Dispatcher.Invoke(() => {
                ParseLogfileEntries();
            });
        }

        private System.Timers.Timer ManualCheckTimer { get; set; } = new();

        private void OnManualCheckTimerElapsed(Object source, System.Timers.ElapsedEventArgs e) {
            //Run on UI thread
            System.Windows.Application.Current.Dispatcher.Invoke(() => {
                ParseLogfileEntries();
            });
        }

        //Find the most recent Logfile in the user-set logfile directory
        private void FindRecentLogfile() {
            var directory = new DirectoryInfo(Main.Settings.ED_LOGFILE_LOCATION);
            var file = directory.GetFiles("*.log").OrderByDescending(x => x.LastWriteTime).FirstOrDefault();

            if (file != null) {
                WorkingLogfileLocation = file.FullName;
                // Start at the current end so entries already in the file when it becomes the
                // working file are not replayed.
                Cursor = new FileInfo(WorkingLogfileLocation).Length;

                Logger.DebugMessage($"Set '{file.FullName}' as the working File!", Logger.MessageTypes.Normal);
            }
            else {
                Logger.DebugMessage($"Unable to find any Logfile within the set Logfile Location, likely due to no *.log Files being present!", Logger.MessageTypes.Error);
            }
        }

        public void ParseLogfileEntries() {
            // Guards against a second parse starting while one is running; the timer and watcher
            // events both funnel through here on the UI thread.
            if (ParseLock) return;
            if (!File.Exists(WorkingLogfileLocation)) return;
            ParseLock = true;

            using var fs = new FileStream(WorkingLogfileLocation, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            var offset = Cursor;

            while (offset < fs.Length) {
                if (!fs.CanRead || !fs.CanSeek) {
                    ParseLock = false;
                    return;
                }
                fs.Seek(offset, SeekOrigin.Begin);

                var currentByte = fs.ReadByte();

                if (currentByte == '{') {
                    var lineBuilder = new StringBuilder();
                    lineBuilder.Append('{');
                    while (true) {
                        var nextByte = fs.ReadByte();

                        if (nextByte == -1 || nextByte == '\n') break;

                        // Each byte is cast straight to a char, so multi-byte UTF-8 characters
                        // come through as separate characters.
                        lineBuilder.Append((char)nextByte);
                    }

                    var newLine = lineBuilder.ToString();
                    // Only lines starting with this exact prefix, spacing included, count as
                    // entries; other lines starting with a brace are scanned past but leave Cursor
                    // unchanged.
                    if (newLine.StartsWith("{ \"timestamp\":")) {
                        Logger.DebugMessage($"New valid Entry at '{offset}':\n'{newLine}'", Logger.MessageTypes.Normal);
                        Main.Instance.Buddy.Receive(newLine);
                        // Cursor sits just before the newline (or on the last byte at end of
                        // file), so a partial line without a timestamp prefix is read again on the
                        // next pass once it is complete.
                        Cursor = fs.Position - 1;
                    }

                    // Step back one byte so the byte that ended the line is examined again by the
                    // outer loop instead of being skipped.
                    offset = fs.Position - 1; //Subtract one to prevent jumping a byte
                }
                else if (currentByte == -1) {
                    break;
                }
                else {
                    ++offset;
                }
            }

            ParseLock = false;
            return;
        }

        private string ParseLastLogfileEntry() {
            if (!File.Exists(WorkingLogfileLocation)) return string.Empty;
            using var fs = new FileStream(WorkingLogfileLocation, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            
            // Walks backwards from the last byte to the start of the final line, ignoring a
            // trailing newline.
            var pos = fs.Length - 1;
            for (; pos >= 0; pos--) {
                fs.Seek(pos, SeekOrigin.Begin);
                if (fs.ReadByte() == '\n' && pos != fs.Length - 1) {
                    pos++;
                    break;
                }
            }
            if (pos >= 0) {
                fs.Seek(pos, SeekOrigin.Begin);
                using var reader = new StreamReader(fs);
                string result = reader.ReadToEnd();
                Logger.DebugMessage($"Logfile Entry: '{result}'", Logger.MessageTypes.Normal);
                return result;
            }
            return string.Empty;
        }
    }
}
