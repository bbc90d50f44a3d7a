/*
 * Backs the main menu screen. The page loads its XAML, while the view model fills display
 * values when the page appears and exposes one navigation command per section. On appearing it
 * checks the stored token to choose between the saved login and a no-user label. It then counts
 * the release notes that are not closed for the selected language and store, and raises change
 * notifications for the purchase name and child summary, which are computed on each read rather
 * than stored. Each command property calls CommandHelper.Create on every read and navigates by a
 * page-name string.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Repositories.ReleaseNotes;
using BabySleepTracker.Rest.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers;
using System.Windows.Input;
using BabySleepTracker.Resources;
using System.Linq;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.SystemMenu
{
    public sealed class SystemMenuViewModel : ViewModelBase
    {
        readonly IReleaseNotesRepository _releaseNotesRepository;

        string _currentLogin;
        int _newFaqItems;

        public SystemMenuViewModel()
        {
            _releaseNotesRepository = DependencyContainer.Current.Resolve<IReleaseNotesRepository>();
        }

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // A missing or whitespace-only token shows the no-user label; any other token shows
            // the stored login as it is.
            CurrentLogin = !string.IsNullOrWhiteSpace(await SecureStorageFacade.GetValue("TokenKey"))
                ? await SecureStorageFacade.GetValue("LoginKey")
                : LocalizedResources.Auth_NoUser;

            // The repository query runs on a thread-pool thread so the lookup does not block the
            // UI thread; the store is passed as its ToString text.
            var notes = await Task.Run(() => _releaseNotesRepository.GetAllowedNotes(LanguageSettings.SelectedLanguage, AppSettings.StoreForPublish.ToString()));
            // For example, three allowed notes with one closed gives NewFaqItems = 2.
            NewFaqItems = notes.Count(x => !x.IsClosed);
            // These two properties have no backing fields, so bindings only pick up changes made
            // elsewhere, such as a new purchase state or child, when they are notified here.
            OnPropertyChanged(nameof(CurrentPurchaseName));
            OnPropertyChanged(nameof(CurrentChild));
        }

        /// <summary>
        /// This command and GoToUserProfileCommand both open UserProfilePage.
        /// </summary>
        public ICommand GoToAuthCommand => CommandHelper.Create(() => NavigateTo("UserProfilePage"));
        public ICommand GoToChildListCommand => CommandHelper.Create(() => NavigateTo("ChildrenListPage"));
        public ICommand GoToReportsCommand => CommandHelper.Create(() => NavigateTo("ReportsRootPage"));
        public ICommand GoToNormsCommand => CommandHelper.Create(() => NavigateTo("NormsListPage"));
        public ICommand GoToNotesCommand => CommandHelper.Create(() => NavigateTo("NotesListPage"));
        public ICommand GoToNotificationsCommand => CommandHelper.Create(() => NavigateTo("NotificationsListPage"));
        public ICommand GoToTimeCalcCommand => CommandHelper.Create(() => NavigateTo("TimeCalcPage"));
        public ICommand GoToBackupCommand => CommandHelper.Create(() => NavigateTo("BackupSettingsPage"));
        public ICommand GoToAdvisersCommand => CommandHelper.Create(() => NavigateTo("AdviserListPage"));
        public ICommand GoToBillingCommand => CommandHelper.Create(() => NavigateTo("BillingPage"));
        public ICommand GoToUserProfileCommand => CommandHelper.Create(() => NavigateTo("UserProfilePage"));
        public ICommand GoToFaqCommand => CommandHelper.Create(() => NavigateTo("FaqPage"));
        public ICommand GoToSettingsCommand => CommandHelper.Create(() => NavigateTo("RootSettingsPage"));
        public ICommand GoToAboutCommand => CommandHelper.Create(() => NavigateTo("AboutPage"));

        public string CurrentLogin
        {
            get => _currentLogin;
            private set { SetProperty(ref _currentLogin, value); }
        }

        /// <summary>
        /// Reads InMemoryCache.Child on every get, so a current child must be in the cache whenever
        /// this binding is evaluated.
        /// </summary>
        public string CurrentChild => $"{InMemoryCache.Child.Name}, {InMemoryCache.Child.Birthday.GetAgeString()}";

        public bool WithBilling => AppFeatureHelper.WithBilling;
        public string CurrentPurchaseName => LocalizationHelper.GetBillingLocalization(BillingSettings.Billing_BillingState);

        /// <summary>
        /// Number of unclosed release notes, set only in OnAppearingAsync.
        /// </summary>
        public int NewFaqItems
        {
            get => _newFaqItems;
            private set => SetProperty(ref _newFaqItems, value);
        }
    }
}
