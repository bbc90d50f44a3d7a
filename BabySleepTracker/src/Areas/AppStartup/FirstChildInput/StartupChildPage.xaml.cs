/*
 * Page code-behind that focuses txtName each time the page appears, adds a back button on iOS
 * only, and takes btnSave's margin from a page-based helper.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.AppStartup.FirstChildInput
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartupChildPage : SleepTrackerPage
    {
        protected override void OnAppearing()
        {
            txtName.Focus();

            base.OnAppearing();
        }

        public StartupChildPage()
        {
            InitializeComponent();

            // Other platforms get no back button from this constructor.
            if ( DeviceHelper.IsIos )
                this.CreateBackButton();

            
            btnSave.Margin = PageHelper.GetBottomButtonMargin( this );
        }
    }
}
