/*
 * Code-behind for a cell whose layout is declared in XAML and compiled at build time.
 */
using BabySleepTracker.Infrastructure.Helpers;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Controls.Cells {

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HorizontalSelectorCell {

		public HorizontalSelectorCell() {
			// Builds the controls declared in XAML; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
