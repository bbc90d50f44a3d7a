/*
 * Tablet header row whose XAML binds its caption text and side padding to a TabletHeaderItem.
 */
using BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Sleeps.SleepList.Cells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ListHeaderCell : ContentView
	{
		public ListHeaderCell()
		{
			InitializeComponent();
		}
	}
}
