/*
 * Shows one scan at a time in a scaled overlay window: a star, a planet or an exobiology find.
 * Body scans and organic scans arrive through the two Add overloads. They go onto separate
 * AutoQueue instances, each built with the matching DrawOverlay overload. Each draw first switches
 * the display mode, which decides which borders and labels are visible, then fills in the image,
 * texts and highlight colours and calls AnimationCycle. AnimationCycle fades the content in and
 * restarts a one-shot timer whose expiry fades it out, so the overlay stays up for the configured
 * time after the latest draw.
 */
using System.ComponentModel;
using System.Linq.Expressions;

using Void_Buddy.Internals;
using Void_Buddy.Models;

using static Void_Buddy.Models.Body;

namespace Void_Buddy.Overlays
{
    public partial class ScanInformation : Overlay
    {
        /// <summary>
        /// Each mode names one visibility layout applied by SetDisplayMode; Default hides every
        /// border and label.
        /// </summary>
        private enum DisplayModes
        {
            Default,
            Star,
            Planet,
            Exobiology,
        }




        #region Internal Properties

        protected override Expression<Func<int>> WindowXPositionProperty => () => Main.Settings.SCANINFO_WINDOW_XPOSITION;
        protected override Expression<Func<int>> WindowYPositionProperty => () => Main.Settings.SCANINFO_WINDOW_YPOSITION;

        /// <summary>
        /// Null when the configured visibility duration is 0 or less; AnimationCycle then does
        /// nothing, so no fade-in or fade-out is ever run.
        /// </summary>
        private System.Timers.Timer? AnimationTimer { get; set; } = null;

        private int AnimationTimerVisibilityDuration { get; set; } = 0;

        private AutoQueue<Scan> AutoQueueScan { get; set; } = null!;

        private AutoQueue<ScanOrganic> AutoQueueScanOrganic { get; set; } = null!;

        /// <summary>
        /// Planets whose Value_FSS_DSS reaches this value get the accent background on their value
        /// border.
        /// </summary>
        private int HighlightMinValue { get; set; } = 0;

        #endregion




        #region Constructor

        public ScanInformation()
        {
            InitializeComponent();
            Initialize("Scan Information");

            // The window size and the content's ScaleTransform use the same factor, with the size
            // floored to whole units; e.g. a width of 333 at scale 1.5 gives 499.5, floored to
            // 499. If the resource is missing or is not a ScaleTransform, only the window size
            // changes.
            double _scale = Main.Settings.SCANINFO_WINDOW_SCALE;
            Width = Math.Floor(Width * _scale);
            Height = Math.Floor(Height * _scale);
            if (Resources["WindowScaleTransform"] is System.Windows.Media.ScaleTransform _scaleTransform)
            {
                _scaleTransform.ScaleX = _scale;
                _scaleTransform.ScaleY = _scale;
            }

            // Hides every element until the first scan is drawn.
            SetDisplayMode(DisplayModes.Default);

            // Body and organic scans get separate queues, each handed the DrawOverlay overload for
            // its item type; both are stopped in OnClosing.
            AutoQueueScan = new AutoQueue<Scan>(100, 2000, DrawOverlay);
            AutoQueueScan.StartAsync();
            AutoQueueScanOrganic = new AutoQueue<ScanOrganic>(100, 2000, DrawOverlay);
            AutoQueueScanOrganic.StartAsync();

            AnimationTimerVisibilityDuration = Main.Settings.SCANINFO_ANIMATIONTIMER_VISIBILITY_DURATIONMS;
            if (AnimationTimerVisibilityDuration > 0)
            {
                // AutoReset is false, so the timer fires once per Start and AnimationCycle
                // restarts it on each draw. It is also started here, so a freshly opened overlay
                // fades out after the duration if no scan arrives.
                AnimationTimer = new System.Timers.Timer();
                AnimationTimer.Interval = AnimationTimerVisibilityDuration;
                AnimationTimer.AutoReset = false;
                AnimationTimer.Elapsed += OnAnimationTimerElapsed;
                AnimationTimer.Start();
            }

            HighlightMinValue = Main.Settings.SCANINFO_HIGHLIGHT_BODY_MINVALUE;
        }

        #endregion




        #region Public Methods

        public override void OnClosing(object? sender, CancelEventArgs e)
        {
            // Stops both queues started in the constructor before the base class handles the
            // close.
            AutoQueueScan.Stop();
            AutoQueueScanOrganic.Stop();

            base.OnClosing(sender, e);
        }

        public void Add(Scan _scan)
        {
            AutoQueueScan.Enqueue(_scan);
        }

        public void Add(ScanOrganic _scanOrganic)
        {
            AutoQueueScanOrganic.Enqueue(_scanOrganic);
        }




