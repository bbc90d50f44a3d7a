/*
 * Code-behind whose constructor only loads the card's XAML layout and bindings.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Stats.Cells.StatsText {
	public partial class StatsShortTextCell : BabySleepTracker.Features.Stats.Cells.Base.StatsCellBase {
		public StatsShortTextCell () {
			// Without this call the card has no child views.
			InitializeComponent ();
		}
	}
}
