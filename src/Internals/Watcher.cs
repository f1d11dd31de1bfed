using System;
using System.IO;
using System.Linq;
using System.Text;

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

            //Configure NotifyFilters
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
                // An interval of zero or less, which the timer itself refuses, leaves the polling
                // timer off, relying only on watcher events.
                if (Main.Settings.WATCHER_MANUALCHECKTIMER_INTERVALMS > 0) {
                    ManualCheckTimer.Interval = Main.Settings.WATCHER_MANUALCHECKTIMER_INTERVALMS;
                    ManualCheckTimer.Enabled = true;
                }
            }
            else {
                Logger.DebugMessage("The set working Logfile Location is invalid, likely because no Logfile (*.log) is present in the Logfile Folder!", Logger.MessageTypes.Error);
            }
        }

        private void OnCreated(object sender, FileSystemEventArgs e) {
            Logger.DebugMessage($"Logfile changed! Attempting to use the new Logfile!", Logger.MessageTypes.Normal);
            // A newly created log replaces the working file, and reading resumes from its current
            // length. Switched on the UI thread, where parsing runs, so a parse never mixes the two
            // files' cursors.
            System.Windows.Application.Current.Dispatcher.Invoke(() => {
                FindRecentLogfile();
            });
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
                    // Bytes are collected and decoded as UTF-8 once the line is complete, so
                    // multi-byte characters stay whole.
                    var lineBuilder = new List<byte> { (byte)'{' };
                    int nextByte;
                    while (true) {
                        nextByte = fs.ReadByte();

                        if (nextByte == -1 || nextByte == '\n') break;

                        lineBuilder.Add((byte)nextByte);
                    }

                    var newLine = Encoding.UTF8.GetString(lineBuilder.ToArray());
                    // Only lines starting with this exact prefix, spacing included, and ended by a
                    // newline count as entries; other lines starting with a brace, and a line the
                    // game is still writing, are scanned past but leave Cursor unchanged.
                    if (nextByte == '\n' && newLine.StartsWith("{ \"timestamp\":")) {
                        Logger.DebugMessage($"New valid Entry at '{offset}':\n'{newLine}'", Logger.MessageTypes.Normal);
                        Main.Instance.Buddy.Receive(newLine);
                        // Cursor sits on the newline, so a partial line after it is read again on
                        // the next pass once it is complete.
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