        /// <summary>
        /// Stars and planets each get their own mode; any other body keeps the previous display
        /// mode, and only the class and name labels are updated, with an empty class text.
        /// </summary>
        private void DrawOverlay(Scan _scan)
        {
            string _bodyclass = string.Empty;
            string _info = string.Empty;


            // A body class with no image entry falls back to the Default class image.
            img_body.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(Data.BodyClassImageSources.GetValueOrDefault(_scan.Body.Class, Data.BodyClassImageSources[ClassTypes.Default]), UriKind.Relative));


            if (_scan.Body.IsStar)
            {
                SetDisplayMode(DisplayModes.Star);

                // The shown count is the stored scan count for this class, which already counts the
                // current scan: Buddy hands it to the journal before the queue draws it. A class with
                // no record is never counted, so it shows this one scan, "1x".
                _bodyclass = $"{_scan.Body.ClassDisplayString} Star ({(Main.Journal.BodyRecords.FirstOrDefault(x => x.BodyClass == _scan.Body.Class)?.ScanCount) ?? 1}x)";
                _info = _scan.Body.WasDiscovered ? "Known System" : "Undiscovered System";


                // Accent marks a system not discovered before; a known one shows white.
                bdr_starinfo.Background = _scan.Body.WasDiscovered ? WhiteBrush : AccentBrush;
                Label_SetTextWithAnimation(lbl_starinfo, _info, 5);
            }

            else if (_scan.Body.IsPlanet)
            {
                SetDisplayMode(DisplayModes.Planet);

                // Same count rule as for stars: stored ScanCount, or 1 when no record of this class
                // exists.
                _bodyclass = $"{_scan.Body.ClassDisplayString} ({(Main.Journal.BodyRecords.FirstOrDefault(x => x.BodyClass == _scan.Body.Class)?.ScanCount) ?? 1}x)";
                // The value text is the FSS value, then the FSS plus DSS value, both formatted N0
                // with the current culture's group separator; e.g. 1234567 and 4567890 give
                // "1,234,567cr - 4,567,890cr" in en-US. Terraformable bodies get a suffix.
                _info = _scan.Body.TerraformState == TerraformStates.Terraformable ? $"{_scan.Value_FSS.ToString("N0")}cr - {_scan.Value_FSS_DSS.ToString("N0")}cr (Terraformable)" : $"{_scan.Value_FSS.ToString("N0")}cr - {_scan.Value_FSS_DSS.ToString("N0")}cr";


                // The test uses >=, so with HighlightMinValue 500000 a body worth exactly 500000
                // is accented.
                bdr_bodyinfo.Background = _scan.Value_FSS_DSS >= HighlightMinValue ? AccentBrush : WhiteBrush;

                // The status borders are white when the flag is set and accent when it is not.
                bdr_discovered.Background = _scan.Body.WasDiscovered ? WhiteBrush : AccentBrush;

                bdr_footfalled.Visibility = System.Windows.Visibility.Visible;
                bdr_mapped.Background = _scan.Body.WasMapped ? WhiteBrush : AccentBrush;
                // Footfall only applies to landable bodies; other bodies get grey instead of white
                // or accent.
                if (_scan.Body.Landable)
                {
                    bdr_footfalled.Background = _scan.Body.WasFootFalled ? WhiteBrush : AccentBrush;
                }
                else
                {
                    bdr_footfalled.Background = GreyBrush;
                }

                Label_SetTextWithAnimation(lbl_bodyinfo, _info, 5);
            }

            // These labels are set for every body scan, including bodies that are neither star nor
            // planet.
            Label_SetTextWithAnimation(lbl_bodyclass, _bodyclass, 10);
            Label_SetTextWithAnimation(lbl_bodyname, _scan.Body.Name, 20);


            // Shows the overlay and restarts the visibility countdown.
            AnimationCycle();
        }

        /// <summary>
        /// Always uses the Exobiology mode and the accent value border, with the species image, or
        /// the Default species image when the species has none.
        /// </summary>
        public void DrawOverlay(ScanOrganic _scanOrganic)
        {
            SetDisplayMode(DisplayModes.Exobiology);


            img_body.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(Data.ExobiologySpeciesImageSources.GetValueOrDefault(_scanOrganic.Exobiology.Species, Data.ExobiologySpeciesImageSources[Exobiology.SpeciesTypes.Default]), UriKind.Relative));


            bdr_exobiologyinfo.Background = AccentBrush;

            Label_SetTextWithAnimation(lbl_exobiologyinfo, $"{_scanOrganic.Exobiology.Value.ToString("N0")}cr", 5);
            Label_SetTextWithAnimation(lbl_exobiologyname, _scanOrganic.Exobiology.Name, 20);


