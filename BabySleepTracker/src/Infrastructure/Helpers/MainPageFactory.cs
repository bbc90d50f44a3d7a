/*
 * Chooses the first page the app shows at startup. On the first launch ever, each call shows the
 * first one-time startup step not yet done, and it sets that step's preference flag before
 * returning the page so the next call moves on. When AppFeatures.IsNotRuStore is false, the
 * billing and login steps are skipped. On later launches all step flags are forced on and only the
 * child check runs. A null result from the child check means a selected child exists, so the
 * AppShell is shown; any exception is logged and the log page is shown instead.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BabySleepTracker.Features;
using BabySleepTracker.Features.AppStartup.Onboarding;
using BabySleepTracker.Features.AppStartup.StartupBilling;
using BabySleepTracker.Features.AppStartup.StartupChild;
using BabySleepTracker.Features.AppStartup.StartupDayCalculation;
using BabySleepTracker.Features.AppStartup.StartupLogin;
using BabySleepTracker.Features.Settings.SettingsLog;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Dto.Children;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class MainPageFactory
    {
        public static async Task<Page> GetMainPageAsync()
        {
            try
            {
                Page page;
                
                if (VersionTracking.IsFirstLaunchEver)
                {
                    if (AppFeatures.IsNotRuStore)
                    {
                        page = await CommonProcessAsync();
                    }
                    else
                    {
                        page = await RuStoreProcessAsync();
                    }
                }
                else
                {
                    // Forcing all four flags to true means that on later launches no startup page
                    // can be shown, even for a step that was never reached during the first
                    // launch.
                    AppPreferences.IsOnboardingFired = true;
                    AppPreferences.IsStartBillingFired = true;
                    AppPreferences.IsStartLoginFired = true;
                    AppPreferences.IsStartAlgorithmFired = true;
                    
                    page = await CheckSelectedChildAsync();
                }

                page ??= new AppShell();
                return page;
            }
            catch (Exception exception)
            {
                LogService.Current.Error(exception);
                return new SettingsLogPage();
            }
        }

        /// <summary>
        /// The order is onboarding, billing, login, day calculation, then the child check. Each
        /// call returns only the first step whose flag is still false.
        /// </summary>
        private static async Task<Page> CommonProcessAsync()
        {
            Page page;
            if (!AppPreferences.IsOnboardingFired)
            {
                AppPreferences.IsOnboardingFired = true;
                page = new OnboardingPage();
            }
            else if (!AppPreferences.IsStartBillingFired)
            {
                AppPreferences.IsStartBillingFired = true;
                page = new StartupBillingPage();
            }
            else if (!AppPreferences.IsStartLoginFired)
            {
                AppPreferences.IsStartLoginFired = true;
                page = new StartupLoginPage();
            }
            else if (!AppPreferences.IsStartAlgorithmFired)
            {
                AppPreferences.IsStartAlgorithmFired = true;
                page = new StartupDayCalculationPage();
            }
            else
            {
                page = await CheckSelectedChildAsync();
            }

            return page;
        }
        
        /// <summary>
        /// Leaves the billing and login flags untouched and goes straight from onboarding to day
        /// calculation.
        /// </summary>
        private static async Task<Page> RuStoreProcessAsync()
        {
            Page page;
            if (!AppPreferences.IsOnboardingFired)
            {
                AppPreferences.IsOnboardingFired = true;
                page = new OnboardingPage();
            }
            else if (!AppPreferences.IsStartAlgorithmFired)
            {
                AppPreferences.IsStartAlgorithmFired = true;
                page = new StartupDayCalculationPage();
            }
            else
            {
                page = await CheckSelectedChildAsync();
            }

            return page;
        }

        /// <summary>
        /// Returns StartupChildPage when the repository has no children, and null otherwise. If
        /// children exist but none is selected, the first one returned by All() is marked selected,
        /// so the shell opens with a selected child. Repository calls run through Task.Run, off the
        /// caller's thread.
        /// </summary>
        private static async Task<Page> CheckSelectedChildAsync()
        {
            Page result = null;
            var repo = DependencyContainer.Current.Resolve<IChildrenRepository>();
            var children = await Task.Run(() => repo.All());

            if (children.Any())
            {
                var selectedChild = children.FirstOrDefault(x => x.IsSelected);

                if (selectedChild == null)
                {
                    var firstChild = children.First();
                    await Task.Run(() => repo.SetSelected(firstChild.DbId));
                }
            }
            else
            {
                result = new StartupChildPage();
            }

            return result;
        }
    }
}
