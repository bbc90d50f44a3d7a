/*
 * Edits a planned future sleep, either a new one or one passed in through navigation, by holding
 * its start date, time of day, time-zone offset and optional sleep place. OnAppearingAsync fills
 * these from the passed plan, or from defaults of one hour from now, the selected time zone and
 * the default place. The commands open popups that change the place or offset. On save the start
 * is checked in three steps: it must be in the future, no later than tomorrow's date, and not
 * equal to an existing planned start. It is then written, the sleep list is flagged for refresh,
 * the widget is notified and the editor closes. InputTransparent works as a guard against repeated
 * taps while a popup is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto.Planning;
using BabySleepTracker.Data.Repositories.Planning;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Models.Messages.Widget;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Sleeps.FutureSleepEditor
{
    public sealed class FutureSleepEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Zero means a new plan; this value is written back as DbId, so AddOrUpdate can tell an
        /// insert from an update.
        /// </summary>
        private int _sleepId;
        private readonly ISleepPlaceRepository _sleepPlaceRepository;
        private readonly ISleepPlaceService _sleepPlaceService;
        private readonly IPlanningSleepRepository _planningSleepRepository;
        private TimeSpan _time;
        private DateTime _date;
        private TimeSpan _offset;
        private SelectableItem<int> _sleepPlace;

        /// <summary>
        /// Reads the plan to edit from the navigation parameters. If there is none, a fresh dto is
        /// used, which takes the new-plan path when its DbId is zero.
        /// </summary>
        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            var sleepToEdit = ParseNavParameters<PlanningSleepDto>(navParameters, FutureSleepEditorPage.SleepToEditKey);

            if (sleepToEdit == null)
            {
                sleepToEdit = new PlanningSleepDto();
            }

            _sleepId = sleepToEdit.DbId;

            if (_sleepId == 0)
            {
                // The default start is one hour ahead, so it passes the future check. For example,
                // at 23:30 this gives 00:30 and moves Date to tomorrow.
                _time = NodaTimeHelper.Now.AddHours(1).TimeOfDay;
                _date = NodaTimeHelper.Now.AddHours(1).Date;
                this.Offset = TimeZoneHelper.SelectedTimeZone;
                // Runs the default-place lookup on a background thread. The id is only used if the
                // in-memory cache still holds that place; otherwise SleepPlace stays null and the
                // "select" text is shown.
                var defaultPlaceId = await Task.Run(() => _sleepPlaceService.GetDefaultSleepPlace());

                if (defaultPlaceId.HasValue && InMemoryCache.Places.TryGetValue(defaultPlaceId.Value, out var sleepPlace))
                {
                    this.SleepPlace = new SelectableItem<int>(sleepPlace.DbId, sleepPlace.Header);
                }
            }
            else
            {
                _time = sleepToEdit.Start.TimeOfDay;
                _date = sleepToEdit.Start.Date;

                if (sleepToEdit.PlaceId.HasValue && InMemoryCache.Places.TryGetValue(sleepToEdit.PlaceId.Value, out var sleepPlace))
                {
                    this.SleepPlace = new SelectableItem<int>(sleepPlace.DbId, sleepPlace.Header);
                }
                this.Offset = sleepToEdit.StartOffset;
            }

            // Time and Date were set through their fields rather than their setters, so their
            // change notifications are raised here.
            OnPropertyChanged(nameof(Time));
            OnPropertyChanged(nameof(Date));
        }

        public bool WithTimeZones => TimeZoneSettings.TimeZone_EnabledInEditors;

        /// <summary>
        /// Sets a default start before OnAppearingAsync runs and resolves the repositories and
        /// service from the container.
        /// </summary>
        public FutureSleepEditorViewModel()
        {
            _time = NodaTimeHelper.Now.AddHours(1).TimeOfDay;
            _date = NodaTimeHelper.Now.AddHours(1).Date;

            _sleepPlaceRepository = DependencyContainer.Current.Resolve<ISleepPlaceRepository>();
            _sleepPlaceService = DependencyContainer.Current.Resolve<ISleepPlaceService>();
            _planningSleepRepository = DependencyContainer.Current.Resolve<IPlanningSleepRepository>();
        }

        public ICommand SaveCommand => CommandHelper.Create(OnSave);
        public ICommand SelectSleepPlaceCommand => CommandHelper.Create(OnSelectSleepPlace);
        public ICommand ShowStartOffsetPopupCommand => CommandHelper.Create(OnShowStartOffsetPopup);

        public TimeSpan Time
        {
            get => _time;
            set => SetProperty(ref _time, value);
        }

        public DateTime Date
        {
            get => _date;
            set => SetProperty(ref _date, value);
        }

        public TimeSpan Offset
        {
            get => _offset;
            set => SetProperty(ref _offset, value);
        }

        /// <summary>
        /// Tomorrow's date is the upper bound for the date picker, which matches the check in
        /// Validation2.
        /// </summary>
        public DateTime MaximumDate => NodaTimeHelper.Today.AddDays(1);

        public SelectableItem<int> SleepPlace
        {
            get => _sleepPlace;
            // SleepPlaceString is derived from this value, so its change is raised as well.
            private set
            {
                SetProperty(ref _sleepPlace, value);
                OnPropertyChanged(nameof(SleepPlaceString));
            }
        }

        public string SleepPlaceString => SleepPlace?.Text ?? LocalizedResources.Select_Verb;

        private async Task OnSelectSleepPlace()
        {
            // A second tap while the popup is still open returns at once.
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            // Lists cached places in their Order, with the current one marked as selected.
            var places = InMemoryCache.Places.Values
                .OrderBy(x=>x.Order)
                .Select(x => new SelectableItem<int>(x.DbId, x.Header) { IsSelected = x.DbId == SleepPlace?.Id })
                .ToArray();

            var result = await PopupManager.ShowPopupAsync<ISelectable>(
                new SingleSelectionPopup(
                    new SingleSelectionPopupConfig(LocalizedResources.Common_SleepPlace)
                    {
                        Items = places,
                        CanBeNull = true
                    })
            );

            // Dismissing the popup keeps the current place. Confirming with no item, which
            // CanBeNull allows, clears it.
            if (!result.IsDismissed)
            {
                var selected = (ISelectable<int>)result.Result;
                this.SleepPlace = selected != null ? new SelectableItem<int>(selected.Id, selected.Text) : null;
            }

            InputTransparent = false;
        }

        private async Task OnSave()
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            // The checks run in order, and only the first failure is shown.
            var validationString = GetValidationMessage();

            if (!string.IsNullOrEmpty(validationString))
            {
                await PopupManager.ShowErrorAsync(validationString);

                HideAnimation();
                return;
            }

            // The validations test the unrounded Date plus Time, while the saved Start goes
            // through DateHelper.RoundDate.
            var newItem = new PlanningSleepDto
            {
                DbId = _sleepId,
                Start = DateHelper.RoundDate(Date.Add(Time)),
                StartOffset = Offset,
                ChildId = AppSettings.SelectedChildId,
                PlaceId = SleepPlace?.Id
            };

            await Task.Run(() => _planningSleepRepository.AddOrUpdate(newItem));

            // Marks the sleep list page to reload its data, then asks the widget to update before
            // the editor closes.
            NavigationHelper.Add(nameof(Pages.SleepListPage), NeedRefreshDataKey);
            EventAggregator.SendMessage(new UpdateSleepWidgetMessage());

            CloseCommand.Execute(null);

            HideAnimation();
        }

        private async Task OnShowStartOffsetPopup()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            var result = await PopupManager.ShowTimeZonePopupAsync(Offset);

            // Only a confirmed choice replaces the offset; its Id carries the TimeSpan.
            if (result.IsConfirmed)
            {
                Offset = ((ISelectable<TimeSpan>)result.Result).Id;
            }

            InputTransparent = false;
        }

        private string GetValidationMessage()
        {
            var validationMessage = Validation1();

            if (string.IsNullOrEmpty(validationMessage))
                validationMessage = Validation2();

            if (string.IsNullOrEmpty(validationMessage))
                validationMessage = Validation3();

            return validationMessage;
        }

        private string Validation1()
        {
            var validationMessage = string.Empty;

            // A start equal to now also fails. For example, with today's date, Time 14:00 and now
            // 14:05, the first error is returned.
            if (Date.Add(Time) <= NodaTimeHelper.Now)
            {
                validationMessage = LocalizedResources.SleepPlanning_Validation_Error1;
            }

            return validationMessage;
        }

        private string Validation2()
        {
            var validationMessage = string.Empty;

            var sleepStart = Date.Add(Time);

            // Only the calendar date is compared. If today is the 10th, a start on the 11th at
            // 23:59 passes, and one on the 12th at 00:00 fails.
            if (sleepStart.Date > NodaTimeHelper.Today.AddDays(1))
            {
                validationMessage = LocalizedResources.SleepPlanning_Validation_Error2;
            }

            return validationMessage;
        }

        private string Validation3()
        {
            var validationMessage = string.Empty;
            var start = Date.Add(Time);

            // Scans every record returned by All() on the calling thread for an exactly equal
            // Start. The offset and child are not compared.
            var existed = _planningSleepRepository.All().FirstOrDefault(x => x.Start == start && x.DbId != _sleepId);

            if (existed != null)
            {
                validationMessage = LocalizedResources.SleepPlanning_Validation_Error3;
            }

            return validationMessage;
        }
    }
}
