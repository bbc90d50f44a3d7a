/*
 * Code-behind that loads a dates strip and a themed separator from XAML.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Stats.Cells.StatsDates
{
	public partial class StatsDates9Cell : StackLayout
	{
		public StatsDates9Cell()
		{
			// Creates the children and bindings declared in the XAML.
			InitializeComponent();
		}
	}
}
