/*
 * Code-behind for the tag cell; the markup binds its selection, text, colour dot and both taps to
 * the item.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Sleeps.SleepEditor.Cells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TagCell : BabySleepTracker.Infrastructure.Controls.Selectors.SelectorLayout
	{
		public TagCell()
		{
			// Builds the compiled markup; its bindings take values once a BindingContext is set.
			InitializeComponent();
		}
	}
}
