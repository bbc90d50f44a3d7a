/*
 * Prepares the startup calculation page after its XAML loads, choosing the description's font size
 * by platform and screen, and setting the bottom button's margin for this page.
 */
using BabySleepTracker.Infrastructure.Helpers;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.AppStartup.FirstAlgorithmInput
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartupDayCalculationPage
    {
        public StartupDayCalculationPage()
        {
            // Must run first, since it creates lblDescription and btnBottom before they are set
            // below.
            InitializeComponent();

            var fontSize = FontHelper.PrimaryTextFontSize;
            // Only small iOS screens switch to the secondary size; other devices keep the primary
            // one.
            if (DeviceHelper.IsIos && App.IosConfig.IsSmallScreen)
            {
                fontSize = FontHelper.SecondaryTextFontSize;
            }

            lblDescription.FontSize = fontSize;

            btnBottom.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
