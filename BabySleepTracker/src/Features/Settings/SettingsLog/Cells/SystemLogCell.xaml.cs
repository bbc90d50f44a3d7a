/*
 * Code-behind for the log row; its XAML binds the label to Text.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Features.Settings.SettingsLog.Cells
{
    public partial class SystemLogCell : ContentView
    {
        public SystemLogCell()
        {
            InitializeComponent();
        }
    }
}
