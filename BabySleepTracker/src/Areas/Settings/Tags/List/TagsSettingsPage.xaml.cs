/*
 * Loads the tags settings page from XAML, adds an iOS-only back button, places the banner in the
 * root grid and sets the action button's bottom margin.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Areas.Settings.Cells;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Buttons;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Settings.Tags.List
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagsSettingsPage : PageWithBanner
    {
        public TagsSettingsPage()
        {
            // Must run first: grdRoot and btnAction stay null until the XAML loads.
            InitializeComponent();

            if (DeviceHelper.IsIos) this.CreateBackButton();

            LocateBanner(grdRoot, 1);

            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
