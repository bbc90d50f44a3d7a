/*
 * Builds the tags settings page: it loads the XAML content, adds a back button on iOS only, places
 * the banner in the root grid and sets the action button's bottom margin for this page.
 */
using System.Resources;
using BabySleepTracker.Areas.Settings.Controls;
using BabySleepTracker.Areas.Settings.ViewModels;
using BabySleepTracker.Areas.Settings.ViewModels.Items;
using BabySleepTracker.Data.Services.Contracts;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Buttons;
using BabySleepTracker.Infrastructure.Converters;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.Core.Controls;
using XamarinForms.Core.Extensions;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Areas.Settings.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagsSettingsPage : PageWithBanner
    {
        public TagsSettingsPage()
        {
            // Must run first, because grdRoot and btnAction are only assigned by
            // InitializeComponent and the later steps use them.
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            LocateBanner(grdRoot, 1);

            // The margin is computed from this page instance.
            btnAction.Margin = PageHelper.GetBottomButtonMargin(page: this);
        }
    }
}
