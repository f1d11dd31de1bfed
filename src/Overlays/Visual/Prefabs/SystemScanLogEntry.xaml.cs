/*
 * Builds one scan log row from a scan: body image, name and combined FSS and DSS value, plus
 * status borders coloured white when set, accent when not, and grey when not applicable.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Void_Buddy.Internals;
using Void_Buddy.Models;
using static Void_Buddy.Models.Body;

namespace Void_Buddy.Overlays.Visual.Prefabs
{
    public partial class SystemScanLogEntry : UserControl
    {
        public SystemScanLogEntry(Scan _scan, double _opacity = 1.0)
        {
            InitializeComponent();

            // The opacity applies to the whole row; the default 1.0 leaves it fully opaque.
            Content.Opacity = _opacity;

            SolidColorBrush _white = new SolidColorBrush(Colors.WhiteSmoke);
            // Grey and accent come from colour strings in the settings; the as cast yields null
            // for any result that is not a SolidColorBrush.
            SolidColorBrush _grey = new BrushConverter().ConvertFrom(Main.Settings.GENERAL_COLOR_INACTIVE) as SolidColorBrush;
            SolidColorBrush _accent = new BrushConverter().ConvertFrom(Main.Settings.GENERAL_COLOR_ACCENT) as SolidColorBrush;

            img_body.Source = new BitmapImage(new Uri(Data.BodyClassImageSources.GetValueOrDefault(_scan.Body.Class, Data.BodyClassImageSources[ClassTypes.Default]), UriKind.Relative));

            txt_bodyname.Text = _scan.Body.Name;

            lbl_bodyinfo.Content = $"{_scan.Value_FSS_DSS.ToString("N0")}cr";
            // Unlike the planet view in ScanInformation, this value border is always accented.
            bdr_bodyinfo.Background = _accent;

            bdr_discovered.Background = _scan.Body.WasDiscovered ? _white : _accent;
            // Mapping only applies to planets.
            if (_scan.Body.IsPlanet)
            {
                bdr_mapped.Background = _scan.Body.WasMapped ? _white : _accent;
            }
            else
            {
                bdr_mapped.Background = _grey;
            }
            if (_scan.Body.Landable)
            {
                bdr_footfalled.Background = _scan.Body.WasFootFalled ? _white : _accent;
            }
            else
            {
                bdr_footfalled.Background = _grey;
            }
        }
    }
}
