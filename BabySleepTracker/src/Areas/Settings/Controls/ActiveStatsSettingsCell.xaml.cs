/*
 * Code-behind for a Xamarin.Forms content view whose constructor only loads its XAML-defined
 * layout.
 */
using BabySleepTracker.Areas.Settings.ViewModels.Items;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Areas.Settings.Controls
{
    public partial class ActiveStatsSettingsCell : ContentView
    {
        public ActiveStatsSettingsCell()
        {
            InitializeComponent();
        }
    }
}
