/*
 * Builds one reminder rule from the user's choices and stores it. Two popup commands fill in the
 * sleep type and the starting point and keep the two consistent with each other. Interval, sleep
 * number and message are bound properties. On save, the command asks for notification permission
 * and turns the choices into a NotificationCondition. It rejects the rule if an equal one already
 * exists; otherwise it stores it, remembers the interval, reschedules through the facade and
 * navigates back. The InputTransparent flag keeps a second tap from starting another popup or save
 * while one is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Notifications.Infrastructure;
using BabySleepTracker.Features.Notifications.Models;
using BabySleepTracker.Features.Popups.Common;
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Notifications.NotificationsEditor;

public sealed class NotificationsEditorViewModel : ViewModelBase
{
    #region Private fields

    /// <summary>
    /// Resolved once from the container and used only after a new rule is stored, to reschedule
    /// reminders for the current child.
    /// </summary>
    private readonly INotificationsFacade _notificationsFacade;

    /// <summary>
    /// Starts at the enum's default value; the popups below are the only code that changes these
    /// two fields.
    /// </summary>
    private NotificationConditionSleepTypeEnum _selectedSleepType;
    private NotificationsStartingPointEnum _selectedSleepPart;

    private TimeSpan _interval;
    private string? _sleepNumber;
    private string? _text;

    #endregion

    #region Ctor

    public NotificationsEditorViewModel()
    {
        _notificationsFacade = DependencyContainer.Current.Resolve<INotificationsFacade>();
    }

    #endregion

    #region Overrides

    public override Task OnAppearingAsync(IDictionary<string, object> navParameters)
    {
        // Prefills the interval with the last value saved, which OnSave writes only after a rule
        // is actually added.
        Interval = TimeSpanHelper.StringToTimeSpan(NotificationsPreferences.Notifications_LastIntervalInput);

        return base.OnAppearingAsync(navParameters);
    }

    #endregion

    #region Commands

    public ICommand ShowSleepTypeCommand => CommandHelper.Create(OnShowSleepType);

    public ICommand ShowSleepPartCommand => CommandHelper.Create(OnShowSleepPart);

    public ICommand SaveCommand => CommandHelper.Create(OnSave);

    private async Task OnShowSleepType()
    {
        // Acts as a reentrancy guard and is cleared at the end of the method once the popup has
        // closed.
        if (InputTransparent) return;
        InputTransparent = true;

        var sleepTypes = new List<NotificationConditionSleepTypeEnum>
        {
            NotificationConditionSleepTypeEnum.DaySleep,
            NotificationConditionSleepTypeEnum.NightSleep
        };

        // The future-sleep option appears only when the planning feature is on.
        if (AppFeatures.WithPlanning)
        {
            sleepTypes.Add(NotificationConditionSleepTypeEnum.FutureSleep);
        }

        var popupConfig = new SingleSelectionPopupConfig(LocalizedResources.SleepType);

        foreach (var sleepType in sleepTypes)
        {
            var localization = L10nHelper.GetNotificationConditionSleepTypeLocalization(sleepType);
            popupConfig.Items.Add(new SelectableItem<NotificationConditionSleepTypeEnum>(sleepType, localization, false));
        }

        var popupResult = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(popupConfig));

        if (popupResult.IsConfirmed)
        {
            // The popup returns the non-generic interface, so the cast recovers the enum id that
            // was stored in the item.
            _selectedSleepType = ((ISelectable<NotificationConditionSleepTypeEnum>)popupResult.Result).Id;

            // Keeps the starting point valid for the type: FutureSleep forces BeforeStart, and
            // switching, for example, from FutureSleep to NightSleep moves BeforeStart to
            // AfterStart while keeping an existing AfterEnd.
            if (_selectedSleepType == NotificationConditionSleepTypeEnum.FutureSleep)
            {
                _selectedSleepPart = NotificationsStartingPointEnum.BeforeStart;
            }
            else if (_selectedSleepPart == NotificationsStartingPointEnum.BeforeStart)
            {
                _selectedSleepPart = NotificationsStartingPointEnum.AfterStart;
            }

            // These properties are computed and have no setters, so the view is told to re-read
            // them here.
            OnPropertyChanged(nameof(SleepTypeString));
            OnPropertyChanged(nameof(SleepStartingPointString));
            OnPropertyChanged(nameof(IsSleepNumberVisible));
        }

        InputTransparent = false;
    }

    private async Task OnShowSleepPart()
    {
        if (InputTransparent) return;
        InputTransparent = true;

        var sleepParts = new List<NotificationsStartingPointEnum>();

        // Offers only the starting points allowed for the current type, which is the same rule the
        // sleep-type popup enforces.
        if (_selectedSleepType == NotificationConditionSleepTypeEnum.FutureSleep)
        {
            sleepParts.Add(NotificationsStartingPointEnum.BeforeStart);
        }
        else
        {
            sleepParts.Add(NotificationsStartingPointEnum.AfterStart);
            sleepParts.Add(NotificationsStartingPointEnum.AfterEnd);
        }

        var popupConfig = new SingleSelectionPopupConfig(LocalizedResources.Notifications_StartingPoint);

        foreach (var sleepPart in sleepParts)
        {
            var localization = L10nHelper.GetNotificationStartingPointLocalization(sleepPart);
            popupConfig.Items.Add(new SelectableItem<NotificationsStartingPointEnum>(sleepPart, localization, false));
        }

        var popupResult = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(popupConfig));

        if (popupResult.IsConfirmed)
        {
            _selectedSleepPart = ((ISelectable<NotificationsStartingPointEnum>)popupResult.Result).Id;

            OnPropertyChanged(nameof(SleepStartingPointString));
        }

        InputTransparent = false;
    }

    private async Task OnSave()
    {
        // Bails out while a popup command holds the guard.
        if (InputTransparent) return;

        if (AppFeatures.IsFreeVersion)
        {
            ToastHelper.ShowWarning(LocalizedResources.AppFeature_NotAvailableInFreeVersion);
        }

        ShowAnimation();

        // Nothing is stored unless permission is granted; if it is denied, only the permission
        // popup is shown.
        var isPermissionGranted = await PermissionHelper.CheckAndRequestNotificationsAsync();

        if (isPermissionGranted)
        {
            var newCondition = new NotificationCondition
            {
                SleepTime = (int)_selectedSleepType,
                StartingPoint = (int)_selectedSleepPart
            };

            // A number is kept only for non-future types and only if it parses: "3" gives 3, while
            // "abc" or blank leaves SleepNumber null.
            if (_selectedSleepType != NotificationConditionSleepTypeEnum.FutureSleep
                && !string.IsNullOrWhiteSpace(SleepNumber)
                && int.TryParse(SleepNumber, out var sleepNumber))
            {
                newCondition.SleepNumber = sleepNumber;
            }

            // Stored as text, so duplicate detection compares the formatted strings rather than
            // TimeSpan values.
            newCondition.Interval = TimeSpanHelper.TimeSpanToString(Interval);
            newCondition.Text = Text;

            // The equality check ignores Text, so a rule that differs from an existing one only in
            // its message counts as a duplicate.
            var isContains = NotificationConditionsHelper.Get()
                .Any(x => x.IsEqualsForEditor(newCondition));

            if (!isContains)
            {
                NotificationConditionsHelper.AddCondition(newCondition);

                NotificationsPreferences.Notifications_LastIntervalInput = TimeSpanHelper.TimeSpanToString(Interval);

                // Reschedules through the path that matches the rule's kind, using the cached
                // child's SyncId.
                if (_selectedSleepType != NotificationConditionSleepTypeEnum.FutureSleep)
                {
                    await _notificationsFacade.ProcessRegularSleepAsync(ChildrenRepository.Cache.SyncId);
                }
                else
                {
                    await _notificationsFacade.ProcessFutureSleepAsync(ChildrenRepository.Cache.SyncId);
                }

                await Task.Delay(500);

                // Marks the list page to reload before returning to it, so the new rule shows up.
                NavigationHelper.Add("NotificationsListPage", NeedRefreshDataKey);

                await Shell.Current.GoBack();
            }
            else
            {
                await PopupManager.ShowErrorAsync(LocalizedResources.Notifications_Validation_Error0);
            }
        }
        else
        {
            await PopupManager.ShowNoPermissionPopupAsync(LocalizedResources.AllowNotifications_Permission);
        }

        // Reached on every outcome of the permission and duplicate checks, so the animation
        // started above is always hidden.
        HideAnimation();
    }

    #endregion

    #region Public properties

    public string SleepTypeString => L10nHelper.GetNotificationConditionSleepTypeLocalization(_selectedSleepType);
    public string SleepStartingPointString => L10nHelper.GetNotificationStartingPointLocalization(_selectedSleepPart);
    /// <summary>
    /// Hides the sleep-number input for FutureSleep, matching OnSave, which ignores the number in
    /// that case.
    /// </summary>
    public bool IsSleepNumberVisible => _selectedSleepType != NotificationConditionSleepTypeEnum.FutureSleep;

    public TimeSpan Interval
    {
        get => _interval;
        set => SetProperty(ref _interval, value);
    }

    public string? SleepNumber
    {
        get => _sleepNumber;
        set => SetProperty(ref _sleepNumber, value);
    }

    public string? Text
    {
        get => _text;
        set => SetProperty(ref _text, value);
    }

    #endregion
}
