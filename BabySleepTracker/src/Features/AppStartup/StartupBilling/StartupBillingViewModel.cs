/*
 * Startup step that offers the paid version: the user can restore earlier purchases or skip; both
 * move on to the next startup step through MainPageFactory.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services.DataFacades;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.AppStartup.StartupBilling
{
    /// <summary>
    /// InputTransparent acts as a busy flag shared by both commands, so repeated taps are ignored
    /// while one is running.
    /// </summary>
    public sealed class StartupBillingViewModel : ViewModelBase
    {
        private readonly IBillingFacade _billingFacade = DependencyContainer.Current.Resolve<IBillingFacade>();

        public FormattedString TopText => new FormattedString
        {
            Spans =
            {
                SpanFactory.Primary(LocalizedResources.Startup_Billing_Text_0, FontSizes.Header, FontAttributes.Bold),
                SpanFactory.Primary(LocalizedResources.Startup_Billing_Text_1)
            }
        };

        public ICommand RestorePurchaseCommand => CommandHelper.Create(OnRestore);

        public ICommand SkipCommand => CommandHelper.Create(OnSkip);

        /// <summary>
        /// The flag is cleared before calling OnSkip, because OnSkip returns at once while the flag
        /// is set and would not move on.
        /// </summary>
        private async Task OnRestore()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;
            ShowAnimation();
            await _billingFacade.RestoreAsync();
            HideAnimation();
            InputTransparent = false;
            await OnSkip();
        }

        private async Task OnSkip()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;
            // The flag stays set while the next main page is built, so another tap in that time
            // does nothing.
            Application.Current.MainPage = await MainPageFactory.GetMainPageAsync();
            InputTransparent = false;
        }
    }
}
