using System.Windows;
using System.Windows.Media;
using System.Text.Json.Serialization;

namespace Void_Buddy.Internals
{
    /// <summary>
    /// Persisted as Settings.json. Every default here applies to a fresh file and to properties
    /// missing from an older file.
    /// </summary>
    public class Settings
    {
        ///<summary>
        /// Output debug messages to the console.
        /// </summary>
        public bool DEBUG_OUTPUT_ENABLED { get; set; }

        #region General

        /// <summary>
        /// This must name the game's log folder; at startup it must pass the strict validation, or
        /// the first-run dialog opens.
        /// </summary>
        [JsonPropertyName("ED_LOGFILE_LOCATION")]
        public string ED_LOGFILE_LOCATION { get; set; } = string.Empty;

        // Color Settings - Stored as Hexadecimal codes

        [JsonPropertyName("GENERAL_COLOR_DRAG")]
        public string GENERAL_COLOR_DRAG { get; set; } = "#8a2be2";

        [JsonPropertyName("GENERAL_COLOR_ACCENT")]
        public string GENERAL_COLOR_ACCENT { get; set; } = "#ff7100";

        [JsonPropertyName("GENERAL_COLOR_ACCENT_FADED")]
        public string GENERAL_COLOR_ACCENT_FADED { get; set; } = "#ffa761";

        [JsonPropertyName("GENERAL_COLOR_HIGHLIGHT")]
        public string GENERAL_COLOR_HIGHLIGHT { get; set; } = "#ff0000";

        [JsonPropertyName("GENERAL_COLOR_INACTIVE")]
        public string GENERAL_COLOR_INACTIVE { get; set; } = "#3F3F3F";

        // Watcher Settings

        [JsonPropertyName("WATCHER_MANUALCHECKTIMER_INTERVALMS")]
        public int WATCHER_MANUALCHECKTIMER_INTERVALMS { get; set; } = 1000;

        #endregion

        #region ScanInformation Settings

        /// <summary>
        /// Save the state of if the overlay is open or not.
        /// </summary>
        [JsonPropertyName("SCANINFO_OPEN")]
        public bool SCANINFO_OPEN { get; set; }

        /// <summary>
        /// Scale of the overlay.
        /// </summary>
        [JsonPropertyName("SCANINFO_WINDOW_SCALE")]
        public double SCANINFO_WINDOW_SCALE { get; set; } = 1;

        /// <summary>
        /// Save the window position, to remember for next time.
        /// </summary>
        [JsonPropertyName("SCANINFO_WINDOW_XPOSITION")]
        public int SCANINFO_WINDOW_XPOSITION { get; set; } = -1;
        /// <summary>
        /// Save the window position, to remember for next time.
        /// </summary>
        [JsonPropertyName("SCANINFO_WINDOW_YPOSITION")]
        public int SCANINFO_WINDOW_YPOSITION { get; set; } = -1;

        /// <summary>
        /// Durations and intervals in this class are in milliseconds.
        /// </summary>
        [JsonPropertyName("SCANINFO_ANIMATIONTIMER_VISIBILITY_DURATIONMS")]
        public int SCANINFO_ANIMATIONTIMER_VISIBILITY_DURATIONMS { get; set; } = 15000;

        /// <summary>
        /// Value thresholds are compared against values taken from the BodyParameters and
        /// ExobiologyParameters tables.
        /// </summary>
        [JsonPropertyName("SCANINFO_HIGHLIGHT_BODY_MINVALUE")]
        public int SCANINFO_HIGHLIGHT_BODY_MINVALUE { get; set; } = 100000;

        [JsonPropertyName("SCANINFO_HIGHLIGHT_EXOBIOLOGY_MINVALUE")]
        public int SCANINFO_HIGHLIGHT_EXOBIOLOGY_MINVALUE { get; set; } = 5000000;

        #endregion

        #region Scan Log Settings

        /// <summary>
        /// Save the state of if the overlay is open or not.
        /// </summary>
        [JsonPropertyName("SCANLOG_OPEN")]
        public bool SCANLOG_OPEN { get; set; }

        /// <summary>
        /// Scale of the overlay.
        /// </summary>
        [JsonPropertyName("SCANLOG_WINDOW_SCALE")]
        public double SCANLOG_WINDOW_SCALE { get; set; } = 1;

        /// <summary>
        /// Save the window position, to remember for next time.
        /// </summary>
        [JsonPropertyName("SCANLOG_WINDOW_XPOSITION")]
        public int SCANLOG_WINDOW_XPOSITION { get; set; } = -1;
        /// <summary>
        /// Save the window position, to remember for next time.
        /// </summary>
        [JsonPropertyName("SCANLOG_WINDOW_YPOSITION")]
        public int SCANLOG_WINDOW_YPOSITION { get; set; } = -1;

        /// <summary>
        /// The other SCANLOG_ settings depend on this mode flag.
        /// </summary>
        [JsonPropertyName("SCANLOG_MODE_POI")]
        public bool SCANLOG_MODE_POI { get; set; } = true;

        /// <summary>
        /// The number of entries the scan log keeps.
        /// </summary>
        [JsonPropertyName("SCANLOG_CAPACITY")]
        public int SCANLOG_CAPACITY { get; set; } = 3;

        [JsonPropertyName("SCANLOG_BODY_MINVALUE")]
        public int SCANLOG_BODY_MINVALUE { get; set; } = 100000;

        [JsonPropertyName("SCANLOG_EXOBIOLOGY_MINVALUE")]
        public int SCANLOG_EXOBIOLOGY_MINVALUE { get; set; } = 5000000;

        #endregion
    }
}
