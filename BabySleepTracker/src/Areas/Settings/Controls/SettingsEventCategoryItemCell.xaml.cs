/*
 * Code-behind for a XAML-defined content view; its constructor only builds the view from compiled
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsEventCategoryItemCell : ContentView
    {
        public SettingsEventCategoryItemCell()
        {
            // Named XAML elements are assigned here, so they stay null until this call runs.
            InitializeComponent();
        }
    }
}
