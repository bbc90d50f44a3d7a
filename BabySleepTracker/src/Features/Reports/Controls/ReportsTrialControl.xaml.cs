/*
 * Code-behind for a compiled XAML view whose constructor builds the markup and whose property
 * exposes the buy button to outside code.
 */
using BabySleepTracker.Features.Reports.ViewModels;
using BabySleepTracker.Infrastructure.Controls.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Reports.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportsTrialControl
    {
        /// <summary>
        /// InitializeComponent assigns btnBuy from the XAML, so BtnBuy returns null if read before
        /// this runs.
        /// </summary>
        public ReportsTrialControl()
            => InitializeComponent();

        public SettingButtonWithIcon BtnBuy => btnBuy;
    }
}
