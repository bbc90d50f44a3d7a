/*
 * Backs the root settings screen. It exposes commands that navigate to the settings sub-pages by
 * route name, plus three flows that do more work. The language and appearance flows show a
 * single-selection popup built from the available cultures or themes, save the choice to
 * LanguageSettings or AppSettings, and refresh the bound title; a language change also sends a
 * RestartAppMessage. The widget flow picks its target page by platform. All three flows use
 * InputTransparent to ignore repeated taps while one is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Models.Messages;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using ThemeEnum = BabySleepTracker.Data.Models.Enums.ThemeEnum;

namespace BabySleepTracker.Areas.Settings.ViewModels
{
    public sealed class RootSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// IsInitCompleted is set on the first appearance only; later appearances pass straight to
        /// the base.
        /// </summary>
        public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            if (!IsInitCompleted)
            {
                IsInitCompleted = true;
            }

            return base.OnAppearingAsync(navParameters);
        }

        /// <summary>
        /// Each command property builds a new command on every read through CommandHelper.Create,
        /// and most of them just navigate by route name via NavigateTo.
        /// </summary>
        public ICommand GoToDateAndTimeSettingsCommand => CommandHelper.Create(async () => await NavigateTo("TimeZoneSettingsPage"));

        public ICommand ShowLanguagePopupCommand => CommandHelper.Create(OnShowLanguagePopup);

        public ICommand ShowAppearancePopupCommand => CommandHelper.Create(OnShowAppearancePopup);

        public ICommand GoToAppTrackingSettingsCommand =>CommandHelper.Create(() =>  Xamarin.Essentials.AppInfo.ShowSettingsUI());

        public ICommand GoToSleepSettingsCommand => CommandHelper.Create(async () => await NavigateTo("SleepsSettingsPage"));

        public ICommand GoToStatsSettingsCommand => CommandHelper.Create(async () => await NavigateTo("StatsSettingsPage"));

        public ICommand GoToEventSettingsCommand => CommandHelper.Create(async () => await NavigateTo("EventsSettingsPage"));

        public ICommand GoToNormsSettingsCommand => CommandHelper.Create(async () => await NavigateTo("NormsSettingsPage"));

        public ICommand GoToPlacesSettingsCommand => CommandHelper.Create(async () => await NavigateTo("PlacesSettingsPage"));

        public ICommand GoToTagsSettingsCommand => CommandHelper.Create(async () => await NavigateTo("TagsSettingsPage"));
        public ICommand GoToChartSettingsCommand => CommandHelper.Create(async () => await NavigateTo("ChartSettingsPage"));

        /// <summary>
        /// Widget navigation depends on the platform, so it goes through OnGoToWidget instead of a
        /// plain route.
        /// </summary>
        public ICommand GoToWidgetSettingsCommand => CommandHelper.Create(OnGoToWidget);

        public ICommand GoToLogCommand => CommandHelper.Create(async () => await NavigateTo("DiagnosticsPage"));

        #region private methods

        /// <summary>
        /// InputTransparent acts as a re-entry guard: a second tap while this flow runs returns at
        /// once. Every path past the guard ends in HideAnimation.
        /// </summary>
        private async Task OnShowLanguagePopup()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // On iOS, the app's system settings page opens instead of the in-app language list.
            if (DeviceHelper.IsIos)
            {
                Xamarin.Essentials.AppInfo.ShowSettingsUI();
            }
            else
            {
                var viewModel = new SingleSelectionPopupConfig(LocalizedResources.Settings_Language) { WithConfirmation = false };

                // Lists every culture the app supports by its native name, preselecting the one
                // whose two-letter code equals the stored language. For example, a stored "de"
                // marks German as selected.
                viewModel.Items.AddRange(LocalizationHelper.GetCulturesForApp().Select(x => new SelectableItem<System.Globalization.CultureInfo>(x, x.NativeName, false) { IsSelected = (x.TwoLetterISOLanguageName == LanguageSettings.SelectedLanguage) }));

                var result = await PopupManager.ShowPopupAsync(new SingleSelectionPopup(viewModel));

                // Applying the choice needs a second confirmation, because saving the language
                // ends with a RestartAppMessage. Declining leaves the stored language unchanged.
                if (result.IsConfirmed)
                {
                    ShowAnimation();
                    await Task.Delay(500);

                    var confirm = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, LocalizedResources.ApplyChanges);
                    if (confirm)
                    {
                        await Task.Delay(500);
                        // Only the two-letter ISO code is stored, so regional variants of one
                        // language map to the same setting.
                        LanguageSettings.SelectedLanguage = ((ISelectable<System.Globalization.CultureInfo>)result.Result).Id.TwoLetterISOLanguageName;
                        OnPropertyChanged(nameof(SelectedLanguage));
                        HideAnimation();
                        EventAggregator.SendMessage(new RestartAppMessage());
                    }
                }
            }

            HideAnimation();
        }

        private async Task OnShowAppearancePopup()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            var viewModel = new SingleSelectionPopupConfig(LocalizedResources.Settings_Appearance) { WithConfirmation = false };

            // Offers every ThemeEnum value except System, and offers UserSystem only where
            // ThemeHelper reports system dark mode. The current theme is preselected.
            foreach (ThemeEnum item in Enum.GetValues(typeof(ThemeEnum)))
            {
                if (item == ThemeEnum.System)
                {
                    continue;
                }

                if (item == ThemeEnum.UserSystem && !ThemeHelper.HasSystemDarkMode)
                {
                    continue;
                }

                viewModel.Items.Add(new SelectableItem<ThemeEnum>(item, LocalizationHelper.GetAppThemeLocalization(item), false)
                {
                    IsSelected = (AppSettings.CurrentTheme == item),
                });
            }

            var result = await PopupManager.ShowPopupAsync(new SingleSelectionPopup(viewModel));
            if (result.IsConfirmed)
            {
                var theme = ((ISelectable<ThemeEnum>)result.Result).Id;
                // Picking the theme already in use does nothing. Otherwise the theme is stored
                // first, then App.InitTheme is called and SelectedTheme is notified.
                if (AppSettings.CurrentTheme != theme)
                {
                    AppSettings.CurrentTheme = theme;

                    App.InitTheme();

                    OnPropertyChanged(nameof(SelectedTheme));
                }
            }

            // The guard is released here on both the confirmed and the cancelled path.
            InputTransparent = false;
        }

        private async Task OnGoToWidget()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // On iOS, the quick actions page opens only while EventSettings.ShowSleepEvents is on,
            // and an error popup shows otherwise. Other platforms go to the widget page.
            if (DeviceHelper.IsIos)
            {
                if (EventSettings.ShowSleepEvents)
                {
                    await Shell.Current.GoToAsync("QuickActionsSettingsPage");
                }
                else
                {
                    await PopupManager.ShowErrorAsync(LocalizedResources.Settings_QuickActions_EnterWarning);
                }
            }
            else
            {
                await Shell.Current.GoToAsync("WidgetSettingsPage");
            }

            InputTransparent = false;
        }

        public bool IsRuStore => AppFeatureHelper.IsRuStore;

        /// <summary>
        /// These display titles are recomputed from stored settings on each read, which is why the
        /// popups raise change notifications for them after saving.
        /// </summary>
        public string? SelectedLanguage => LocalizationHelper.GetSelectedLanguageTitle(LanguageSettings.SelectedLanguage);

        public string SelectedTheme => LocalizationHelper.GetAppThemeLocalization(AppSettings.CurrentTheme);

        public string CurrentTransparency => LocalizationHelper.GetAppTransparencyTitle(IosSettings.AppTrackingType);

        /// <summary>
        /// The app tracking row is shown only on iOS when VersionHelper.IsEqualOrGreater(14, 4)
        /// holds.
        /// </summary>
        public bool IsAppTrackingVisible => DeviceHelper.IsIos && VersionHelper.IsEqualOrGreater(14, 4);

        #endregion
    }
}
