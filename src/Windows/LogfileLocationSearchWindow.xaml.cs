/*
 * Dialog that asks for the folder holding the game's log files. The constructor fills in a default
 * path under the user's Saved Games folder, but only if that path validates. Browse fills the text
 * box and clears the validated flag. Confirm validates whatever is in the text box, typed or
 * browsed. On success it closes the dialog with `DialogResult` true, and on failure it shows a
 * message and keeps the dialog open. Callers read `LogfileLocation` and `LogfileLocationValidated`
 * once `ShowDialog` returns.
 */
using System.Windows;
using System.Windows.Controls;
using Void_Buddy.Internals;
using static Void_Buddy.Internals.FileUtility;
using static Void_Buddy.Internals.Logger;

namespace Void_Buddy.Windows;

/// <summary>
/// Interaction logic for LogfileLocationSearchWindow.xaml
/// </summary>
public partial class LogfileLocationSearchWindow : Window
{
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Public Methods & Delegates |
    #endregion
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Properties |
    public string LogfileLocation { get; private set; } = string.Empty;
    /// <summary>
    /// Stays false even when the default path validated in the constructor, and becomes true only
    /// through the confirm button.
    /// </summary>
    public bool LogfileLocationValidated { get; private set; } = false;
    #endregion
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Constructors & Destructors |
    public LogfileLocationSearchWindow()
    {
        InitializeComponent();
        string username = Environment.UserName;
        // Built from the account name, so a profile stored outside `C:\Users\<name>` gives a path
        // that fails validation.
        string defaultLogfileLocation = $@"C:\Users\{username}\Saved Games\Frontier Developments\Elite Dangerous";

        Logger.DebugMessage($"Logged into Windows as '{username}', assuming Logfile Location is '{defaultLogfileLocation}'!", MessageTypes.Normal);

        // On failure the text box is left empty for the user to fill.
        if (FileUtility.ValidateLogfileLocation(defaultLogfileLocation, true))
        {
            LogfileLocation = defaultLogfileLocation;
            tex_logfilelocation.Text = defaultLogfileLocation;
        }
    }
    #endregion
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Event Handlers |
    private void LogfileLocationSearchButton_Click(object sender, RoutedEventArgs e)
    {
        using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
        {
            dialog.SelectedPath = tex_logfilelocation.Text;
            // The dialog's result is ignored. On cancel `SelectedPath` keeps the preset text, so
            // the text box keeps its value.
            dialog.ShowDialog();
            LogfileLocation = dialog.SelectedPath;
            LogfileLocationValidated = false;
            this.tex_logfilelocation.Text = LogfileLocation;
        }
    }

    private void ValidateAndConfirmButton_Click(object sender, RoutedEventArgs e)
    {
        // The text box holds the browsed folder or one typed by hand.
        LogfileLocation = tex_logfilelocation.Text;
        LogfileLocationValidated = FileUtility.ValidateLogfileLocation(LogfileLocation, true);
        
        if (LogfileLocationValidated)
        {
            // Setting `DialogResult` on a modal window closes it and makes `ShowDialog` return
            // true.
            DialogResult = true;
        }
        else
        {
            System.Windows.Forms.MessageBox.Show(
                $"Validation failed!\n\n" +
                $"'{this.LogfileLocation}' failed validation. Please make sure the entered folder is correct, launch the game and retry if the issue persists.",
                "Void Buddy",
                System.Windows.Forms.MessageBoxButtons.OK
            );
        }
    }
    #endregion
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Helper Methods |
    #endregion
}
