/*
 * Lets the user edit the system scan log settings. ShowSettings fills one check box and four text
 * boxes from Main.Settings. The Click handler stores the POI mode flag. The LostFocus handler
 * parses the trimmed text of the box that lost focus and stores it through
 * Main.SetSettingsProperty. Both handlers choose the setting by the sending control's Name. A text
 * edit ends with every control refilled from Main.Settings, while a click does not refill them.
 */
using System.Windows;
using System.Windows.Controls;
using Void_Buddy.Internals;

namespace Void_Buddy.Overlays.Settings;

/// <summary>
/// Interaction logic for SystemScanLogSettings.xaml
/// </summary>
public partial class SystemScanLogSettings : UserControl
{
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Constructors & Destructors |
    public SystemScanLogSettings()
    {
        // InitializeComponent creates the controls that ShowSettings fills, so it must come first.
        InitializeComponent();
        ShowSettings();
    }
    #endregion
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Event Handlers |
    private void HandleCheckBoxClick(object sender, RoutedEventArgs e)
    {
        if (sender is not CheckBox checkBox) return;
        // A null IsChecked, from a three-state box, is stored as false.
        bool value = checkBox.IsChecked ?? false;

        switch (checkBox.Name)
        {
            case "chk_modepoi":
            {
                Main.SetSettingsProperty(() => Main.Settings.SCANLOG_MODE_POI, value);
            }
            break;
        }
    }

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
                if (double.TryParse(text, out double scale)) Main.SetSettingsProperty(() => Main.Settings.SCANLOG_WINDOW_SCALE, scale);
            }
            break;
            // Capacity is a whole number. "3" saves 3, while "3.0" fails int.TryParse and the box
            // shows the stored capacity again.
            case "tex_capacity":
            {
                if (int.TryParse(text, out int capacity)) Main.SetSettingsProperty(() => Main.Settings.SCANLOG_CAPACITY, capacity);
            }
            break;
            case "tex_bodyminvalue":
            {
                if (int.TryParse(text, out int bodyMinValue)) Main.SetSettingsProperty(() => Main.Settings.SCANLOG_BODY_MINVALUE, bodyMinValue);
            }
            break;
            case "tex_exobiologyminvalue":
            {
                if (int.TryParse(text, out int exobiologyMinValue)) Main.SetSettingsProperty(() => Main.Settings.SCANLOG_EXOBIOLOGY_MINVALUE, exobiologyMinValue);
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
        // Values are shown through ToString in the current culture, the same culture the TryParse
        // calls read with, so unchanged text saves the same value.
        tex_windowscale.Text = Main.Settings.SCANLOG_WINDOW_SCALE.ToString();
        chk_modepoi.IsChecked = Main.Settings.SCANLOG_MODE_POI;
        tex_capacity.Text = Main.Settings.SCANLOG_CAPACITY.ToString();
        tex_bodyminvalue.Text = Main.Settings.SCANLOG_BODY_MINVALUE.ToString();
        tex_exobiologyminvalue.Text = Main.Settings.SCANLOG_EXOBIOLOGY_MINVALUE.ToString();
    }
    #endregion
}
