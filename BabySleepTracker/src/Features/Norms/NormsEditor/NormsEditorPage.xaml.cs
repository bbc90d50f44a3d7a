/*
 * Code-behind of the norm editor page. It builds the XAML, adds a back button only on iOS, places
 * the banner in grdRoot, and sets the bottom margin of the confirm button. It also holds the
 * parameter name under which the norm is handed over.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Norms.NormsEditor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NormsEditorPage : PageWithBanner
    {
        public NormsEditorPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            LocateBanner(grdRoot, 1);

            btnConfirm.Margin = PageHelper.GetBottomButtonMargin(this);
        }

        /// <summary>
        /// This is the key the editor view model reads; the page that opens the editor must use the
        /// same string.
        /// </summary>
        public static string SleepNormKey => "SleepNormKey";
    }
}
