/*
 * View model for the settings root page: it exposes commands that open sub-settings pages, the
 * system settings screen, or selection popups for language and theme. It also exposes properties
 * that read straight from static preference and helper classes. OnAppearingAsync refreshes the
 * tracking-permission status and re-raises notifications for the time-format and daytime values.
 * The popup and widget handlers use InputTransparent as a guard: while it is true, a repeated tap
 * returns at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Infrastructure.Permissions;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.EventAggregator;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Settings.SettingsRoot;

public partial class SettingsRootPage : PageWithBanner { }

public sealed class SettingsRootViewModel : ViewModelBase
{
    private PermissionStatus _currentAppTracking;

    /// <summary>
    /// Runs every time the page appears, so values changed on other pages are re-read when the user
    /// returns.
    /// </summary>
    public override async Task OnAppearingAsync(IDictionary<string, object?> navParameters)
    {
        // The status is checked only on iOS 14.4 or later; elsewhere CurrentTransparency keeps its
        // default value.
        if (IsAppTrackingVisible)
            CurrentTransparency = await DependencyService.Get<IAppTransparencyPermission>().CheckStatusAsync();

        // These getters read static helpers without raising notifications themselves, so bindings
        // only pick up changes made elsewhere through these calls.
        OnPropertyChanged(nameof(Is24Hours));
        OnPropertyChanged(nameof(DayTimeStart));
        OnPropertyChanged(nameof(DayTimeEnd));
    }

    /// <summary>
    /// Each command is built by an expression-bodied getter, so every read of the property returns
    /// a new command instance.
    /// </summary>
    public ICommand GoToDateAndTimeSettingsCommand
        => CommandHelper.Create(() => NavigateTo("DateTimeSettingsPage"));

    public ICommand ShowLanguagePopupCommand
        => CommandHelper.Create(OnShowLanguagePopup);

    public ICommand ShowAppearancePopupCommand
        => CommandHelper.Create(OnShowAppearancePopup);

    /// <summary>
    /// Opens the app's page in the system settings, where the tracking permission is changed.
    /// </summary>
    public ICommand GoToAppTrackingSettingsCommand
        => CommandHelper.Create(AppInfo.ShowSettingsUI);

    public ICommand GoToSleepSettingsCommand
        => CommandHelper.Create(() => NavigateTo("SleepSettingsPage"));

    public ICommand GoToStatsSettingsCommand
        => CommandHelper.Create(() => NavigateTo("SettingsShortReviewPage"));

    public ICommand GoToEventSettingsCommand
        => CommandHelper.Create(() => NavigateTo("EventSettingsPage"));

    public ICommand GoToNormsSettingsCommand
        => CommandHelper.Create(() => NavigateTo("SettingsNormsPage"));

    public ICommand GoToPlacesSettingsCommand
        => CommandHelper.Create(() => NavigateTo("SettingsPlacesPage"));

    public ICommand GoToTagsSettingsCommand
        => CommandHelper.Create(() => NavigateTo("TagsListPage"));

    public ICommand GoToChartSettingsCommand
        => CommandHelper.Create(() => NavigateTo("ChartSettingsPage"));

    public ICommand GoToWidgetSettingsCommand
        => CommandHelper.Create(OnGoToWidget);

    public ICommand GoToLogCommand => CommandHelper.Create(() => NavigateTo("SettingsLogPage"));

    public bool Is24Hours => I18nHelper.Is24Hours;

    public string SelectedLanguage
        => L10nHelper.GetSelectedLanguageTitle(LanguagePreferences.SelectedLanguage);

    public string SelectedTheme
        => L10nHelper.GetAppThemeLocalization(AppPreferences.CurrentTheme);

    public PermissionStatus CurrentTransparency
    {
        get => _currentAppTracking;
        private set => SetProperty(ref _currentAppTracking, value);
    }

    /// <summary>
    /// True only on iOS at version 14.4 or higher, matching the check in OnAppearingAsync.
    /// </summary>
    public bool IsAppTrackingVisible
        => DeviceHelper.IsIos && VersionHelper.IsEqualOrGreater(14, 4);

    /// <summary>
    /// The setter stores the value as given in DayTimeHelper and then notifies bindings, because
    /// the helper does not raise property changes.
    /// </summary>
    public TimeSpan DayTimeStart
    {
        get => DayTimeHelper.DayTimeStart;
        set
        {
            DayTimeHelper.DayTimeStart = value;
            OnPropertyChanged(nameof(DayTimeStart));
        }
    }

    public TimeSpan DayTimeEnd
    {
        get => DayTimeHelper.DayTimeEnd;
        set
        {
            DayTimeHelper.DayTimeEnd = value;
            OnPropertyChanged(nameof(DayTimeEnd));
        }
    }

    private async Task OnShowLanguagePopup()
    {
        // Guard against a second tap while this handler is still running.
        if (InputTransparent)
            return;

        InputTransparent = true;

        // On iOS the language is changed through the system settings screen instead of the in-app
        // popup.
        if (DeviceHelper.IsIos)
            AppInfo.ShowSettingsUI();
        else
        {
            var popupSingleSelection = new SingleSelectionPopupConfig(LocalizedResources.Settings_Language);
            // One item per app culture, labelled with its native name; the item whose two-letter
            // code equals the stored preference is preselected, for example a stored "de" marks
            // the German culture.
            popupSingleSelection.Items.AddRange(L10nHelper.GetCulturesForApp()
                .Select(x => new SelectableItem<CultureInfo>(x, x.NativeName)
                {
                    IsSelected = x.TwoLetterISOLanguageName == LanguagePreferences.SelectedLanguage
                }));

            var result = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(popupSingleSelection));
            if (result.IsConfirmed)
            {
                ShowAnimation();

                await Task.Delay(500);

                // A second confirmation is required, because applying the language sends a restart
                // message.
                var res = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning,
                    LocalizedResources.ApplyChanges);
                if (res)
                {
                    await Task.Delay(500);

                    // Only the two-letter ISO code of the chosen culture is stored, for example
                    // "fr" for a French culture.
                    LanguagePreferences.SelectedLanguage = ((SelectableItem<CultureInfo>) result.Result).Id
                        .TwoLetterISOLanguageName;

                    OnPropertyChanged(nameof(SelectedLanguage));

                    HideAnimation();

                    // Reached only after both the popup and the confirmation are accepted;
                    // cancelling either one leaves the preference unchanged.
                    EventAggregator.SendMessage(new RestartAppMessage());
                }
            }
        }
        // Runs on every path through the handler, including the iOS branch and after the restart
        // message.
        HideAnimation();
    }

    private async Task OnShowAppearancePopup()
    {
        if (InputTransparent)
            return;

        InputTransparent = true;

        var popupConfig = new SingleSelectionPopupConfig(LocalizedResources.Settings_Appearance);
        // Manual is never offered, and Auto is listed only when the system supports dark mode.
        foreach (ThemeEnum item in Enum.GetValues(typeof(ThemeEnum)))
        {
            if(item == ThemeEnum.Manual)
                continue;

            if (item == ThemeEnum.Auto && !ThemeHelper.HasSystemDarkMode)
                continue;

            popupConfig.Items.Add(new SelectableItem<ThemeEnum>(item, L10nHelper.GetAppThemeLocalization(item))
            {
                IsSelected = AppPreferences.CurrentTheme == item
            });
        }

        var result = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(popupConfig));
        // The theme is applied only when the popup is confirmed and the choice differs, so
        // choosing the current theme again does nothing.
        if (result.IsConfirmed && AppPreferences.CurrentTheme != ((SelectableItem<ThemeEnum>) result.Result).Id)
        {
            // The preference is written before App.InitTheme runs.
            AppPreferences.CurrentTheme = ((SelectableItem<ThemeEnum>) result.Result).Id;
            App.InitTheme();

            OnPropertyChanged(nameof(SelectedTheme));
        }

        // The guard is released whether or not the popup was confirmed.
        InputTransparent = false;
    }

    private async Task OnGoToWidget()
    {
        if (InputTransparent)
            return;

        // The guard stays set until navigation completes, so repeated taps cannot push the widget
        // page twice.
        InputTransparent = true;
        await Shell.Current.GoToAsync("SettingsWidgetPage");
        InputTransparent = false;
    }
}
