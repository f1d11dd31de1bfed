/*
 * A singleton that opens, finds and closes the overlay windows and broadcasts a shared lock state.
 * Windows are told apart only by their title, "VB_" followed by the enum name. Find and Close
 * match that name as a case-insensitive substring across all of the application's windows. The
 * lock starts on, and its current state is raised as WindowsLocked or WindowsUnlocked after every
 * open and every toggle.
 */
using System;
using System.Windows;
using Void_Buddy.Overlays;
using Void_Buddy.Overlays.Visual;

namespace Void_Buddy.Internals
{
    public class OverlayManager
    {
        public enum OverlayTypes
        {
            Default,
            ScanInformation,
            SystemScanLog,
        }

        public event Action WindowsLocked;
        public event Action WindowsUnlocked;

        public bool WindowLock { get; private set; } = true;

        public ScanInformation Overlay_ScanInformation { get; private set; }
        public SystemScanLog Overlay_SystemScanLog { get; private set; }

        #region Singleton

        private static readonly object _Lock = new object();

        private static OverlayManager? _Instance;
        public static OverlayManager Instance
        {
            get
            {
                lock (_Lock)
                {
                    if (_Instance == null)
                        _Instance = new OverlayManager();

                    return _Instance;
                }
            }
        }

        #endregion

        /// <summary>
        /// Opens an Overlay depending on which Overlay is provided.
        /// </summary>
        public void OpenOverlay(OverlayTypes _type)
        {
            Window window;
            // For example, ScanInformation gives the title "VB_ScanInformation", which FindOverlay
            // and CloseOverlay later match against.
            string title = "VB_" + Enum.GetName(typeof(OverlayTypes), _type);
            // -1 means no saved position, which centers the window below.
            int x = -1;
            int y = -1;

            switch (_type)
            {
                case OverlayTypes.ScanInformation:
                    window = new ScanInformation();

                    x = Main.Settings.SCANINFO_WINDOW_XPOSITION;
                    y = Main.Settings.SCANINFO_WINDOW_YPOSITION;

                    // Opening the same type again makes a second window, and this property then
                    // refers to the newer one.
                    Overlay_ScanInformation = (ScanInformation)window;
                    break;
                case OverlayTypes.SystemScanLog:
                    window = new SystemScanLog();

                    x = Main.Settings.SCANLOG_WINDOW_XPOSITION;
                    y = Main.Settings.SCANLOG_WINDOW_YPOSITION;

                    Overlay_SystemScanLog = (SystemScanLog)window;
                    break;
                case OverlayTypes.Default:
                default:
                    // Default has no window, so the method returns without showing anything or
                    // raising a lock event.
                    return;
            }

            window.Title = title;
            // The working-area width is an int, so halving it uses integer division. With a
            // 1920-pixel area and a 400-wide window, Left = 960 − 200 = 760.
            window.Left = x == -1 ? System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width / 2 - (window.Width / 2) : x;
            window.Top = y == -1 ? System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height / 2 - (window.Height / 2) : y;
            window.ShowInTaskbar = false;
            window.Show();

            Logger.DebugMessage("Overlay Window '" + window.Title + "' opened!");

            // Raises the current lock state again each time an overlay opens, not only when the
            // lock is toggled.
            InvokeWindowLock();
        }

        /// <summary>
        /// Find an open Overlay (by its Type) and return it. Null if not found.
        /// </summary>
        public Window? FindOverlay(OverlayTypes _type)
        {
            foreach (Window window in Application.Current.Windows)
            {
                // The first window in Application.Current.Windows whose title contains the name is
                // returned, even if others also match.
                if (window.Title.Contains(Enum.GetName(typeof(OverlayTypes), _type), StringComparison.OrdinalIgnoreCase))
                    return window;
            }

            return null;
        }

        /// <summary>
        /// Closes an Overlay depending on which Overlay is provided.
        /// </summary>
        public void CloseOverlay(OverlayTypes _type)
        {
            foreach (Window window in Application.Current.Windows)
            {
                if (window.Title.Contains(Enum.GetName(typeof(OverlayTypes), _type), StringComparison.OrdinalIgnoreCase))
                {
                    // Every matching window is closed, not just the first.
                    window.Close();
                    Logger.DebugMessage("Overlay Window '" + window.Title + "' closed!");
                }
            }
        }

        public void ToggleWindowLock()
        {
            // Flipping the lock always raises exactly one of the two events, chosen by the new
            // state.
            WindowLock = !WindowLock;
            InvokeWindowLock();
        }

        private void InvokeWindowLock()
        {
            if (WindowLock)
            {
                WindowsLocked?.Invoke();
                return;
            }

            WindowsUnlocked?.Invoke();
        }
    }
}
