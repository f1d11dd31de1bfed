/*
 * Acts as the startup root and a lazily created singleton. Its constructor fills the static Data,
 * Journal and Settings, in that order, then starts the logger, which needs those settings. It then
 * strictly validates the log folder and, if the folder is invalid, asks for one through a modal
 * dialog. Finally it creates Buddy and Watcher and reopens the overlays saved as open. The static
 * members stay unset until a Main has been constructed.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using Void_Buddy.Windows;

namespace Void_Buddy.Internals
{
    public class Main
    {
        private static readonly object _Lock = new object();

        private static Main? _Instance;
        public static Main Instance 
        {  
            get
            {
                // The lock ensures only one Main is created when Instance is first read from
                // several threads at once.
                lock (_Lock)
                {
                    if (_Instance == null)
                        _Instance = new Main();

                    return _Instance;
                }
            }
        }

        public static Journal Journal { get; set; }

        /// <summary>
        /// Must only be called through SetSettingsProperty()!
        /// </summary>
        public static Settings Settings { get; private set; }

        public static Data Data { get; private set; }
        public static Random Random = new Random();
        
        public Watcher Watcher { get; private set; }
        public Buddy Buddy { get; private set; }

        public Main()
        {
            Data = new Data();

            // The journal is read before Settings is assigned, so the Logger drops its messages.
            Journal = FileUtility.ReadJournalFile();
            Settings = FileUtility.ReadSettingsFile();

            Logger.Initialize();

            Logger.DebugMessage("Starting!", Logger.MessageTypes.Warning);

            // Validation is strict, so the folder must hold both a backpack .json and a journal
            // .log.
            if (!FileUtility.ValidateLogfileLocation(Settings.ED_LOGFILE_LOCATION, true))
            {
                Logger.DebugMessage("Logfile is invalid, running First-Run Routine!", Logger.MessageTypes.Warning);

                LogfileLocationSearchWindow locationSearchWindow = new LogfileLocationSearchWindow();
                locationSearchWindow.ShowDialog();

                if (locationSearchWindow.DialogResult == false)
                {
                    // If no path is provided, shutdown the application - We can not proceed any further
                    Application.Current.Shutdown();
                    // Returning here leaves Buddy and Watcher null, and the saved overlays are not
                    // reopened.
                    return;
                }

                // Stores the chosen folder through SetSettingsProperty, which also writes
                // Settings.json.
                SetSettingsProperty(() => Settings.ED_LOGFILE_LOCATION, locationSearchWindow.LogfileLocation);
            }

            Buddy = new Buddy();
            Watcher = new Watcher();

            // Open overlays that were saved as 'Open'
            if (Settings.SCANINFO_OPEN)
                OverlayManager.Instance.OpenOverlay(OverlayManager.OverlayTypes.ScanInformation);

            if (Settings.SCANLOG_OPEN)
                OverlayManager.Instance.OpenOverlay(OverlayManager.OverlayTypes.SystemScanLog);

            Logger.DebugMessage("Startup complete!", Logger.MessageTypes.Warning);
        }

        /// <summary>
        /// Set a Setting to store, and write out a new file.
        /// </summary>
        public static void SetSettingsProperty<T>(Expression<Func<T>> property, object _val)
        {
            // The expression must be a plain member access such as () => Settings.X. Any other
            // shape makes this cast throw.
            PropertyInfo? prop = ((MemberExpression)property.Body).Member as PropertyInfo;

            // Types must match exactly. Passing 1 for the double SCANINFO_WINDOW_SCALE is
            // rejected, because the boxed value is Int32, not Double.
            if (prop == null || _val.GetType() != prop.PropertyType)
            {
                Logger.DebugMessage($"SetSettingsProperty error: Sent {_val.GetType()} but expected {prop.PropertyType}!", Logger.MessageTypes.Normal);
                return;
            }

            // The value always goes onto Main.Settings, whatever object the expression names, and
            // the whole file is then saved.
            prop.SetValue(Settings, _val);
            FileUtility.WriteSettingsFile(Settings);
        }
    }
}
