/*
 * Sets up the main window and wires it to the rest of the app. The constructor fixes the thread
 * culture, takes the shared `Main` instance, shows the assembly version, adds a tray icon and sets
 * the lock toggle from `OverlayManager`. The two overlay toggles open or close their overlay
 * through `OverlayManager` and save the open state into settings through
 * `Main.SetSettingsProperty`. The settings buttons switch tabs. Closing this window closes every
 * other window, removes the tray icon and ends the process.
 */
using System.Drawing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Void_Buddy.Internals;
using static Void_Buddy.Internals.FileUtility;
using static Void_Buddy.Internals.Logger;
using NotifyIcon = System.Windows.Forms.NotifyIcon;
using ContextMenuStrip = System.Windows.Forms.ContextMenuStrip;

namespace Void_Buddy;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : Window
{
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Public Methods & Delegates |
    #endregion
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Properties |
    private NotifyIcon _NotifyIcon { get; set; }
    private Main Main { get; set; }
    public bool SessionInitialized { get; set; } = false;
    #endregion
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Constructors & Destructors |
    public MainWindow()
    {
        // Invariant culture is set before anything else runs, so that number and date formatting
        // on this thread does not follow the user's regional settings.
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

        // The property has no initializer, so on a new window this always takes the shared
        // `Main.Instance`.
        if (Main == null) Main = Main.Instance;

        InitializeComponent();
        // WPF applies an implicit style only to the exact type it is keyed to, so the style keyed
        // to `typeof(Window)` is applied to this derived window by hand. `FindResource` throws if
        // no such resource exists.
        Style = (Style)FindResource(typeof(Window));

        string version_assembly = Assembly.GetExecutingAssembly().GetName().Version.ToString();

        if (string.IsNullOrEmpty(version_assembly))
        {
            lbl_version.Content = $"Alpha";
        }
        else
        {
            lbl_version.Content = $"Version {version_assembly}";
        }

        InitializeNotifyIcon();
        SettingsTabControl.SelectedItem = tab_defaultsettings;
        // Overlays start locked, so the lock toggle starts checked to match.
        WindowLockToggleButton.IsChecked = OverlayManager.Instance.WindowLock;
    }

    /// <summary>
    /// The icon file is loaded by a relative path, so it is resolved against the process's current
    /// directory. Double-clicking the icon shows the window and restores it from minimized, and the
    /// context menu's only item is Exit.
    /// </summary>
    private void InitializeNotifyIcon()
    {
        _NotifyIcon = new NotifyIcon();
        _NotifyIcon.Icon = new Icon("AppIcon.ico");
        _NotifyIcon.Text = "Void Buddy";
        _NotifyIcon.Visible = true;

        _NotifyIcon.DoubleClick += (sender, args) =>
        {
            Show();
            WindowState = WindowState.Normal;
        };

        _NotifyIcon.ContextMenuStrip = new ContextMenuStrip();
        _NotifyIcon.ContextMenuStrip.Items.Add("Exit", null, TaskBar_Exit);
    }

    private void TaskBar_Exit(object sender, EventArgs e)
    {
        // Ends the WPF application.
        Application.Current.Shutdown();
    }

    protected override void OnClosed(EventArgs e)
    {
        Logger.DebugMessage("Shutting down!", Logger.MessageTypes.Warning);

        // Closes every window the application still holds, including open overlays, so that their
        // `Closing` handlers run before the process exits.
        foreach (Window window in Application.Current.Windows)
        {
            window.Close();
        }

        base.OnClosed(e);
        // The tray icon is removed first, as the forced exit below would leave it in the tray.
        _NotifyIcon.Dispose();
        // Forces the process to end even if other foreground threads are still running.
        System.Environment.Exit(0);
    }
    #endregion
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Event Handlers |
    private void HandleToggleButtonClick_WindowLock(object sender, RoutedEventArgs e)
    {
        // The toggle shows the manager's lock state after toggling, checked while locked.
        OverlayManager.Instance.ToggleWindowLock();
        WindowLockToggleButton.IsChecked = OverlayManager.Instance.WindowLock;
    }

    /// <summary>
    /// Handles both overlay toggles and tells them apart by control name, so a renamed control is
    /// silently ignored. An indeterminate (null) check state counts as closed, and the same value
    /// is written to `SCANINFO_OPEN` or `SCANLOG_OPEN`.
    /// </summary>
    private void HandleToggleButtonClick(object sender, RoutedEventArgs e)
    {
        if (sender is not ToggleButton toggleButton) return;
        bool value = toggleButton.IsChecked ?? false;

        switch (toggleButton.Name)
        {
            case "tgl_scaninformation":
            {
                OpenOrCloseOverlayOfType(OverlayManager.OverlayTypes.ScanInformation, value);
                Main.SetSettingsProperty(() => Main.Settings.SCANINFO_OPEN, value);
            }
            break;
            case "tgl_systemscanlog":
            {
                OpenOrCloseOverlayOfType(OverlayManager.OverlayTypes.SystemScanLog, value);
                Main.SetSettingsProperty(() => Main.Settings.SCANLOG_OPEN, value);
            }
            break;
        }
    }

    /// <summary>
    /// Each named settings button selects its matching tab, and any other name does nothing.
    /// </summary>
    private void HandleSettingsButtonClick(object sender, RoutedEventArgs e)
    {
        if (sender is not Button button) return;

        switch (button.Name)
        {
            case "btn_scaninformationsettings":
            {
                SettingsTabControl.SelectedItem = tab_scaninformationsettings;
            }
            break;
            case "btn_systemscanlogsettings":
            {
                SettingsTabControl.SelectedItem = tab_systemscanlogsettings;
            }
            break;
        }
    }

    private void HandleSettingsButtonClick_Logo(object sender, RoutedEventArgs e)
    {
        SettingsTabControl.SelectedItem = tab_defaultsettings;
    }
    #endregion
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Helper Methods |
    private void OpenOrCloseOverlayOfType(OverlayManager.OverlayTypes _type, bool _open)
    {
        // When opening, an overlay of this type that is already open is closed first and a new one
        // is opened in its place.
        if (_open)
        {
            if (OverlayManager.Instance.FindOverlay(_type) != null)
            {
                OverlayManager.Instance.CloseOverlay(_type);
            }

            OverlayManager.Instance.OpenOverlay(_type);
        }
        else
        {
            OverlayManager.Instance.CloseOverlay(_type);
        }
    }
    #endregion
    
}
