/*
 * Code-behind that only loads the compiled markup, whose padding and dates bind to a
 * StatsDatesCellItem.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsDates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StatsDates11Cell : StackLayout
	{
		public StatsDates11Cell()
		{
			InitializeComponent();
		}
	}
}
