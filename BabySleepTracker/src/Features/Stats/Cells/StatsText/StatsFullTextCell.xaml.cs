/*
 * Code-behind for the stats card; its layout and bindings come from the paired XAML, which is
 * compiled at build time.
 */
#nullable enable

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Features.Stats.Cells.Base;
using BabySleepTracker.Features.Stats.Controls;


namespace BabySleepTracker.Features.Stats.Cells.StatsText 
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class StatsFullTextCell : StatsCellBase
	{
		public StatsFullTextCell ()
		{
			// Creates the XAML children and bindings; without this call the card has no content.
			InitializeComponent ();
		}
	}
}
