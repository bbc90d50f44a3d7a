/*
 * Code-behind for a stats card whose children and bindings are declared in its XAML.
 */
using BabySleepTracker.Areas.Stats.Cells.Base;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsText
{
	[XamlFilePath("Areas/Stats/Cells/StatsText/StatsText8Cell.xaml")]
	public partial class StatsText8Cell : StatsCellBase
	{
		public StatsText8Cell()
		{
			// Loads the XAML layout; without this call the card has no content.
			InitializeComponent();
		}
	}
}
