/*
 * Code-behind whose constructor loads the XAML layout of this stats card.
 */
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsBar
{
	[XamlFilePath("Areas/Stats/Cells/StatsBar/StatsBar9Cell.xaml")]
	public partial class StatsBar9Cell
	{
		public StatsBar9Cell( )
		{
			InitializeComponent( );
		}
	}
}
