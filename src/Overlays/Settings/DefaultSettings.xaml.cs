/*
 * Lets the user edit the general settings. ShowSettings fills the check box and the text boxes
 * from Main.Settings. The Click and LostFocus handlers tell controls apart by the sending
 * control's Name and pass each new value to Main.SetSettingsProperty. A colour is saved only when
 * IsColor accepts it, and the timer interval only when it parses as an int. Every text edit ends
 * with all boxes refilled from Main.Settings, so the view shows what was actually stored.
 */
using System.Windows;
using System.Windows.Controls;
using Void_Buddy.Internals;

namespace Void_Buddy.Overlays.Settings;

/// <summary>
/// Interaction logic for DefaultSettings.xaml
/// </summary>
public partial class DefaultSettings : UserControl
{
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Constructors & Destructors |
    public DefaultSettings()
    {
        // InitializeComponent creates the named controls, so it has to run before ShowSettings
        // writes to them.
        InitializeComponent();
        ShowSettings();
    }
    #endregion
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Event Handlers |
    private void HandleCheckBoxClick(object sender, RoutedEventArgs e)
    {
        if (sender is not CheckBox checkBox) return;
        // IsChecked is a nullable bool, and an indeterminate box counts as unchecked.
        bool value = checkBox.IsChecked ?? false;

        // Cases match the Name given to each control in DefaultSettings.xaml, so renaming a
        // control there needs the same change here. An unmatched name saves nothing.
        switch (checkBox.Name)
        {
            case "chk_debugoutputenabled":
            {
                Main.SetSettingsProperty(() => Main.Settings.DEBUG_OUTPUT_ENABLED, value);
            }
            break;
        }
    }

    private void HandleTextBoxLostFocus(object sender, RoutedEventArgs e)
    {
        if (sender is not TextBox textBox) return;
        string text = textBox.Text.Trim();

        // Overlays build their brushes from these strings, so only a colour that ColorConverter
        // reads is saved.
        switch (textBox.Name)
        {
            case "tex_colordrag":
            {
                if (IsColor(text)) Main.SetSettingsProperty(() => Main.Settings.GENERAL_COLOR_DRAG, text);
            }
            break;
            case "tex_coloraccent":
            {
                if (IsColor(text)) Main.SetSettingsProperty(() => Main.Settings.GENERAL_COLOR_ACCENT, text);
            }
            break;
            case "tex_coloraccentfaded":
            {
                if (IsColor(text)) Main.SetSettingsProperty(() => Main.Settings.GENERAL_COLOR_ACCENT_FADED, text);
            }
            break;
            case "tex_colorhighlight":
            {
                if (IsColor(text)) Main.SetSettingsProperty(() => Main.Settings.GENERAL_COLOR_HIGHLIGHT, text);
            }
            break;
            case "tex_colorinactive":
            {
                if (IsColor(text)) Main.SetSettingsProperty(() => Main.Settings.GENERAL_COLOR_INACTIVE, text);
            }
            break;
            case "tex_manualchecktimerinterval":
            {
                // Trimmed text such as "250" is saved as 250. Text such as "250ms" or "1.5" fails
                // int.TryParse, and the box falls back to the stored number.
                if (int.TryParse(text, out int interval)) Main.SetSettingsProperty(() => Main.Settings.WATCHER_MANUALCHECKTIMER_INTERVALMS, interval);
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
        chk_debugoutputenabled.IsChecked = Main.Settings.DEBUG_OUTPUT_ENABLED;
        tex_colordrag.Text = Main.Settings.GENERAL_COLOR_DRAG;
        tex_coloraccent.Text = Main.Settings.GENERAL_COLOR_ACCENT;
        tex_coloraccentfaded.Text = Main.Settings.GENERAL_COLOR_ACCENT_FADED;
        tex_colorhighlight.Text = Main.Settings.GENERAL_COLOR_HIGHLIGHT;
        tex_colorinactive.Text = Main.Settings.GENERAL_COLOR_INACTIVE;
        // ToString writes in the current culture, which int.TryParse also reads by default, so the
        // shown text parses back to the same number.
        tex_manualchecktimerinterval.Text = Main.Settings.WATCHER_MANUALCHECKTIMER_INTERVALMS.ToString();
    }

    /// <summary>
    /// ConvertFromString accepts hex forms such as "#123456" and named colours such as "Red". Text
    /// it can't read throws FormatException, which this method turns into false.
    /// </summary>
    private static bool IsColor(string _text)
    {
        try
        {
            return System.Windows.Media.ColorConverter.ConvertFromString(_text) != null;
        }
        catch (FormatException)
        {
            return false;
        }
    }
    #endregion
}
