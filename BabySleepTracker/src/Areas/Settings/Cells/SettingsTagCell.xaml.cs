/*
 * Code-behind for a ContentView whose whole layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SettingsTagCell : ContentView
	{
        public SettingsTagCell()
		{
			// Builds the XAML layout; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
