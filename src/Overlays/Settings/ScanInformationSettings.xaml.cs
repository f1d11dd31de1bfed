/*
 * Lets the user edit the scan information settings. ShowSettings fills four text boxes from
 * Main.Settings. The LostFocus handler finds the setting by the sending box's Name, parses the
 * box's trimmed text and passes it to Main.SetSettingsProperty. The window scale is read as a
 * double and the other three values as ints. After each edit all boxes are refilled from the
 * stored settings.
 */
using System.Windows;
using System.Windows.Controls;
using Void_Buddy.Internals;

namespace Void_Buddy.Overlays.Settings;

/// <summary>
/// Interaction logic for ScanInformationSettings.xaml
/// </summary>
public partial class ScanInformationSettings : UserControl
{
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Constructors & Destructors |
    public ScanInformationSettings()
    {
        // ShowSettings writes to controls that InitializeComponent creates, so this order is
        // needed.
        InitializeComponent();
        ShowSettings();
    }
    #endregion
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Event Handlers |
    private void HandleTextBoxLostFocus(object sender, RoutedEventArgs e)
    {
        if (sender is not TextBox textBox) return;
        string text = textBox.Text.Trim();

        // SetSettingsProperty rejects any type but the property's own, so each value is parsed
        // as exactly that type; an entry that doesn't parse is not saved.
        switch (textBox.Name)
        {
            case "tex_windowscale":
            {
                // double.TryParse and the ToString in ShowSettings both use the current culture. A
                // scale shown as "1.5", or "1,5" where the comma is the decimal mark, therefore
                // parses back unchanged.
                if (double.TryParse(text, out double scale)) Main.SetSettingsProperty(() => Main.Settings.SCANINFO_WINDOW_SCALE, scale);
            }
            break;
            case "tex_visibilityduration":
            {
                if (int.TryParse(text, out int duration)) Main.SetSettingsProperty(() => Main.Settings.SCANINFO_ANIMATIONTIMER_VISIBILITY_DURATIONMS, duration);
            }
            break;
            case "tex_highlightbodyminvalue":
            {
                if (int.TryParse(text, out int bodyMinValue)) Main.SetSettingsProperty(() => Main.Settings.SCANINFO_HIGHLIGHT_BODY_MINVALUE, bodyMinValue);
            }
            break;
            case "tex_highlightexobiologyminvalue":
            {
                // Thresholds are whole numbers. "1e6" or "500000.5" fails int.TryParse, so nothing
                // is saved and the box shows the stored threshold again.
                if (int.TryParse(text, out int exobiologyMinValue)) Main.SetSettingsProperty(() => Main.Settings.SCANINFO_HIGHLIGHT_EXOBIOLOGY_MINVALUE, exobiologyMinValue);
            }
            break;
        }

        // A rejected entry is replaced by the stored value, so the box never shows an unsaved one.
        ShowSettings();
    }
    #endregion
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Helper Methods |
    private void ShowSettings()
    {
        // ToString uses the current culture, the same one the TryParse calls read with, so saving
        // text left untouched stores the same value.
        tex_windowscale.Text = Main.Settings.SCANINFO_WINDOW_SCALE.ToString();
        tex_visibilityduration.Text = Main.Settings.SCANINFO_ANIMATIONTIMER_VISIBILITY_DURATIONMS.ToString();
        tex_highlightbodyminvalue.Text = Main.Settings.SCANINFO_HIGHLIGHT_BODY_MINVALUE.ToString();
        tex_highlightexobiologyminvalue.Text = Main.Settings.SCANINFO_HIGHLIGHT_EXOBIOLOGY_MINVALUE.ToString();
    }
    #endregion
}
