/*
 * Code-behind for a compiled XAML view whose constructor only builds the layout declared in its
 * markup.
 */
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActiveStatsSettingsCell : ContentView
    {
        public ActiveStatsSettingsCell()
        {
            // Without this call the view has no child elements.
            InitializeComponent();
        }
    }
}
