/*
 * Backs the side menu. On each appearance it reads a stored token to decide whether a user is
 * signed in, fills the login text and the pending-sync count, and re-announces the computed child
 * and purchase texts. Most commands navigate by route name. Profile and sync return early while
 * InputTransparent is set and refuse to run in the free version. Sync checks that the server is
 * reachable, saves a backup, and sends the pending operation keys under a link id. It then clears
 * those keys, marks the sleep, event and stats pages for refresh, and broadcasts a child-selection
 * message.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common.EventAggregator.Children;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Menu
{
    public partial class MenuPage : PageWithBanner { }

    public sealed class MenuViewModel : ViewModelBase
    {
        /// <summary>
        /// Both facades are resolved from the container when the view model is constructed, not
        /// passed in.
        /// </summary>
        private readonly IBackupFacade _backupFacade = DependencyContainer.Current.Resolve<IBackupFacade>();
        private readonly IDataSyncFacade _dataSyncFacade = DependencyContainer.Current.Resolve<IDataSyncFacade>();
        private string _currentLogin;
        private bool _hasUser;
        private string _currentLocalSyncItems;

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Only the token decides the signed-in state; the login text shown comes from a
            // separate key.
            var login = await SecureStorageFacade.GetValue("TokenKey");
            if (!string.IsNullOrWhiteSpace(login))
            {
                CurrentLogin = await SecureStorageFacade.GetValue("LoginKey");
                HasUser = true;
                CurrentLocalSyncItems = SyncKeysHelper.GetKeysCount();
            }
            else
            {
                CurrentLogin = LocalizedResources.Auth_NoUser;
                HasUser = false;
                // With no token the count is fixed at "0" rather than read from SyncKeysHelper.
                CurrentLocalSyncItems = "0";
            }
            
            // These two properties have no setters, so bindings re-read them only when change is
            // raised here on each appearance.
            OnPropertyChanged(nameof(CurrentPurchaseName));
            OnPropertyChanged(nameof(CurrentChild));
        }

        /// <summary>
        /// Each command property builds a fresh command on every read.
        /// </summary>
        public ICommand GoToUserProfileCommand =>
            CommandHelper.Create(OnGoToUserProfile);

        public ICommand GoToChildListCommand =>
            CommandHelper.Create(async () =>
            {
                // The route strings must match registered page routes; a mistyped name fails only
                // at tap time.
                await NavigateTo("ChildrenListPage");
            });

        public ICommand GoToReportsCommand =>
            CommandHelper.Create(async () =>
            {
                await NavigateTo("ReportsRootPage");
            });

        public ICommand GoToNormsCommand =>
            CommandHelper.Create(async () =>
            {
                await NavigateTo("NormsListPage");
            });

        public ICommand GoToNotesCommand =>
            CommandHelper.Create(async () =>
            {
                await NavigateTo("NotesListPage");
            });

        public ICommand GoToNotificationsCommand =>
            CommandHelper.Create(async () =>
            {
                await NavigateTo("NotificationsListPage");
            });

        public ICommand GoToTimeCalcCommand =>
            CommandHelper.Create(async () =>
            {
                await NavigateTo("TimeCalcPage");
            });

        public ICommand GoToBackupCommand =>
            CommandHelper.Create(async () =>
            {
                await NavigateTo("SettingsBackupPage");
            });

        public ICommand GoToAdvisersCommand =>
            CommandHelper.Create(async () =>
            {
                await NavigateTo("AdviserListPage");
            });

        public ICommand GoToBillingCommand =>
            CommandHelper.Create(async () =>
            {
                await NavigateTo("BillingPage");
            });

        public ICommand GoToFaqCommand =>
            CommandHelper.Create(async () =>
            {
                await NavigateTo("FaqPage");
            });

        public ICommand GoToSettingsCommand =>
            CommandHelper.Create(async () =>
            {
                await NavigateTo("SettingsRootPage");
            });

        public ICommand GoToAboutCommand =>
            CommandHelper.Create(async () =>
            {
                await NavigateTo("AboutPage");
            });

        public ICommand SyncCommand =>
            CommandHelper.Create(OnSync);

        private async Task OnGoToUserProfile()
        {
            if(InputTransparent)
                return;
            
            // In the free version a toast is shown and nothing is navigated.
            if (AppFeatures.IsFreeVersion)
            {
                ToastHelper.ShowWarning(LocalizedResources.AppFeature_NotAvailableInFreeVersion);
                return;
            }
            
            // Set for the duration of navigation so repeated taps return early at the
            // InputTransparent check above.
            InputTransparent = true;
            
            await Shell.Current.GoToAsync("UserProfilePage");
            
            InputTransparent = false;
        }

        private async Task OnSync()
        {
            if(InputTransparent)
                return;
            
            if (AppFeatures.IsFreeVersion)
            {
                ToastHelper.ShowWarning(LocalizedResources.AppFeature_NotAvailableInFreeVersion);
                return;
            }
            
            // Fails fast with a no-network toast before any backup is written or the animation is
            // shown.
            if(!await NetworkHelper.IsServerAlive(5))
            {
                ToastHelper.ShowWarning(LocalizedResources.Error_NoNetwork);
                
                return;
            }
            
            ShowAnimation();
            try
            {
                // The backup is written before syncing; if it throws, the sync is skipped and
                // finally still hides the animation.
                await _backupFacade.SaveInSyncBackupAsync();

                // The link id is fetched anew on every sync.
                var linkId = await RestConstHelper.GetLinkIdAsync();

                var operationKeys = SyncKeysHelper.GetKeys();

                await _dataSyncFacade.SyncAsync(linkId, operationKeys);

                // Clearing only after SyncAsync returns means a thrown sync leaves the pending keys in
                // place for the next attempt, and the animation is still hidden.
                SyncKeysHelper.Clear();

                // Re-read from the helper after Clear instead of being set to "0" directly.
                CurrentLocalSyncItems = SyncKeysHelper.GetKeysCount();

                //needToRefreshData
                NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
                // Queues NeedRefreshDataKey for each named page, the same key FaqViewModel checks
                // in OnAppearingAsync before rebuilding its data.
                NavigationHelper.Add("EventListPage", NeedRefreshDataKey);
                NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
                // Broadcasts a child-selection message so subscribers reload as if a child had
                // just been chosen.
                EventAggregator.SendMessage(new ChildSelectionFromListMessage());
            }
            finally
            {
                HideAnimation();
            }
        }

        public string CurrentLogin
        {
            get => _currentLogin;
            private set => SetProperty(ref _currentLogin, value);
        }

        public bool HasUser
        {
            get => _hasUser;
            private set => SetProperty(ref _hasUser, value);
        }

        /// <summary>
        /// Reads the cached child on every access and formats it as name, comma, age string.
        /// </summary>
        public string CurrentChild =>
            $@"{ChildrenRepository.Cache.Name}, {AgeHelper.GetAgeString(ChildrenRepository.Cache.Birthday)}";

        /// <summary>
        /// Recomputed from BillingPreferences on each read, so it only changes in the view after
        /// the raise in OnAppearingAsync.
        /// </summary>
        public string CurrentPurchaseName => L10nHelper.GetBillingLocalization(BillingPreferences.Billing_BillingState);

        /// <summary>
        /// Held as a string because GetKeysCount returns one that is shown as is.
        /// </summary>
        public string CurrentLocalSyncItems
        {
            get => _currentLocalSyncItems;
            private set => SetProperty(ref _currentLocalSyncItems, value);
        }
    }
}
