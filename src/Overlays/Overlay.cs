/*
 * Base window for the overlays. A subclass calls `Initialize` once its content exists. That call
 * subscribes to the lock events of `OverlayManager` and lays a hidden drag label over the root
 * `Grid`. Unlocking shows the label and turns hit testing on so that the window can be dragged.
 * Locking hides the label, turns hit testing off and saves `Left`/`Top` into settings wherever a
 * subclass supplies position expressions. `OnClosing` removes the subscriptions. Fade and
 * typewriter helpers animate child controls, and the brushes are built from the settings colours.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Void_Buddy.Internals;
using Void_Buddy.Properties;

namespace Void_Buddy.Overlays;

/// <summary>
/// Parent class of all others inheriting from this
/// </summary>
public class Overlay : Window
{
    // ------------------------------------------------------------------------------------------------------------------------
    #region | Public Methods & Delegates |
    protected virtual Expression<Func<int>> WindowXPositionProperty { get { return null; } }
    /// <summary>
    /// Subclasses override these with expressions naming the settings properties that store their
    /// position, while null leaves that coordinate unsaved.
    /// </summary>
    protected virtual Expression<Func<int>> WindowYPositionProperty { get { return null; } }

    /// <summary>
    /// The window's `Content` must already be a `Grid`. Otherwise the drag label is created but
    /// never added to the visual tree. Each call subscribes to the events again.
    /// </summary>
    protected void Initialize(string _labelContent = "")
    {
        Closing += OnClosing;
        OverlayManager.Instance.WindowsLocked += OnWindowsLocked;
        OverlayManager.Instance.WindowsUnlocked += OnWindowsUnlocked;

        // ---------------------------------------------------

        Label dragLabel = new Label();
        dragLabel.Name = "DragLabel";
        // `BrushConverter` parses a colour string such as "#FF0000".
        dragLabel.Background = new BrushConverter().ConvertFrom(Main.Settings.GENERAL_COLOR_DRAG) as SolidColorBrush;
        dragLabel.Opacity = 0.75f;
        dragLabel.Visibility = Visibility.Hidden;
        dragLabel.Content = _labelContent;
        dragLabel.Foreground = new BrushConverter().ConvertFrom("#FFFFFF") as SolidColorBrush;
        dragLabel.FontSize = 20;
        dragLabel.HorizontalContentAlignment = HorizontalAlignment.Center;
        dragLabel.VerticalContentAlignment = VerticalAlignment.Center;

        // ---------------------------------------------------

        DragLabel = dragLabel;
        DragLabel.MouseLeftButtonDown += Drag;


        // ---------------------------------------------------

        if (this.Content is Grid grid)
        {
            grid.Children.Add(DragLabel);

            Grid.SetColumn(DragLabel, 999);
            Grid.SetColumnSpan(DragLabel, 999);

            // The large Z index keeps the label above every other child of the grid.
            Panel.SetZIndex(DragLabel, 9999999);
        }
    }

    /// <summary>
    /// Subclasses that override this must call the base. Otherwise the `OverlayManager` singleton
    /// keeps handlers pointing at the closed overlay.
    /// </summary>
    public virtual void OnClosing(object sender, CancelEventArgs e)
    {
        Closing -= OnClosing;            
        OverlayManager.Instance.WindowsLocked -= OnWindowsLocked;
        OverlayManager.Instance.WindowsUnlocked -= OnWindowsUnlocked;
    }

    /// <summary>
    /// Positions are saved on lock, not while dragging. `Left` and `Top` are doubles cast to int,
    /// so 120.7 is saved as 120.
    /// </summary>
    protected void OnWindowsLocked()
    {
        DragLabel.Visibility = Visibility.Hidden;
        IsHitTestVisible = false;
        DragLabel.IsHitTestVisible = false;

        Helpers.DisableHitTesting(this);

        if (WindowXPositionProperty != null)
        {
            Main.SetSettingsProperty(WindowXPositionProperty, (int)Left);
        }

        if (WindowYPositionProperty != null)
        {
            Main.SetSettingsProperty(WindowYPositionProperty, (int)Top);
        }
    }

    protected void OnWindowsUnlocked()
    {
        DragLabel.Visibility = Visibility.Visible;
        IsHitTestVisible = true;
        DragLabel.IsHitTestVisible = true;

        Helpers.EnableHitTesting(this);
    }

    protected void Drag(object sender, MouseButtonEventArgs e)
    {
        // `DragMove` needs the left button to be down, which holds because this runs from
        // `MouseLeftButtonDown`.
        DragMove();
    }

    protected void Canvas_FadeInAnimation(Canvas _canvas)
    {
        // `Dispatcher.Invoke` lets the helper be called from non-UI threads. Fading starts from
        // the current opacity, so an interrupted fade-out resumes smoothly over 0.15 s.
        Dispatcher.Invoke(() =>
        {
            DoubleAnimation animation = new DoubleAnimation
            {
                From = _canvas.Opacity,
                To = 1f,
                Duration = TimeSpan.FromSeconds(0.15)
            };

            _canvas.BeginAnimation(OpacityProperty, animation);
        });
    }

    protected void Canvas_FadeOutAnimation(Canvas _canvas)
    {
        Dispatcher.Invoke(() =>
        {
            // Always starts from full opacity, so a partly faded canvas jumps to 1 before fading
            // out over 0.5 s.
            DoubleAnimation animation = new DoubleAnimation
            {
                From = 1f,
                To = 0f,
                Duration = TimeSpan.FromSeconds(0.5f)
            };

            _canvas.BeginAnimation(OpacityProperty, animation);
        });
    }

    /// <summary>
    /// `async void` means callers cannot await the end of the typing. With the default of -1, the
    /// delay is drawn from 10–29 ms, since the upper bound of `Random.Next` is exclusive. For
    /// example, "Scan" at 20 ms per character takes about 80 ms.
    /// </summary>
    protected async void Label_SetTextWithAnimation(Label _label, string _content, int _delay = -1)
    {
        _label.Content = string.Empty;

        if (_delay == -1)
        {
            _delay = Main.Random.Next(10, 30);
        }

        foreach (char character in _content)
        {
            _label.Content = _label.Content?.ToString() + character;
            await Task.Delay(_delay);
        }
        
    }
    #endregion
    // -----------------------------------------------------------------
    #region | Properties |
    protected Label DragLabel { get; set; } = new Label();
    protected SolidColorBrush WhiteBrush { get; } = new SolidColorBrush(Colors.WhiteSmoke);
    /// <summary>
    /// These brushes are built once per overlay from the settings colours, so colour changes do not
    /// reach overlays that are already open.
    /// </summary>
    protected SolidColorBrush GreyBrush { get; } = new BrushConverter().ConvertFrom(Main.Settings.GENERAL_COLOR_INACTIVE) as SolidColorBrush;
    protected SolidColorBrush AccentBrush { get; } = new BrushConverter().ConvertFrom(Main.Settings.GENERAL_COLOR_ACCENT) as SolidColorBrush;
#endregion
}
