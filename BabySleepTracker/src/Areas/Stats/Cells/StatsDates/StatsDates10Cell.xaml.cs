/*
 * Code-behind for a XAML-defined StackLayout cell; its markup holds all child views and bindings.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BabySleepTracker.Areas.Stats.ViewModels.Items;
using BabySleepTracker.Areas.Stats.Controls;

namespace BabySleepTracker.Areas.Stats.Cells.StatsDates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StatsDates10Cell : StackLayout
	{
		public StatsDates10Cell()
		{
			// Creates the child views declared in the markup.
			InitializeComponent();
		}
	}
}
