/*
 * Code-behind for a change-order button view that builds its XAML content and exposes the inner
 * tappable bordered layout, so callers can attach taps.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeOrderButtonControl : ContentView
    {
        public ChangeOrderButtonControl()
        {
            InitializeComponent();
        }

        public Infrastructure.Controls.Layouts.BorderWithTap Inner => 
            cnvInner;
    }
}
