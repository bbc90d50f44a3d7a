/*
 * Picks the first page shown at startup from version tracking and stored settings flags. On a
 * first-ever launch, successive calls step from onboarding to the start-day calculation to the
 * child check. Each flag is set as its page is returned, so that step is not shown again.
 * CheckSelectedChildAsync stores a selected child id and returns the child-input page only when no
 * children exist; a null result leads to the shell. Any exception is logged and the diagnostics
 * page is returned.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BabySleepTracker.Areas;
using BabySleepTracker.Areas.AppStartup.FirstAlgorithmInput;
using BabySleepTracker.Areas.AppStartup.FirstChildInput;
using BabySleepTracker.Areas.AppStartup.Onboarding.Pages;
using BabySleepTracker.Areas.Settings.Diagnostics;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Repositories.Children;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class MainPageHelper
    {
        public static async Task<Page> GetMainPageAsync()
        {
            Page page;
            try
            {
                if (VersionTracking.IsFirstLaunchEver)
                {
                    if (!AppSettings.IsOnboardingFired)
                    {
                        // The flag is stored before the page is built, so the next call on this
                        // launch moves on even if onboarding is left unfinished.
                        AppSettings.IsOnboardingFired = true;
                        page = new OnboardingPage();
                    }
                    else if (!AppSettings.IsStartAlgorithmFired)
                    {
                        AppSettings.IsStartAlgorithmFired = true;
                        page = new StartupDayCalculationPage();
                    }
                    else
                    {
                        page = await CheckSelectedChildAsync();
                    }
                }
                else
                {
                    // On any launch after the first, both setup steps are marked done whether or
                    // not they were completed, and only the child check remains.
                    AppSettings.IsOnboardingFired = true;
                    AppSettings.IsStartAlgorithmFired = true;

                    page = await CheckSelectedChildAsync();
                }

                // A null from the child check means a child id is now stored, so the main shell is
                // shown.
                page ??= new AppShell();
            }
            catch (Exception err)
            {
                LogService.Current.Error(err);
                page = new DiagnosticsPage();
            }

            return page;
        }

        private static async Task<Page> CheckSelectedChildAsync()
        {
            Page mainPage = null;
            // A non-zero stored id is kept as is, without looking it up in the repository.
            if (AppSettings.SelectedChildId == 0)
            {
                var repo = DependencyContainer.Current.Resolve<IChildrenRepository>();
                var any = await Task.Run(() => repo.Any());
                if (any)
                {
                    var children = await Task.Run(() => repo.All());
                    var child = children.FirstOrDefault(x => x.IsSelected);
                    int selectedChildId;
                    if (child != null)
                    {
                        selectedChildId = child.DbId;
                    }
                    else
                    {
                        // No child is flagged as selected, so the first one returned is also
                        // marked selected in the repository, keeping storage and settings in step.
                        var firstChild = children.First();
                        await Task.Run(() => repo.SetSelected(firstChild.DbId));
                        selectedChildId = firstChild.DbId;
                    }
                    AppSettings.SelectedChildId = selectedChildId;
                }
                else
                {
                    mainPage = new StartupChildPage();
                }
            }

            return mainPage;
        }
    }
}
