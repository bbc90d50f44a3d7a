/*
 * Code-behind for a compiled XAML view that exposes the buy button from its markup to outside
 * code.
 */
using BabySleepTracker.Infrastructure.Controls.Buttons;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Reports.Controls
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportsTrialControl : ContentView
    {
        public SettingButtonWithIcon BtnBuy => btnBuy;

        public ReportsTrialControl()
        {
            // Builds the markup and assigns btnBuy, so BtnBuy returns null until this call has
            // run.
            InitializeComponent();
        }
    }
}
