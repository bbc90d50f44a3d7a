/*
 * Backs a grid row whose markup overlays the time label, on a page-coloured background, onto a
 * centred divider line.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Events.EventList.Cells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EventTimeCell : Grid
	{
		public EventTimeCell()
		{
			// Builds the divider and label from the compiled markup; without this call the grid
			// stays empty.
			InitializeComponent();
		}
	}
}