            AnimationCycle();
        }

        #endregion




        #region Event Handling

        /// <summary>
        /// Runs once the visibility duration has passed since the last Start; the timer stays
        /// stopped until AnimationCycle starts it again.
        /// </summary>
        private void OnAnimationTimerElapsed(object? source, System.Timers.ElapsedEventArgs e)
        {
            AnimationTimer?.Stop();
            Canvas_FadeOutAnimation(Content);
        }

        #endregion




        #region Subroutines

        /// <summary>
        /// Restarting resets the countdown: with a duration of 5000 ms and scans drawn at 0 and
        /// 3000 ms, the fade-out starts at 8000 ms. The interval is re-read from the settings on
        /// each cycle.
        /// </summary>
        private void AnimationCycle()
        {
            if (AnimationTimer != null)
            {
                AnimationTimer.Stop();
                AnimationTimer.Interval = Main.Settings.SCANINFO_ANIMATIONTIMER_VISIBILITY_DURATIONMS;
                AnimationTimer.Start();

                Canvas_FadeInAnimation(Content);
            }
        }

        /// <summary>
        /// Each case sets all nine elements, so the result does not depend on the previous mode.
        /// Planet shows everything Star shows except the star info, plus the value, discovered,
        /// mapped and footfall borders. Exobiology shows only its info border and name label.
        /// </summary>
        private void SetDisplayMode(DisplayModes _displayMode)
        {
            switch (_displayMode)
            {
                case DisplayModes.Star:
                    bdr_starinfo.Visibility = System.Windows.Visibility.Visible;

                    bdr_bodyinfo.Visibility = System.Windows.Visibility.Hidden;
                    bdr_exobiologyinfo.Visibility = System.Windows.Visibility.Hidden;



                    lbl_bodyname.Visibility = System.Windows.Visibility.Visible;
                    lbl_bodyclass.Visibility = System.Windows.Visibility.Visible;

                    lbl_exobiologyname.Visibility = System.Windows.Visibility.Hidden;



                    bdr_discovered.Visibility = System.Windows.Visibility.Hidden;
                    bdr_mapped.Visibility = System.Windows.Visibility.Hidden;
                    bdr_footfalled.Visibility = System.Windows.Visibility.Hidden;


                    break;

                case DisplayModes.Planet:
                    bdr_starinfo.Visibility = System.Windows.Visibility.Hidden;

                    bdr_bodyinfo.Visibility = System.Windows.Visibility.Visible;
                    bdr_exobiologyinfo.Visibility = System.Windows.Visibility.Hidden;



                    lbl_bodyname.Visibility = System.Windows.Visibility.Visible;
                    lbl_bodyclass.Visibility = System.Windows.Visibility.Visible;

                    lbl_exobiologyname.Visibility = System.Windows.Visibility.Hidden;



                    bdr_discovered.Visibility = System.Windows.Visibility.Visible;
                    bdr_mapped.Visibility = System.Windows.Visibility.Visible;
                    bdr_footfalled.Visibility = System.Windows.Visibility.Visible;


                    break;

                case DisplayModes.Exobiology:
                    bdr_starinfo.Visibility = System.Windows.Visibility.Hidden;

                    bdr_bodyinfo.Visibility = System.Windows.Visibility.Hidden;
                    bdr_exobiologyinfo.Visibility = System.Windows.Visibility.Visible;



                    lbl_bodyname.Visibility = System.Windows.Visibility.Hidden;
                    lbl_bodyclass.Visibility = System.Windows.Visibility.Hidden;

                    lbl_exobiologyname.Visibility = System.Windows.Visibility.Visible;



                    bdr_discovered.Visibility = System.Windows.Visibility.Hidden;
                    bdr_mapped.Visibility = System.Windows.Visibility.Hidden;
                    bdr_footfalled.Visibility = System.Windows.Visibility.Hidden;


                    break;

                // Default, and any other value, hides all nine elements.
                default:
                    bdr_starinfo.Visibility = System.Windows.Visibility.Hidden;

                    bdr_bodyinfo.Visibility = System.Windows.Visibility.Hidden;
                    bdr_exobiologyinfo.Visibility = System.Windows.Visibility.Hidden;



                    lbl_bodyname.Visibility = System.Windows.Visibility.Hidden;
                    lbl_bodyclass.Visibility = System.Windows.Visibility.Hidden;

                    lbl_exobiologyname.Visibility = System.Windows.Visibility.Hidden;



                    bdr_discovered.Visibility = System.Windows.Visibility.Hidden;
                    bdr_mapped.Visibility = System.Windows.Visibility.Hidden;
                    bdr_footfalled.Visibility = System.Windows.Visibility.Hidden;


                    break;
            }
        }

        #endregion
    }
}
