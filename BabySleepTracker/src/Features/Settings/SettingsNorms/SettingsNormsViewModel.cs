/*
 * Backs the norms settings page: the switch reads and writes the norms preference directly, and
 * the toolbar reset asks for confirmation, replaces the stored sleep norms with the defaults on a
 * background thread, then registers a refresh flag for the norms list page.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Settings.SettingsNorms
{
    public sealed class SettingsNormsViewModel : ViewModelBase
    {
        private readonly ISleepNormRepository _sleepNormRepository = DependencyContainer.Current.Resolve<ISleepNormRepository>();

        public ICommand ResetCommand => CommandHelper.Create(OnReset);

        private async Task OnReset()
        {
            // InputTransparent serves as a busy flag, so a second tap while the popup or reset is
            // running returns at once.
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            var isConfirmed = await PopupManager.ShowConfirmationAsync(
                new ConfirmationPopupConfig(LocalizedResources.Warning, LocalizedResources.Norms_RestoreDefault)
            );

            if (isConfirmed)
            {
                await Task.Run(
                    () =>
                    {
                        // Deleting before adding the defaults leaves only the default set stored.
                        _sleepNormRepository.Delete(true);
                        _sleepNormRepository.AddOrUpdate(InitialDataHelper.GetDefaultSleepNorms(), true);
                    }
                );

                NavigationHelper.Add("NormsListPage", NeedRefreshDataKey);
            }

            InputTransparent = false;
        }

        public bool IsEnabled
        {
            // There is no backing field, so every read comes straight from the preference.
            get => NormsPreferences.IsNormsEnabled;
            set
            {
                NormsPreferences.IsNormsEnabled = value;
                OnPropertyChanged();
            }
        }
    }
}
