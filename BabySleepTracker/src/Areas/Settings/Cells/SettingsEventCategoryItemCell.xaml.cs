/*
 * Code-behind for a ContentView whose layout comes from the XAML file named in its XamlFilePath
 * attribute; it adds no behavior of its own.
 */
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Cells {
    [XamlFilePath("Areas/Settings/Cells/SettingsEventCategoryItemCell.xaml")]
    public partial class SettingsEventCategoryItemCell : ContentView {
        public SettingsEventCategoryItemCell() {
            // Builds the content declared in the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
