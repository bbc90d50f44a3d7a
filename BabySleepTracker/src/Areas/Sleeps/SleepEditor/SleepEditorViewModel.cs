/*
 * Backs the screen that creates or edits one sleep record for the selected child: start and end
 * date and time with their time-zone offsets, day or night kind, comment, up to two sleep places
 * and a set of tags. OnAppearingAsync runs InitAsync once, or again when the refresh key is
 * passed, and InitAsync fills the backing fields either from the SleepDto navigation parameter or
 * from defaults for a new sleep. While the user edits, the EndTime and EndDate setters fill in
 * each other's missing half, and the popup commands share InputTransparent as a busy flag. OnSave
 * runs a chain of validations, then stores a new or updated SleepDto through the repository,
 * reschedules notifications, marks other pages for refresh and navigates back. _sleepId, which is
 * 0 for a new sleep, selects insert or update and keeps the edited sleep out of the overlap and
 * active-sleep checks.
 */
using BabySleepTracker.Areas.Popups.Cell;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Models;
using BabySleepTracker.Models.Messages;
using BabySleepTracker.Models.Messages.Widget;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Sleeps.SleepEditor
{
    /// <summary>
    /// Every dependency is resolved from DependencyContainer in the constructor, so the class can
    /// be created without arguments.
    /// </summary>
    public sealed class SleepEditorViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Taken from the SelectedDateKey navigation parameter, or default(DateTime) when it is
        /// absent; for a new sleep its time of day and date seed the start.
        /// </summary>
        private DateTime _currentDate;
        /// <summary>
        /// DbId of the sleep being edited; 0 means a new sleep, which switches OnSave to
        /// SaveNewSleepAsync and turns on the day/night confirmation.
        /// </summary>
        private int _sleepId;

        private readonly ISleepRepository _sleepRepository;
        private readonly ISleepService _sleepService;
        private readonly ISleepPlaceRepository _sleepPlacesFacade;
        private readonly ISleepPlaceService _sleepPlaceService;
        private readonly ISleepTagRepository _tagsFacade;
        private readonly INotificationsFacade _notificationsFacade;

        /// <summary>
        /// Set only while OnResetEndTime clears both end fields, so that a setter run again while
        /// the change notifications spread does not refill the other half.
        /// </summary>
        private bool _isResetting;

        private TimeSpan _startTime;
        private DateTime _startDate;
        private TimeSpan _startOffset;
        /// <summary>
        /// End time and end date are nullable together: a sleep with no end is still in progress,
        /// and an end is stored only when both have values.
        /// </summary>
        private TimeSpan? _endTime;
        private DateTime? _endDate;
        private TimeSpan _endOffset;
        private bool _isNight;
        private string _comment;

        /// <summary>
        /// The first place may be set without the second, never the reverse; OnSelectSleepPlace
        /// shifts the second into the first when the first is cleared.
        /// </summary>
        private SelectableItem<int> _firstSleepPlace;
        private SelectableItem<int> _secondSleepPlace;

        private string _pageTitle;

        #endregion

        #region Overrides

        /// <summary>
        /// Loading happens on the first appearance or when another page has queued
        /// NeedRefreshDataKey for this one; later appearances keep the user's edits.
        /// </summary>
        public override async Task OnAppearingAsync(IDictionary<string, object> navParameters)
        {
            if (!IsInitCompleted || navParameters.ContainsKey(NeedRefreshDataKey))
            {
                ShowAnimation();

                await InitAsync(navParameters);

                HideAnimation();

                // Set only after InitAsync, so the EndTime and EndDate setters skip their
                // auto-fill while the loaded values are being pushed to the view.
                IsInitCompleted = true;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Rebuilt in one step by UpdatedSelectedTags; each item carries DeleteTagCommand as its
        /// TapCommand so tapping a tag removes it from this collection.
        /// </summary>
        public ObservableRangeCollection<SleepTagSelectableItem> SelectedTags { get; } = new ObservableRangeCollection<SleepTagSelectableItem>();

        /// <summary>
        /// Filled by IntersectionValidation1 when it finds an overlap and read straight after by
        /// ValidateAndGetErrorStringAsync.
        /// </summary>
        private string _intersectionValidationErrorMessage = "";
        /// <summary>
        /// Cache keyed by the sleep start: each entry maps DbId to the sleeps loaded for the day
        /// before, the day of and the day after that start, so a second validation for the same
        /// start reads no repository.
        /// </summary>
        private readonly Dictionary<DateTime, Dictionary<int, SleepDto>> _nearestSleeps = new Dictionary<DateTime, Dictionary<int, SleepDto>>();

        #endregion

        #region .ctor and initialization

        public SleepEditorViewModel()
        {
            // Resolve dependencies

            _sleepRepository = DependencyContainer.Current.Resolve<ISleepRepository>();
            _sleepService = DependencyContainer.Current.Resolve<ISleepService>();
            _sleepPlaceService = DependencyContainer.Current.Resolve<ISleepPlaceService>();
            _sleepPlacesFacade = DependencyContainer.Current.Resolve<ISleepPlaceRepository>();
            _tagsFacade = DependencyContainer.Current.Resolve<ISleepTagRepository>();
            _notificationsFacade = DependencyContainer.Current.Resolve<INotificationsFacade>();
        }
        #endregion

        #region Commands

        /// <summary>
        /// Each getter builds its command through CommandHelper; DeleteTagCommand is private
        /// because it is only handed to tag items.
        /// </summary>
        public ICommand RemoveSleepCommand => CommandHelper.Create(OnRemoveSleep);
        public ICommand SaveCommand => CommandHelper.Create(OnSave);
        public ICommand SelectSleepTimeCommand => CommandHelper.Create(OnSelectSleepTime);
        public ICommand SelectSleepPlaceCommand => CommandHelper.Create<string>(OnSelectSleepPlace);
        public ICommand ClearTagsCommand => CommandHelper.Create(OnClearTags);
        private ICommand DeleteTagCommand => CommandHelper.Create<SleepTagSelectableItem>(OnDeleteTagCommand);
        public ICommand ShowTagsPopupCommand => CommandHelper.Create(OnShowTagsPopup);
        public ICommand ResetEndTimeCommand => CommandHelper.Create(OnResetEndTime);
        public ICommand SetEndTimeToNowCommand => CommandHelper.Create(OnSetEndTimeToNow);
        public ICommand ResetCommentCommand => CommandHelper.Create(OnResetComment);
        public ICommand ShowStartOffsetPopupCommand => CommandHelper.Create(OnShowStartOffsetPopup);
        public ICommand ShowEndOffsetPopupCommand => CommandHelper.Create(OnShowEndOffsetPopup);
        #endregion

        #region Command implementation

        /// <summary>
        /// Returns at once while another command holds InputTransparent; otherwise asks for
        /// confirmation with a "start - end" text and deletes only when confirmed.
        /// </summary>
        private async Task OnRemoveSleep()
        {
            if (InputTransparent)
            {
                return;
            }

            ShowAnimation();

            string TimeString() => TimeSpanHelper.ToSumString(StartTime); 
            // A sleep still in progress has no end, so the current time of day stands in for it in
            // the text, e.g. "21:10 - 23:45".
            string EndTimeString() => TimeSpanHelper.ToSumString(EndTime ?? NodaTimeHelper.Now.TimeOfDay);
            
            string sleepString = TimeString() + " - " + EndTimeString();
            bool shouldRemove = await PopupManager.ShowConfirmationAsync(LocalizedResources.Common_Remove, string.Format(LocalizedResources.SleepList_RemoveSleep_Confirmation, sleepString));
            if (shouldRemove)
            {
                // After the deletion the four list and stats pages are flagged for refresh, the
                // widget is told to update, and the shell goes back.
                await Task.Run(() => _sleepService.RemoveSleep(_sleepId));
                NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
                NavigationHelper.Add("EventsListPage", NeedRefreshDataKey);
                NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
                NavigationHelper.Add("NotificationsListPage", NeedRefreshDataKey);
                EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
                await Xamarin.Forms.Shell.Current.GoBack();
            }

            // Runs whether the user confirmed or declined.
            HideAnimation();
        }
        /// <summary>
        /// Stops at the first validation error and shows it; nothing is saved in that case.
        /// </summary>
        private async Task OnSave()
        {
            string error = await ValidateAndGetErrorStringAsync();
            if (!string.IsNullOrEmpty(error))
            {
                await PopupManager.ShowErrorAsync(error);
                return;
            }

            // For a new sleep only, compares the chosen day/night kind with what NightTimeHelper
            // says for the start time; on a mismatch the user must confirm, and the message names
            // which way they differ.
            if (_sleepId == 0 && NightTimeHelper.IsNightTime(StartTime) != IsNight)
            {
                string message = NightTimeHelper.IsNightTime(StartTime) ? LocalizedResources.SleepEditor_Validation_DaySleepNightTime : LocalizedResources.SleepEditor_Validation_NightSleepDayTime;
                bool savingConfirmed = await PopupManager.ShowConfirmationAsync(LocalizedResources.Warning, message);
                if (!savingConfirmed)
                {
                    return;
                }
            }

            // Saving and the follow-up steps run in order: write the record, flag the dependent
            // pages, update the widget, possibly suggest enabling it, then leave the page.
            if (_sleepId == 0)
            {
                await SaveNewSleepAsync();
            }
            else
            {
                await SaveUpdatedSleepAsync();
            }

            NavigationHelper.Add("SleepListPage", NeedRefreshDataKey);
            NavigationHelper.Add("EventsListPage", NeedRefreshDataKey);
            NavigationHelper.Add("SleepStatsPage", NeedRefreshDataKey);
            NavigationHelper.Add("NotificationsListPage", NeedRefreshDataKey);
            EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
            await WidgetHelper.SuggestEnableWidgetAsync();
            await Shell.Current.GoBack();
        }

        /// <summary>
        /// Builds a SleepDto from the editor state and inserts it through AddOrUpdate, then
        /// schedules a notification based on whether the sleep has ended.
        /// </summary>
        private async Task SaveNewSleepAsync()
        {
            DateTime date = StartDate;
            DateTime start = date.Add(StartTime);
            SleepDto newSleep = new SleepDto
            {
                ChildId = AppSettings.SelectedChildId,
                StartTime = start.RoundDate(),
                StartOffset = StartOffset,
                Comment = Comment,
                IsNight = IsNight
            };
            // An end is recorded only when the start is not in the future and both end time and
            // end date are set; otherwise the sleep is stored as still in progress.
            if (start <= NodaTimeHelper.Now)
            {
                if (EndTime.HasValue)
                {
                    if (EndDate.HasValue)
                    {
                        // У окончания сна указан и временной сдвиг
                        newSleep.EndTime = EndDate.Value.Add(EndTime.Value).RoundDate();
                        newSleep.EndOffset = EndOffset;
                    }
                }
            }

            // Places and tags are copied only when the matching app feature is on; otherwise those
            // fields keep their SleepDto defaults.
            if (AppFeatureHelper.WithPlaces)
            {
                newSleep.SleepPlaceId = FirstSleepPlace?.Id;
                newSleep.SecondSleepPlaceId = SecondSleepPlace?.Id;
            }

            if (AppFeatureHelper.WithTags)
            {
                foreach (SleepTagSelectableItem tag in SelectedTags)
                {
                    newSleep.AddTag(tag.Id);
                }
            }

            await Task.Run(() =>
            {
                _sleepRepository.AddOrUpdate(newSleep);
            });
            // A finished sleep schedules the after-end notification from the rounded end; an open
            // one schedules the after-start notification from the unrounded start.
            if (newSleep.EndTime.HasValue)
            {
                await _notificationsFacade.CreateAfterSleepEndAsync(newSleep.EndTime.Value, IsNight);
            }
            else
            {
                await _notificationsFacade.CreateAfterSleepStartAsync(start, IsNight);
            }
        }
        /// <summary>
        /// Same mapping as SaveNewSleepAsync but with DbId set, so AddOrUpdate updates the stored
        /// record instead of adding one.
        /// </summary>
        private async Task SaveUpdatedSleepAsync()
        {
            DateTime date = StartDate;
            DateTime start = date.Add(StartTime);
            SleepDto updatedSleep = new SleepDto
            {
                DbId = _sleepId,
                ChildId = AppSettings.SelectedChildId,
                StartTime = start.RoundDate(),
                StartOffset = StartOffset,
                Comment = Comment,
                IsNight = IsNight
            };
            if (start <= NodaTimeHelper.Now)
            {
                if (EndTime.HasValue)
                {
                    if (EndDate.HasValue)
                    {
                        // У окончания сна указан и временной сдвиг
                        updatedSleep.EndTime = EndDate.Value.Add(EndTime.Value).RoundDate();
                        updatedSleep.EndOffset = EndOffset;
                    }
                }
            }

            if (AppFeatureHelper.WithPlaces)
            {
                updatedSleep.SleepPlaceId = FirstSleepPlace?.Id;
                updatedSleep.SecondSleepPlaceId = SecondSleepPlace?.Id;
            }

            if (AppFeatureHelper.WithTags)
            {
                foreach (SleepTagSelectableItem tag in SelectedTags)
                {
                    updatedSleep.AddTag(tag.Id);
                }
            }

            await Task.Run(() => _sleepRepository.AddOrUpdate(updatedSleep));

            // Notifications follow only the child's latest sleep, so they are rebuilt just when
            // the edited sleep is that latest one, using the values as read back from the
            // repository.
            SleepDto lastSleep = _sleepRepository.GetLastSleep(AppSettings.SelectedChildId);
            if (lastSleep != null && lastSleep.DbId == updatedSleep.DbId)
            {
                // Пересоздаем уведомление
                if (lastSleep.EndTime.HasValue)
                {
                    // Reached only when EndTime has a value, so the fallback to now is not taken
                    // here.
                    await _notificationsFacade.CreateAfterSleepEndAsync(lastSleep.EndTime ?? NodaTimeHelper.Now, lastSleep.IsNight);
                }
                else
                {
                    await _notificationsFacade.CreateAfterSleepStartAsync(lastSleep.StartTime, lastSleep.IsNight);
                }
            }
        }
        /// <summary>
        /// The day/night choice is a plain toggle between the two kinds.
        /// </summary>
        private void OnSelectSleepTime()
        {
            IsNight = !IsNight;
        }
        /// <summary>
        /// The argument "1" edits the first place; any other string edits the second.
        /// </summary>
        private async Task OnSelectSleepPlace(string sleepPlaceNumber)
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            SelectableItem<int> sleepPlace = sleepPlaceNumber == "1" ? FirstSleepPlace : SecondSleepPlace;

            // Offers every cached place in its Order, marking the one currently in the slot as
            // selected; CanBeNull lets the user pick no place at all.
            SelectableItem<int>[] items = InMemoryCache.Places.Values.OrderBy(x => x.Order).Select(x =>
            {
                var selectableItem = new SelectableItem<int>(x.DbId, x.Header)
                {
                    IsSelected = x.DbId == sleepPlace?.Id
                };

                return selectableItem;
            }).ToArray();
            SingleSelectionPopup popupPage = new SingleSelectionPopup(new SingleSelectionPopupConfig(LocalizedResources.Common_SleepPlace) { Items = items, CanBeNull = true });
            PopupResult<ISelectable> result = await PopupManager.ShowPopupAsync(popupPage);

            // A dismissed popup leaves both slots untouched; a confirmed empty choice clears the
            // chosen slot.
            if (!result.IsDismissed)
            {
                ISelectable<int> selectableSleepPlace = (ISelectable<int>)result.Result;
                sleepPlace = selectableSleepPlace != null ? new SelectableItem<int>(selectableSleepPlace.Id, selectableSleepPlace.Text) : null;

                if (sleepPlaceNumber == "1")
                {
                    FirstSleepPlace = sleepPlace;

                    // Двигаем второе место сна в первое. В сне не может быть пустого первого места сна, но указанного
                    // второго места сна.
                    if (FirstSleepPlace == null && SecondSleepPlace != null)
                    {
                        FirstSleepPlace = SecondSleepPlace;
                        SecondSleepPlace = null;
                    }
                }
                else
                {
                    SecondSleepPlace = sleepPlace;
                }
            }

            InputTransparent = false;
        }
        /// <summary>
        /// Clears every tag in one step unless another command is busy.
        /// </summary>
        private void OnClearTags()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            SelectedTags.Clear();

            InputTransparent = false;
        }
        /// <summary>
        /// Passes the current tag ids to the popup and replaces the selection only if the popup was
        /// confirmed.
        /// </summary>
        private async Task OnShowTagsPopup()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            int[] selectedTagIds = SelectedTags.Select(x => x.Id).ToArray();
            (bool isConfirmed, IEnumerable<int> selectedTags) = await PopupManager.ShowTagsPopupAsync(selectedTagIds);

            if (isConfirmed)
            {
                UpdatedSelectedTags(selectedTags);
            }

            InputTransparent = false;
        }
        /// <summary>
        /// Writes the backing fields directly, so the setters' auto-fill does not run; both end
        /// parts become null and the sleep reads as still in progress.
        /// </summary>
        private void OnResetEndTime()
        {
            _isResetting = true;
            
            _endTime = null;
            OnPropertyChanged(nameof(EndTime));
            
            _endDate = null;
            OnPropertyChanged(nameof(EndDate));

            _isResetting = false;
        }
        /// <summary>
        /// EndDate is assigned first; its setter sees no end time yet and fills start plus 30
        /// minutes, which the next line then replaces with the current time.
        /// </summary>
        private void OnSetEndTimeToNow()
        {
            EndDate = NodaTimeHelper.Today;
            EndTime = NodaTimeHelper.Now.TimeOfDay;
        }
        private void OnResetComment()
        {
            Comment = string.Empty;
        }

        /// <summary>
        /// Opens the time-zone popup with the current start offset and keeps the picked offset only
        /// on confirmation; the end-offset command below works the same way.
        /// </summary>
        private async Task OnShowStartOffsetPopup()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            PopupResult<ISelectable> result = await PopupManager.ShowTimeZonePopupAsync(StartOffset);
            if (result.IsConfirmed)
            {
                StartOffset = ((ISelectable<TimeSpan>)result.Result).Id;
            }

            InputTransparent = false;
        }
        private async Task OnShowEndOffsetPopup()
        {
            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            PopupResult<ISelectable> result = await PopupManager.ShowTimeZonePopupAsync(EndOffset);
            if (result.IsConfirmed)
            {
                EndOffset = ((ISelectable<TimeSpan>)result.Result).Id;
            }

            InputTransparent = false;
        }

        /// <summary>
        /// Null items are ignored; otherwise the tag is removed unless another command holds
        /// InputTransparent.
        /// </summary>
        private async Task OnDeleteTagCommand(SleepTagSelectableItem item)
        {
            if (item == null)
            {
                return;
            }

            if (InputTransparent)
            {
                return;
            }

            InputTransparent = true;

            SelectedTags.Remove(item);

            InputTransparent = false;
        }
        #endregion

        /// <summary>
        /// Read straight from the settings each time it is bound.
        /// </summary>
        public bool WithTimeZones => TimeZoneSettings.TimeZone_EnabledInEditors;


        /// <summary>
        /// Changing the start also re-announces DefaultEndTime, which is derived from it.
        /// </summary>
        public TimeSpan StartTime
        {
            get => _startTime;
            set
            {
                SetProperty(ref _startTime, value);
                OnPropertyChanged(nameof(DefaultEndTime));
            }
        }
        public DateTime StartDate
        {
            get => _startDate;
            set
            {
                SetProperty(ref _startDate, value);
                OnPropertyChanged(nameof(DefaultEndDate));
            }
        }
        public TimeSpan StartOffset
        {
            get => _startOffset;
            set => SetProperty(ref _startOffset, value);
        }

        /// <summary>
        /// After init, setting an end time with no end date derives the date from StartDate: same
        /// day, or the next day when the end time is earlier than the start time, which also marks
        /// the sleep as night. Example: start 22:30 on 3 March, end 06:15, so the end date becomes
        /// 4 March and IsNight turns true.
        /// </summary>
        public TimeSpan? EndTime
        {
            get => _endTime;
            set
            {
                SetProperty(ref _endTime, value);
                if (!IsInitCompleted)
                {
                    return;
                }

                if (_endDate == null && !_isResetting)
                {
                    // Holds the start's calendar date at midnight, not the current moment.
                    DateTime now = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day);
                    if (EndTime < StartTime)
                    {
                        now = now.AddDays(1);

                        IsNight = true;
                    }

                    _endDate = now.Date;
                    OnPropertyChanged(nameof(EndDate));
                }
            }
        }
        /// <summary>
        /// After init, setting an end date with no end time fills the time as the start time plus
        /// 30 minutes, e.g. start 14:00 gives 14:30.
        /// </summary>
        public DateTime? EndDate
        {
            get => _endDate;
            set
            {
                SetProperty(ref _endDate, value);
                if (!IsInitCompleted)
                {
                    return;
                }

                if (!_endTime.HasValue && !_isResetting)
                {
                    _endTime = StartTime.Add(TimeSpan.FromMinutes(30));
                    OnPropertyChanged(nameof(EndTime));
                }
            }
        }
        public TimeSpan EndOffset
        {
            get => _endOffset;
            set => SetProperty(ref _endOffset, value);
        }

        /// <summary>
        /// Both defaults are computed on every read; the StartTime and StartDate setters raise
        /// their change notifications.
        /// </summary>
        public TimeSpan DefaultEndTime => StartTime.Add(TimeSpan.FromMinutes(30));
        public DateTime DefaultEndDate => StartDate.AddMinutes(30).Date;

        /// <summary>
        /// Range exposed for binding: from the child's birthday up to today.
        /// </summary>
        public DateTime MinimumDate => InMemoryCache.Child.Birthday;
        public DateTime MaximumDate => NodaTimeHelper.Today;


        public bool IsNight
        {
            get => _isNight;
            set => SetProperty(ref _isNight, value);
        }
        public string Comment
        {
            get => _comment;
            set => SetProperty(ref _comment, value);
        }

        /// <summary>
        /// HasFirstPlace and FirstSleepPlaceText are notified from the FirstSleepPlace setter; the
        /// text falls back to the localized "select" prompt when the slot is empty.
        /// </summary>
        public bool HasFirstPlace => FirstSleepPlace != null;
        public SelectableItem<int> FirstSleepPlace
        {
            get => _firstSleepPlace;
            private set
            {
                SetProperty(ref _firstSleepPlace, value);
                OnPropertyChanged(nameof(FirstSleepPlaceText));
                OnPropertyChanged(nameof(HasFirstPlace));
            }
        }
        public string FirstSleepPlaceText => FirstSleepPlace?.Text ?? LocalizedResources.Select_Verb;

        /// <summary>
        /// Private because only this class reads or writes the second slot; the view binds to
        /// HasSecondPlace and SecondSleepPlaceText, which its setter notifies.
        /// </summary>
        public bool HasSecondPlace => SecondSleepPlace != null;
        private SelectableItem<int> SecondSleepPlace
        {
            get => _secondSleepPlace;
            set
            {
                SetProperty(ref _secondSleepPlace, value);
                OnPropertyChanged(nameof(SecondSleepPlaceText));
                OnPropertyChanged(nameof(HasSecondPlace));
            }
        }
        public string SecondSleepPlaceText => SecondSleepPlace?.Text ?? LocalizedResources.Select_Verb;

        public string PageTitle
        {
            get => _pageTitle;
            private set => SetProperty(ref _pageTitle, value);
        }

        #region Private helper methods

        /// <summary>
        /// Fills the editor either for a new sleep or from a saved one, writing most backing fields
        /// directly and then raising their notifications together.
        /// </summary>
        private async Task InitAsync(IDictionary<string, object> navigationParameters)
        {
            _currentDate = ParseNavParameters(navigationParameters, SleepEditorPage.SelectedDateKey, default(DateTime));

            // A missing sleep parameter means a new sleep; an empty SleepDto for the selected
            // child keeps DbId at 0.
            SleepDto sleep = ParseNavParameters<SleepDto>(navigationParameters, SleepEditorPage.SleepKey, null);

            if (sleep == null)
            {
                PageTitle = LocalizedResources.SleepEditor_NewSleep;
                sleep = new SleepDto { ChildId = AppSettings.SelectedChildId };
            }
            else
            {
                PageTitle = LocalizedResources.Common_Edit;
                // Only the edit mode sends the toolbar update message.
                EventAggregator.SendMessage(new SleepEditorToolbarUpdateMessage());
            }
            _sleepId = sleep.DbId;

            int? firstSleepPlaceId = null;
            int? secondSleepPlaceId = null;
            if (sleep.DbId == 0)
            {
                // Чистый сон

                _startTime = _currentDate.TimeOfDay;
                // A new sleep starts at the selected date's time, gets its day/night kind from the
                // current time and its first place from the service's default; both offsets start
                // at the selected time zone.
                _startDate = _currentDate.Date;
                _isNight = NightTimeHelper.IsNightTime();

                firstSleepPlaceId = await Task.Run(() => _sleepPlaceService.GetDefaultSleepPlace());

                StartOffset = TimeZoneHelper.SelectedTimeZone;
                EndOffset = TimeZoneHelper.SelectedTimeZone;
            }
            else
            {
                // Сохраненный сон

                _startDate = sleep.StartTime.Date;
                // The stored start and end are split into the separate date and time-of-day parts
                // the editor binds to; an open sleep leaves both end parts null.
                _startTime = sleep.StartTime.TimeOfDay;
                _endDate = sleep.EndTime?.Date;
                _endTime = sleep.EndTime?.TimeOfDay;

                firstSleepPlaceId = sleep.SleepPlaceId;
                secondSleepPlaceId = sleep.SecondSleepPlaceId;

                StartOffset = sleep.StartOffset;
                // An open sleep has no end offset of its own, so the start offset is reused.
                EndOffset = sleep.EndTime.HasValue ? sleep.EndOffset : sleep.StartOffset;

                _comment = sleep.Comment;
                _isNight = sleep.IsNight;
            }

            // Обновляем всё
            OnPropertyChanged(nameof(StartDate));
            // Backing fields were written directly above, so every bound value is announced here
            // at once.
            OnPropertyChanged(nameof(StartTime));
            OnPropertyChanged(nameof(EndDate));
            OnPropertyChanged(nameof(EndTime));
            OnPropertyChanged(nameof(Comment));
            OnPropertyChanged(nameof(IsNight));

            if (AppFeatureHelper.WithPlaces)
            {
                // Place ids that are not in the cache, or map to null, leave that slot empty.
                if (firstSleepPlaceId != null && InMemoryCache.Places.TryGetValue(firstSleepPlaceId.Value, out SleepPlaceDto firstSleepPlace) && firstSleepPlace != null)
                {
                    FirstSleepPlace = new SelectableItem<int>(firstSleepPlace.DbId, firstSleepPlace.Header);
                }

                if (secondSleepPlaceId != null && InMemoryCache.Places.TryGetValue(secondSleepPlaceId.Value, out SleepPlaceDto secondSleepPlace) && secondSleepPlace != null)
                {
                    SecondSleepPlace = new SelectableItem<int>(secondSleepPlace.DbId, secondSleepPlace.Header);
                }
            }

            // Tags are loaded only for a saved sleep; a new sleep starts with none.
            if (AppFeatureHelper.WithTags && sleep.DbId != 0)
            {
                UpdatedSelectedTags(sleep.Tags);
            }
        }

        /// <summary>
        /// Turns tag ids into items, skipping ids not found in the tag cache, and swaps the whole
        /// collection in one ReplaceRange call.
        /// </summary>
        private void UpdatedSelectedTags(IEnumerable<int> selectedTagIds)
        {
            var selectedTags = new List<SleepTagSelectableItem>();
            foreach (int selectedTagId in selectedTagIds)
            {
                if (InMemoryCache.Tags.TryGetValue(selectedTagId, out SleepTagDto tag))
                {
                    selectedTags.Add(new SleepTagSelectableItem(tag) { TapCommand = DeleteTagCommand });
                }
            }

            SelectedTags.ReplaceRange(selectedTags);
        }
        /// <summary>
        /// An ongoing sleep is treated as ending now, so the date is compared against the interval
        /// from its start to the present.
        /// </summary>
        private static bool IsDateInCurrentDream(SleepDto sleep, DateTime date)
        {
            return DateHelper.IsIntersected(sleep.StartTime, sleep.EndTime ?? NodaTimeHelper.Now, date);
        }

        /// <summary>
        /// Before init nothing is checked and an empty string is returned; afterwards the checks
        /// run in this order and the first non-empty message wins.
        /// </summary>
        private async Task<string> ValidateAndGetErrorStringAsync()
        {
            if (!IsInitCompleted)
            {
                return string.Empty;
            }

            // The order is future start, start after end, future end, day sleep across midnight,
            // another sleep still open, night sleep over a day, then overlap with stored sleeps.
            string message = TimeValidation0();
            if (string.IsNullOrEmpty(message))
            {
                message = TimeValidation1();
            }
            if (string.IsNullOrEmpty(message))
            {
                message = TimeValidation4();
            }
            if (string.IsNullOrEmpty(message))
            {
                message = TimeValidation2();
            }
            if (string.IsNullOrEmpty(message))
            {
                message = await IncompleteSleepValidation();
            }
            if (string.IsNullOrEmpty(message))
            {
                message = TimeValidation3();
            }
            if (string.IsNullOrEmpty(message) && IntersectionValidation1())
            {
                message = _intersectionValidationErrorMessage;
            }

            return message;
        }
        /// <summary>
        /// Rejects a start later than the current time.
        /// </summary>
        private string TimeValidation0()
        {
            string errorMessage = string.Empty;
            if (StartDate.Add(StartTime) > NodaTimeHelper.Now)
            {
                errorMessage = LocalizedResources.SleepEditor_Validation_Sleep_Error0;
            }

            return errorMessage;
        }
        /// <summary>
        /// Rejects a start later than the end; equal start and end pass. Skipped when either end
        /// part is missing.
        /// </summary>
        private string TimeValidation1()
        {
            string errorMessage = string.Empty;
            if (EndTime.HasValue)
            {
                if (EndDate.HasValue)
                {
                    DateTime start = StartDate.Add(StartTime);
                    DateTime end = EndDate.Value.Add(EndTime.Value);
                    if (start > end)
                    {
                        errorMessage = LocalizedResources.SleepEditor_Validation_Sleep_Error2;
                    }
                }
            }

            return errorMessage;
        }
        /// <summary>
        /// A day sleep must start and end on the same calendar date; e.g. a day sleep from 23:30 to
        /// 00:20 next day fails.
        /// </summary>
        private string TimeValidation2()
        {
            string errorMessage = string.Empty;
            if (EndTime.HasValue)
            {
                if (EndDate.HasValue)
                {
                    DateTime start = StartDate.Add(StartTime);
                    DateTime end = EndDate.Value.Add(EndTime.Value);
                    if (!IsNight && start.Date != end.Date)
                    {
                        errorMessage = LocalizedResources.SleepEditor_Validation_Sleep_Error3;
                    }
                }
            }

            return errorMessage;
        }
        /// <summary>
        /// A night sleep may last at most one day: 20:00 to 20:00 next day passes, 20:00 to 21:00
        /// next day (about 1.04 days) fails.
        /// </summary>
        private string TimeValidation3()
        {
            string errorMessage = string.Empty;
            if (EndTime.HasValue)
            {
                if (EndDate.HasValue)
                {
                    DateTime start = StartDate.Add(StartTime);
                    DateTime end = EndDate.Value.Add(EndTime.Value);
                    if (IsNight)
                    {
                        if ((end - start).TotalDays > 1)
                        {
                            errorMessage = LocalizedResources.SleepEditor_Validation_Sleep_Error4;
                        }
                    }
                }
            }

            return errorMessage;
        }
        /// <summary>
        /// Rejects an end later than the current time.
        /// </summary>
        private string TimeValidation4()
        {
            string errorMessage = string.Empty;
            if (EndTime.HasValue)
            {
                if (EndDate.HasValue)
                {
                    DateTime end = EndDate.Value.Add(EndTime.Value);
                    if (end > NodaTimeHelper.Now)
                    {
                        errorMessage = LocalizedResources.SleepEditor_Validation_Sleep_Error6;
                    }
                }
            }

            return errorMessage;
        }
        /// <summary>
        /// Fails only when this sleep has no end and the repository reports another still-active
        /// sleep for the child; editing that active sleep itself passes because its DbId equals
        /// _sleepId.
        /// </summary>
        private async Task<string> IncompleteSleepValidation()
        {
            if (!IsInitCompleted)
            {
                return string.Empty;
            }

            string result = string.Empty;
            SleepDto lastSleep = await Task.Run(() => _sleepRepository.GetLastActiveSleep(AppSettings.SelectedChildId));
            if (lastSleep != null && lastSleep.DbId != _sleepId)
            {
                if (EndTime == null)
                {
                    var msg = new StringBuilder();
                    msg.AppendLine(LocalizedResources.SleepEditor_Validation_Error_IncompeteSleep);
                    // Names the open sleep by its kind and its start formatted as "HH:mm (dd
                    // MMMM)".
                    msg.AppendLine($"{StringManager.GetSleepTimeString(lastSleep.IsNight)} - {lastSleep.StartTime:HH:mm (dd MMMM)}");
                    msg.Append(LocalizedResources.SleepEditor_Validation_Error_IncompeteSleep_Suffix);
                    result = msg.ToString();
                }
            }

            return result;
        }
        /// <summary>
        /// Returns true and fills _intersectionValidationErrorMessage when another stored sleep
        /// overlaps this one; an open sleep is checked up to the current time.
        /// </summary>
        private bool IntersectionValidation1()
        {
            if (!IsInitCompleted)
            {
                return false;
            }

            DateTime start = StartDate.Add(StartTime);
            DateTime end = EndTime.HasValue && EndDate.HasValue ? EndDate.Value.Add(EndTime.Value) : NodaTimeHelper.Now;
            
            // The three calls take the day before, the day of and the day after the start; TryAdd
            // keeps the first copy of a sleep that comes back in more than one of them.
            if (!_nearestSleeps.ContainsKey(start))
            {
                int selectedChildId = AppSettings.SelectedChildId;
                var nearestSleepsForDateStorage = new Dictionary<int, SleepDto>(10);
                IReadOnlyList<SleepDto> leftEdgeSleeps = _sleepRepository.GetAllSleepsBetweenTodayAndTomorrow(start.AddDays(-1), selectedChildId);
                IReadOnlyList<SleepDto> currentSleeps = _sleepRepository.GetAllSleepsBetweenTodayAndTomorrow(start, selectedChildId);
                IReadOnlyList<SleepDto> rightEdgeSleeps = _sleepRepository.GetAllSleepsBetweenTodayAndTomorrow(start.AddDays(1), selectedChildId);
                
                foreach (SleepDto sleepDto in leftEdgeSleeps)
                {
                    nearestSleepsForDateStorage.TryAdd(sleepDto.DbId, sleepDto);
                }
                foreach (SleepDto sleepDto in currentSleeps)
                {
                    nearestSleepsForDateStorage.TryAdd(sleepDto.DbId, sleepDto);
                }
                foreach (SleepDto sleepDto in rightEdgeSleeps)
                {
                    nearestSleepsForDateStorage.TryAdd(sleepDto.DbId, sleepDto);
                }
                _nearestSleeps.Add(start, nearestSleepsForDateStorage);
            }
            // A stored sleep conflicts when this start lies inside it, or when it starts in
            // [start, end). Example: editing 13:00–14:30 against a stored 14:00–15:00, the stored
            // start falls inside the range, so it conflicts; the edited sleep itself is excluded
            // by its id.
            SleepDto currentDream = _nearestSleeps[start].Where(x => x.Key != _sleepId && (IsDateInCurrentDream(x.Value, start) || (x.Value.StartTime >= start && x.Value.StartTime < end))).Select(x => x.Value).FirstOrDefault();

            bool hasCrossing = currentDream != null;
            if (currentDream != null)
            {
                var sb = new StringBuilder();
                sb.Append(LocalizedResources.SleepEditor_Validation_Sleep_Error5_Part1 + " ");
                string sleepType = currentDream.IsNight ? LocalizedResources.NightSleep : LocalizedResources.DaySleep;
                sb.Append(sleepType);
                // A finished conflicting sleep is shown as "start - end"; an open one shows only
                // its start followed by a line break.
                if (currentDream.EndTime.HasValue)
                {
                    sb.Append($" {currentDream.StartTime:HH:mm (dd MMMM)}");
                    sb.Append(" - " + currentDream.EndTime.Value.ToString("HH:mm (dd MMMM)"));
                }
                else
                {
                    sb.AppendLine($" {currentDream.StartTime:HH:mm (dd MMMM)}");
                }

                sb.Append(LocalizedResources.SleepEditor_Validation_Sleep_Error5_Part2);
                _intersectionValidationErrorMessage = sb.ToString();
            }

            return hasCrossing;
        }

        #endregion
    }
}
