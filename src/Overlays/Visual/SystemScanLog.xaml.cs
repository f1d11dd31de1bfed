/*
 * Keeps a list of scans for the current system and shows up to Capacity of them as
 * SystemScanLogEntry rows in a scaled overlay. Add drops scans below MinValue or already listed.
 * In POI mode it keeps the list sorted by value, highest first; otherwise it puts the newest scan
 * on top. Each change rebuilds the panel through DrawOverlay, and an FSD jump clears the list and
 * shows the new system name.
 */
using System.Linq.Expressions;
using Void_Buddy.Internals;
using Void_Buddy.Models;
using Void_Buddy.Overlays.Visual.Prefabs;
using static Void_Buddy.Models.Body;

namespace Void_Buddy.Overlays.Visual
{
    public partial class SystemScanLog : Overlay
    {
        #region Internal Fields

        protected override Expression<Func<int>> WindowXPositionProperty => () => Main.Settings.SCANLOG_WINDOW_XPOSITION;
        protected override Expression<Func<int>> WindowYPositionProperty => () => Main.Settings.SCANLOG_WINDOW_YPOSITION;

        private string SystemName { get; set; } = string.Empty;

        private List<Scan> ScanLog { get; set; } = new List<Scan>();

        private bool POIMode { get; set; } = false;
        private int Capacity { get; set; } = 0;
        private int MinValue { get; set; } = 0;

        #endregion




        #region Constructor

        public SystemScanLog()
        {
            InitializeComponent();
            Initialize("System Scan Logs");

            POIMode = Main.Settings.SCANLOG_MODE_POI;
            Capacity = Main.Settings.SCANLOG_CAPACITY;
            MinValue = Main.Settings.SCANLOG_BODY_MINVALUE;

            // Each row adds 38 units of height before scaling; e.g. Capacity 5 adds 190.
            Height += 38 * Capacity;

            double _scale = Main.Settings.SCANLOG_WINDOW_SCALE;
            Width = Math.Floor(Width * _scale);
            Height = Math.Floor(Height * _scale);
            if (Resources["WindowScaleTransform"] is System.Windows.Media.ScaleTransform _scaleTransform)
            {
                _scaleTransform.ScaleX = _scale;
                _scaleTransform.ScaleY = _scale;
            }
        }

        #endregion




        #region Methods

        public void Add(Scan _scan)
        {
            if (_scan.Value_FSS_DSS < MinValue) return;

            // Duplicates are found with List.Contains, so this depends on how Scan defines
            // equality.
            if (ScanLog.Contains(_scan)) return;

            if (POIMode)
            {
                ScanLog.Add(_scan);
                // OrderByDescending is a stable sort, so scans of equal value keep their insertion
                // order.
                ScanLog = ScanLog.OrderByDescending(x => x.Value_FSS_DSS).ToList();
            }
            else
            {
                ScanLog.Insert(0, _scan);
            }

            DrawOverlay();
        }

        public void Remove(Scan _scan)
        {
            // Removal only happens in POI mode; otherwise the call just redraws the unchanged log.
            if (POIMode)
            {
                // A body that was never logged, e.g. one filtered out by MinValue, matches
                // nothing and nothing is removed.
                ScanLog.RemoveAll(x => x.Body.Name == _scan.Body.Name);
                ScanLog = ScanLog.OrderByDescending(x => x.Value_FSS_DSS).ToList();
            }

            DrawOverlay();
        }

        public void Clear()
        {
            // Neither redraws nor resets SystemName; HandleFSDJumpEvent sets the new name and
            // redraws afterwards.
            ScanLog.Clear();
            pnl_logpanel.Children.Clear();
        }

        public void HandleFSDJumpEvent(string _systemName)
        {
            Clear();

            SystemName = _systemName;
            DrawOverlay();
        }

        public void DrawOverlay()
        {
            int _counter = 0;

            lbl_systemname.Content = SystemName;
            pnl_logpanel.Children.Clear();

            foreach (var _scan in ScanLog)
            {
                // Rows past Capacity are not built: with Capacity 5 and eight logged scans, only
                // the first five in list order appear.
                if (_counter >= Capacity) return;

                SystemScanLogEntry _entry = new SystemScanLogEntry(_scan);
                pnl_logpanel.Children.Add(_entry);
                _counter++;

                Canvas_FadeInAnimation(_entry.Content);
            }
        }

        #endregion
    }
}
