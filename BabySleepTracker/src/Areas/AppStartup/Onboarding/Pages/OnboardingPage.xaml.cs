/*
 * Builds the onboarding page from its XAML, which creates its own OnboardingViewModel as binding
 * context, then sets the bottom button container's padding from a helper given this page.
 */
using BabySleepTracker.Areas.AppStartup.AppSystemUpdate.ViewModels;
using BabySleepTracker.Areas.AppStartup.Onboarding.ViewModels;
using BabySleepTracker.Areas.SleepFeature.Common.Helpers;
using BabySleepTracker.Areas.SleepFeature.Sleeps.ViewModels;
using BabySleepTracker.Infrastructure.Constants.Theme;
using BabySleepTracker.Infrastructure.Controls.Buttons;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Enums.Application;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Models.AppIntern.Messageses;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Infrastructure.SharedResources.Assets.Texts;
using BabySleepTracker.Infrastructure.Wrappers.Services;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.AppStartup.Onboarding.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnboardingPage : SleepTrackerPage
    {
        public OnboardingPage()
        {
            // This must run first: btnBottom is created by the XAML and is null until then.
            InitializeComponent();
            // Padding is set here while the container's Margin stays bound to LeftRightPadding, so
            // both spacings apply together.
            btnBottom.Padding = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
