/*
 * Backs the screen that creates or edits one sleep record for the current child. It loads a sleep
 * passed in navigation, or starts a blank one, and exposes start and end date, time and UTC offset
 * fields for binding. It writes the result back through the sleep facade. OnAppearingAsync runs
 * InitAsync on first appearance or when the refresh key is passed, and InitAsync fills backing
 * fields directly so the end-field defaulting in the EndTime and EndDate setters does not fire on
 * loaded values. After a save or a removal, the list, event, stats and notifications pages are
 * flagged to reload, the widget is told to update, and the page navigates back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Features.Popups.Cell;
using BabySleepTracker.Features.Sleeps.Infrastructure;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Common.EventAggregator;
using BabySleepTracker.Models.Common.EventAggregator.Widget;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Sleeps.SleepEditor
{
    public sealed class SleepEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Snapshot of the sleep being edited, replaced by a clone in InitAsync. Its IsNew decides
        /// between adding and updating, its DbId goes to validation, and the remove command deletes
        /// it.
        /// </summary>
        private SleepDto _original = new SleepDto();

        /// <summary>
        /// Reads the preference each time it is queried instead of storing it.
        /// </summary>
        public bool WithTimeZones => DateAndTimePreferences.TimeZone_EnabledInEditors;

        #region Services

        /// <summary>
        /// Resolved once from the dependency container when the view model is constructed.
        /// </summary>
        private readonly ISleepFacade _sleepFacade = DependencyContainer.Current.Resolve<ISleepFacade>();
        private readonly ISleepPlaceFacade _sleepPlaceFacade = DependencyContainer.Current.Resolve<ISleepPlaceFacade>();
        private readonly ICacheService _cacheService = DependencyContainer.Current.Resolve<ICacheService>();

        #endregion

        #region Properties

        /// <summary>
        /// Set only while OnResetEndTime clears both end fields. The EndTime and EndDate setters
        /// check it so that clearing one field does not make the other fill itself with a default.
        /// </summary>
        private bool _isResetting;

        private TimeSpan _startTime;

        public TimeSpan StartTime
        {
            get => _startTime;
            set
            {
                SetProperty(ref _startTime, value);
                // DefaultEndTime is derived from StartTime, so its change is raised too.
                OnPropertyChanged(nameof(DefaultEndTime));
            }
        }

        private DateTime _startDate;

        public DateTime StartDate
        {
            get => _startDate;
            set
            {
                SetProperty(ref _startDate, value);
                // DefaultEndDate is derived from StartDate, so its change is raised too.
                OnPropertyChanged(nameof(DefaultEndDate));
            }
        }

        private TimeSpan _startOffset;

        public TimeSpan StartOffset
        {
            get => _startOffset;
            set => SetProperty(ref _startOffset, value);
        }


        private TimeSpan? _endTime;

        public TimeSpan? EndTime
        {
            get => _endTime;
            set
            {
                SetProperty(ref _endTime, value);

                // Defaulting below only runs once IsInitCompleted is set, so values written during
                // the first initialization are never altered here.
                if (!IsInitCompleted)
                    return;

                // When an end time is picked with no end date, the date is derived from the start
                // date. An end time earlier than the start time is taken to cross midnight and
                // moves to the next day, but only when the start date is before today, and the
                // result is capped at today. Example: start 22:00 yesterday with end 06:00 gives
                // today; start 22:00 today with end 06:00 stays today.
                if (_endDate == null && !_isResetting)
                {
                    var endDateTime = StartDate.Date;
                    if (EndTime < StartTime && endDateTime.Date < NodaTimeHelper.Today)
                        endDateTime = endDateTime.AddDays(1);

                    if (endDateTime > NodaTimeHelper.Today)
                        endDateTime = NodaTimeHelper.Today;

                    // Written to the backing field so the EndDate setter and its own defaulting of
                    // the end time do not run; the change is announced by hand.
                    _endDate = endDateTime.Date;
                    OnPropertyChanged(nameof(EndDate));
                }
            }
        }

        private DateTime? _endDate;

        public DateTime? EndDate
        {
            get => _endDate;
            set
            {
                SetProperty(ref _endDate, value);

                if (!IsInitCompleted)
                    return;

                // Mirror of the EndTime setter: when only the date is picked, the end time
                // defaults to start plus 30 minutes, but not past the current time of day when
                // the end date is today.
                // Example: start 10:00 gives 10:30, unless it is now 10:20, which gives 10:20.
                if (_endTime == null && !_isResetting)
                {
                    // The addition can pass 24h (start 23:45 gives 1.00:15:00). Only the clamp to
                    // the current time of day bounds it, and only when the end date is today.
                    var time = StartTime.Add(TimeSpan.FromMinutes(30));
                    if (_endDate?.Date == NodaTimeHelper.Today && time > NodaTimeHelper.Now.TimeOfDay)
                        time = NodaTimeHelper.Now.TimeOfDay;

                    // Written to the backing field so the end-date derivation in the EndTime
                    // setter does not run.
                    _endTime = time;
                    OnPropertyChanged(nameof(EndTime));
                }
            }
        }

        private TimeSpan _endOffset;

        public TimeSpan EndOffset
        {
            get => _endOffset;
            set => SetProperty(ref _endOffset, value);
        }

        /// <summary>
        /// Start plus 30 minutes, clamped to the current time of day when the date selected in the
        /// cache service is today. Example: start 09:50 with now at 10:05 on that day gives 10:05
        /// instead of 10:20. Unlike the EndDate setter, this checks the cached selected date, not
        /// the end date.
        /// </summary>
        public TimeSpan DefaultEndTime
        {
            get
            {
                var defaultTime = StartTime.Add(TimeSpan.FromMinutes(30));
                if (_cacheService.SelectedDate.Date == NodaTimeHelper.Today && defaultTime > NodaTimeHelper.Now.TimeOfDay)
                    return NodaTimeHelper.Now.TimeOfDay;

                return StartTime.Add(TimeSpan.FromMinutes(30));
            }
        }

        public DateTime DefaultEndDate
        {
            get
            {
                // Adding 30 minutes moves to the next day only when StartDate carries a time of
                // 23:30 or later, as it can when loaded from an existing sleep's start. The date
                // is capped at today.
                var date = StartDate.AddMinutes(30).Date;
                return date <= NodaTimeHelper.Today ? date : NodaTimeHelper.Today;
            }
        }

        /// <summary>
        /// Picker bounds: no date before the current child's birthday and none after today.
        /// </summary>
        public DateTime MinimumDate => ChildrenRepository.Cache.Birthday;
        public DateTime MaximumDate => NodaTimeHelper.Today;

        private bool _isNight;

        public bool IsNight
        {
            get => _isNight;
            set => SetProperty(ref _isNight, value);
        }

        private string _comment;

        public string Comment
        {
            get => _comment;
            set => SetProperty(ref _comment, value);
        }

        private SelectableItem<string> _firstSleepPlace;

        public SelectableItem<string> FirstSleepPlace
        {
            get => _firstSleepPlace;
            private set
            {
                SetProperty(ref _firstSleepPlace, value);
                OnPropertyChanged(nameof(FirstSleepPlaceText));
            }
        }

        /// <summary>
        /// Empty text when no place is chosen.
        /// </summary>
        public string FirstSleepPlaceText => FirstSleepPlace?.Text ?? string.Empty;

        private SelectableItem<string> _secondSleepPlace;

        public SelectableItem<string> SecondSleepPlace
        {
            get => _secondSleepPlace;
            set
            {
                SetProperty(ref _secondSleepPlace, value);
                OnPropertyChanged(nameof(SecondSleepPlaceText));
            }
        }

        public string SecondSleepPlaceText => SecondSleepPlace?.Text ?? string.Empty;

        /// <summary>
        /// Tags attached to the sleep; each item's TapCommand removes it from this collection.
        /// </summary>
        public ObservableRangeCollection<SelectableCellWithColorItem> SelectedTags { get; } = new ObservableRangeCollection<SelectableCellWithColorItem>();

        private string _pageTitle;

        public string PageTitle
        {
            get => _pageTitle;
            private set => SetProperty(ref _pageTitle, value);
        }

        #endregion

        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            // Initialization runs on first appearance or when the refresh key was queued for this
            // page; otherwise the current edits are kept as they are.
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                ShowAnimation();

                try
                {
                    await InitAsync(navParameters);
                }
                catch (Exception ex)
                {
                    // A failed load is only logged. The animation still stops and IsInitCompleted
                    // is still set, leaving whatever fields were filled before the error.
                    LogService.Current.Error(ex);
                }

                HideAnimation();
                IsInitCompleted = true;
            }
        }

        #region Commands

        public ICommand RemoveSleepCommand => CommandHelper.Create(OnRemoveSleep);
        private async Task OnRemoveSleep()
        {
            // Ignored while a popup command holds the InputTransparent guard.
            if (InputTransparent)
                return;

            ShowAnimation();
            var start = TimeSpanHelper.ToSumString(StartTime);
            // An ongoing sleep has no end time, so the confirmation text shows the current time of
            // day as its end.
            var end = TimeSpanHelper.ToSumString(EndTime ?? NodaTimeHelper.Now.TimeOfDay);
            var sleepPeriod = $"{start} - {end}";
            var result = await PopupManager.ShowConfirmationAsync(LocalizedResources.Remove_Verb,
                string.Format(LocalizedResources.SleepList_RemoveSleep_Confirmation, sleepPeriod));
            if (result)
            {
                // Deletes the record as it was loaded, not the edited values.
                await _sleepFacade.RemoveSleepAsync(_original);
                // Queues NeedRefreshDataKey for each of the four pages, the same key this page's
                // OnAppearingAsync reacts to.
                NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
                NavigationHelper.Add("EventListPage", NeedRefreshDataKey);
                NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
                NavigationHelper.Add("NotificationsListPage", NeedRefreshDataKey);
                EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
                await Shell.Current.GoBack();
            }

            // Runs on both the confirm and the cancel path.
            HideAnimation();
        }

        public ICommand SaveCommand => CommandHelper.Create(OnSave);
        private async Task OnSave()
        {
            // Validation errors stop the save and are shown as a popup; a null or empty message
            // means the values passed.
            var errorMessage = Validate();
            if (!string.IsNullOrEmpty(errorMessage))
            {
                await PopupManager.ShowErrorAsync(errorMessage);
                return;
            }

            // Only for new sleeps: if the day or night flag disagrees with what the start time
            // suggests, the user must confirm, and declining cancels the save. Edits of existing
            // sleeps skip this check.
            if (_original.IsNew && !DayTimeHelper.IsNightTime(StartTime).Equals(IsNight))
            {
                var message = DayTimeHelper.IsNightTime(StartTime)
                    ? LocalizedResources.SleepEditor_Validation_DaySleepNightTime
                    : LocalizedResources.SleepEditor_Validation_NightSleepDayTime;

                if (!await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, message))
                {
                    return;
                }
            }

            if (_original.IsNew)
            {
                await SaveNewSleepAsync();
            }
            else
            {
                await SaveUpdatedSleepAsync();
            }

            // Same refresh flags and widget update as after removal, plus an offer to enable the
            // widget, before returning.
            NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
            NavigationHelper.Add("EventListPage", NeedRefreshDataKey);
            NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
            NavigationHelper.Add("NotificationsListPage", NeedRefreshDataKey);
            EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
            await WidgetHelper.SuggestEnableWidgetAsync();
            await Shell.Current.GoBack();
        }

        private async Task SaveNewSleepAsync()
        {
            // The local start is combined from the separate date and time fields, passed through
            // TrimSeconds and converted with the chosen start offset.
            var startDateTime = StartDate.Date.Add(StartTime).TrimSeconds();
            var sleepDto = new SleepDto
            {
                ChildId = ChildrenRepository.Cache.DbId,
                ChildIdForSync = ChildrenRepository.Cache.SyncId,
                Start = TimeZoneHelper.FromLocal(startDateTime, StartOffset),
                Comment = Comment,
                IsNight = IsNight
            };

            // An end is stored only when the start is not later than now and both end date and end
            // time are set; otherwise the sleep is saved without an end.
            if (startDateTime <= NodaTimeHelper.Now)
            {
                if (EndTime.HasValue && EndDate.HasValue)
                {
                    var endDateTime = EndDate.Value.Date.Add(EndTime.Value);
                    sleepDto.End = TimeZoneHelper.FromLocal(endDateTime.TrimSeconds(), EndOffset);
                }
            }

            if (AppFeatures.WithPlaces)
            {
                // Places keep their order: the first place is added before the second.
                if (FirstSleepPlace != null)
                {
                    sleepDto.Places.Add(FirstSleepPlace.Id);
                }
                if (SecondSleepPlace != null)
                {
                    sleepDto.Places.Add(SecondSleepPlace.Id);
                }
            }
            if (AppFeatures.WithTags)
            {
                // Tags are stored by their SyncId.
                sleepDto.Tags.AddRange(SelectedTags.Select(x => x.SyncId));
            }

            await _sleepFacade.AddSleepAsync(sleepDto);
        }

        /// <summary>
        /// Builds the same kind of record as SaveNewSleepAsync but carries the original DbId, and
        /// hands it to the facade's update call.
        /// </summary>
        private async Task SaveUpdatedSleepAsync()
        {
            var startDateTime = StartDate.Date.Add(StartTime);
            var sleepDto = new SleepDto
            {
                DbId = _original.DbId,
                ChildId = ChildrenRepository.Cache.DbId,
                ChildIdForSync = ChildrenRepository.Cache.SyncId,
                Start = TimeZoneHelper.FromLocal(startDateTime, StartOffset),
                Comment = Comment,
                IsNight = IsNight
            };

            if (startDateTime <= NodaTimeHelper.Now)
            {
                if (EndTime.HasValue && EndDate.HasValue)
                {
                    var endDateTime = EndDate.Value.Date.Add(EndTime.Value);
                    sleepDto.End = TimeZoneHelper.FromLocal(endDateTime.TrimSeconds(), EndOffset);
                }
            }

            if (AppFeatures.WithPlaces)
            {
                if (FirstSleepPlace != null)
                {
                    sleepDto.Places.Add(FirstSleepPlace.Id);
                }
                if (SecondSleepPlace != null)
                {
                    sleepDto.Places.Add(SecondSleepPlace.Id);
                }
            }
            if (AppFeatures.WithTags)
            {
                sleepDto.Tags.AddRange(SelectedTags.Select(x => x.SyncId));
            }

            await _sleepFacade.UpdateSleepAsync(sleepDto);
        }

        public ICommand SelectSleepTimeCommand => CommandHelper.Create(OnSelectSleepTime);
        private void OnSelectSleepTime()
        {
            // Toggles between night and day sleep; OnSave compares this flag with the start time
            // for new sleeps.
            IsNight = !IsNight;
        }

        public ICommand SelectFirstPlaceCommand => CommandHelper.Create(OnSelectFirstPlace);
        private async Task OnSelectFirstPlace()
        {
            if (InputTransparent)
                return;

            // Held until the popup returns, so repeated taps cannot open a second popup.
            InputTransparent = true;

            var (isSuccess, result) = await PopupManager.ShowPlacesPopupAsync(FirstSleepPlace?.Id);
            if (isSuccess)
            {
                // An empty result or an id not found in the place cache clears the first place.
                if (!string.IsNullOrEmpty(result) && PlaceRepository.Cache.TryGetValue(result, out var item))
                {
                    FirstSleepPlace = new SelectableItem<string>(item.SyncId, item.Text);
                }
                else
                {
                    FirstSleepPlace = null;
                }

                // Keeps the two places distinct: picking for the first slot the place held by the
                // second drops the second. When both are null the assignment changes nothing.
                if (FirstSleepPlace?.Id == SecondSleepPlace?.Id)
                {
                    SecondSleepPlace = null;
                }
            }

            InputTransparent = false;
        }

        public ICommand SelectSecondPlaceCommand => CommandHelper.Create(OnSelectSecondPlace);
        private async Task OnSelectSecondPlace()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;

            var (isSuccess, result) = await PopupManager.ShowPlacesPopupAsync(SecondSleepPlace?.Id);
            if (isSuccess)
            {
                if (!string.IsNullOrEmpty(result) && PlaceRepository.Cache.TryGetValue(result, out var item))
                {
                    SecondSleepPlace = new SelectableItem<string>(item.SyncId, item.Text);
                }
                else
                {
                    SecondSleepPlace = null;
                }

                // Choosing the first slot's place again as the second place clears the second slot
                // instead.
                if (FirstSleepPlace?.Id == SecondSleepPlace?.Id)
                {
                    SecondSleepPlace = null;
                }
            }

            InputTransparent = false;
        }

        public ICommand ClearTagsCommand => CommandHelper.Create(OnClearTags);
        private void OnClearTags()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;
            SelectedTags.Clear();
            InputTransparent = false;
        }

        /// <summary>
        /// Handed to each tag item as its TapCommand in UpdatedSelectedTags.
        /// </summary>
        private ICommand DeleteTagCommand => CommandHelper.Create<SelectableCellWithColorItem>(OnDeleteTagCommand);

        public ICommand ShowTagsPopupCommand => CommandHelper.Create(OnShowTagsPopup);
        private async Task OnShowTagsPopup()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;

            // The popup opens with the current tag ids preselected, and on success its result
            // replaces the whole list.
            var parameters = SelectedTags.Select(x => x.SyncId).ToArray();
            var (isSuccess, selectedIds) = await PopupManager.ShowTagsPopupAsync(parameters);
            if (isSuccess)
            {
                UpdatedSelectedTags(selectedIds);
            }

            InputTransparent = false;
        }

        public ICommand ResetEndTimeCommand => CommandHelper.Create(OnResetEndTime);
        private void OnResetEndTime()
        {
            // The flag must stay set while both notifications are raised, so a setter call made
            // during them finds it and does not refill the other end field.
            _isResetting = true;

            _endTime = null;
            OnPropertyChanged(nameof(EndTime));

            _endDate = null;
            OnPropertyChanged(nameof(EndDate));

            _isResetting = false;
        }

        public ICommand SetEndTimeToNowCommand => CommandHelper.Create(OnSetEndTimeToNow);
        private void OnSetEndTimeToNow()
        {
            // EndDate is set before EndTime. The EndDate setter may first fill a default end time,
            // which the EndTime assignment then overwrites. Because the end date is already set,
            // the EndTime setter leaves it alone.
            var date = TimeZoneHelper.Now().TrimSeconds();
            EndDate = date.Date;
            EndTime = date.TimeOfDay;
        }

        public ICommand ResetCommentCommand => CommandHelper.Create(OnResetComment);
        private void OnResetComment()
        {
            Comment = string.Empty;
        }

        public ICommand ShowStartOffsetPopupCommand => CommandHelper.Create(OnShowStartOffsetPopup);
        private async Task OnShowStartOffsetPopup()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;
            // The popup starts from the current offset; cancelling keeps it.
            var (isSuccess, offset) = await PopupManager.ShowTimeZonePopupAsync(StartOffset);
            if (isSuccess)
            {
                StartOffset = offset;
            }
            InputTransparent = false;
        }

        public ICommand ShowEndOffsetPopupCommand => CommandHelper.Create(OnShowEndOffsetPopup);
        private async Task OnShowEndOffsetPopup()
        {
            if (InputTransparent)
                return;

            InputTransparent = true;
            var (isSuccess, offset) = await PopupManager.ShowTimeZonePopupAsync(EndOffset);
            if (isSuccess)
            {
                EndOffset = offset;
            }
            InputTransparent = false;
        }

        #endregion

        #region Methods

        private async Task InitAsync(IDictionary<string, object> navigationParameters)
        {
            // No sleep in the parameters means a new sleep for the current child.
            var sleepDto = ParseNavParameters<SleepDto>(navigationParameters, SleepEditorPage.SleepKey);
            if (sleepDto == null)
            {
                PageTitle = LocalizedResources.SleepEditor_NewSleep;
                sleepDto = new SleepDto
                {
                    ChildId = ChildrenRepository.Cache.DbId,
                    ChildIdForSync = ChildrenRepository.Cache.SyncId,
                };
            }
            else
            {
                PageTitle = LocalizedResources.Editing;
                EventAggregator.SendMessage(new SleepEditorToolbarUpdateMessage());
            }

            // Kept as a clone of the passed sleep; remove, validation and the choice between add
            // and update all read this snapshot.
            _original = sleepDto.Clone();

            string firstPlaceId = string.Empty;
            string secondPlaceId = string.Empty;
            if (sleepDto.IsNew)
            {
                // A new sleep starts now, on the date selected in the cache service, with the
                // night flag derived from that time and the default sleep place as its first
                // place.
                _startTime = TimeZoneHelper.Now().TimeOfDay;
                _startDate = _cacheService.SelectedDate.Date;
                _isNight = DayTimeHelper.IsNightTime(_startTime);
                firstPlaceId = await Task.Run(() => _sleepPlaceFacade.GetDefaultSleepPlace());
                StartOffset = TimeZoneHelper.SelectedOffset;
                EndOffset = TimeZoneHelper.SelectedOffset;
            }
            else
            {
                // An existing sleep's values go into backing fields, bypassing the setters. The
                // end offset falls back to the start offset when the sleep has no end.
                _startDate = sleepDto.Start.DateTime;
                _startTime = sleepDto.Start.TimeOfDay;
                _endDate = sleepDto.End?.DateTime;
                _endTime = sleepDto.End?.TimeOfDay;
                firstPlaceId = sleepDto.Places.ElementAtOrDefault(0);
                secondPlaceId = sleepDto.Places.ElementAtOrDefault(1);
                StartOffset = sleepDto.Start.Offset;
                EndOffset = sleepDto.End?.Offset ?? sleepDto.Start.Offset;
                _comment = sleepDto.Comment;
                _isNight = sleepDto.IsNight;
            }
            // Announces every field written directly above in one pass.
            OnPropertyChanged(nameof(StartDate));
            OnPropertyChanged(nameof(StartTime));
            OnPropertyChanged(nameof(EndDate));
            OnPropertyChanged(nameof(EndTime));
            OnPropertyChanged(nameof(Comment));
            OnPropertyChanged(nameof(IsNight));

            if (AppFeatures.WithPlaces)
            {
                // Place ids that are blank or missing from the cache leave that slot as it was.
                if (!string.IsNullOrWhiteSpace(firstPlaceId) && PlaceRepository.Cache.TryGetValue(firstPlaceId, out var firstPlaceItem))
                {
                    FirstSleepPlace = new SelectableItem<string>(firstPlaceItem.SyncId, firstPlaceItem.Text);
                }
                if (!string.IsNullOrWhiteSpace(secondPlaceId) && PlaceRepository.Cache.TryGetValue(secondPlaceId, out var secondPlaceItem))
                {
                    SecondSleepPlace = new SelectableItem<string>(secondPlaceItem.SyncId, secondPlaceItem.Text);
                }
            }

            // A new sleep starts without tags.
            if (AppFeatures.WithTags && !sleepDto.IsNew)
            {
                UpdatedSelectedTags(sleepDto.Tags);
            }
        }

        private void UpdatedSelectedTags(IEnumerable<string> selectedTagIds)
        {
            var tags = new List<SelectableCellWithColorItem>();

            foreach (var id in selectedTagIds)
            {
                // Ids not found in the tag cache are skipped.
                if (TagRepository.Cache.TryGetValue(id, out var item))
                    tags.Add(new SelectableCellWithColorItem(new SelectableCellWithColorDto(item)) { TapCommand = DeleteTagCommand });
            }

            // Replaces the whole collection in one range operation.
            SelectedTags.ReplaceRange(tags);
        }

        private void OnDeleteTagCommand(SelectableCellWithColorItem item)
        {
            if (item == null)
                return;

            if (InputTransparent)
                return;

            InputTransparent = true;
            SelectedTags.Remove(item);
            InputTransparent = false;
        }

        private string Validate()
        {
            // Start and end are combined with their offsets as when saving; the end is null unless
            // both its date and its time are set.
            var start = TimeZoneHelper.FromLocal(StartDate.Date.Add(StartTime), StartOffset);
            DateTimeOffset? end = EndDate.HasValue && EndTime.HasValue
                ? TimeZoneHelper.FromLocal(EndDate.Value.Date.Add(EndTime.Value), EndOffset)
                : (DateTimeOffset?)null;

            // Passes the original DbId along with the values; the returned text is the error to
            // show, and null or empty means valid.
            return SleepsValidator.Validate(start, end, IsNight, _original.DbId);
        }

        #endregion
    }
}
