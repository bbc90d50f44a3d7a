/*
 * Code-behind for the XAML content view at the path named in XamlFilePath; its constructor only
 * builds that markup through InitializeComponent.
 */
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Areas.Settings.Diagnostics.Items;
using BabySleepTracker.Infrastructure.Extensions;

namespace BabySleepTracker.Areas.Settings.Diagnostics.Cells
{
    [XamlFilePath("Areas/Settings/Diagnostics/Cells/SystemLogCell.xaml")]
    public partial class SystemLogCell : ContentView
    {
        public SystemLogCell()
        {
            InitializeComponent();
        }
    }
}
