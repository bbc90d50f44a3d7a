/*
 * A time calculator control that keeps a list of time entries separated by plus/minus operator
 * items, sums them from left to right, and shows the total as formatted text. The list is restored
 * from a JSON setting by Init and saved back by SaveState after every change. Each observable
 * item's PropertyChanged is routed to OnTimeCalcPropertyChanged, so editing an entry or flipping
 * an operator recalculates and saves. The add and remove handlers detach every handler, change the
 * list, then reattach, so no item ends up subscribed twice. An InitTimeCalcControlMessage rebuilds
 * the list from the saved setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.Json;
using System.Windows.Input;
using BabySleepTracker.Areas.TimeCalc.Infrastructure;
using BabySleepTracker.Areas.TimeCalc.Models;
using BabySleepTracker.Areas.TimeCalc.Pages;
using BabySleepTracker.Areas.TimeCalc.ViewModels.Items;
using BabySleepTracker.Const;
using BabySleepTracker.Data.Infrastructure.Extensions;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Models.Dto.TimeCalc;
using BabySleepTracker.Resources;
using BabySleepTracker.Rest.Infrastructure.Helpers;
using Microsoft.AppCenter.Analytics;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Span = Xamarin.Forms.Span;

namespace BabySleepTracker.Areas.TimeCalc.Controls
{
    [XamlFilePath("Areas/TimeCalc/Controls/TimeCalcView.xaml")]
    public partial class TimeCalcView : Grid
    {
        /// <summary>
        /// Backing field for TimeItems; Init replaces it with a new collection rather than changing
        /// it in place.
        /// </summary>
        private ObservableRangeCollection<ITimeCalcItem> _timeItems = new ObservableRangeCollection<ITimeCalcItem>();
        /// <summary>
        /// Stays false while the constructor runs, so property changes raised during setup neither
        /// recalculate nor overwrite the saved state.
        /// </summary>
        private bool _isInit;
        private FormattedString _resultPeriodString;

        public TimeCalcView()
        {
            // Init swaps in new item instances, so the handler has to be attached to them again
            // before recalculating.
            EventAggregator.Subscribe<InitTimeCalcControlMessage>(this, () =>
            {
                Init();
                foreach (var observableElement in TimeItems.OfType<INotifyPropertyChanged>())
                {
                    observableElement.PropertyChanged += OnTimeCalcPropertyChanged;
                }

                CalculatePeriodBetweenDates();
            });

            // TimeItems is filled before InitializeComponent builds the XAML-defined view.
            Init();

            InitializeComponent();

            var observableElements = TimeItems.OfType<INotifyPropertyChanged>();
            foreach (var observableElement in observableElements)
            {
                observableElement.PropertyChanged += OnTimeCalcPropertyChanged;
            }

            btnAction.Margin = PageHelper.GetBottomButtonMargin(TimeCalcPage.Current);

            // Calculation is enabled only now, and the first result is computed explicitly because
            // no item change will trigger it.
            _isInit = true;
            CalculatePeriodBetweenDates();
        }

        /// <summary>
        /// Restores the item list from the saved JSON, falling back to a default of 6h + 2h (an 8
        /// hour total) when nothing usable is saved.
        /// </summary>
        private void Init()
        {
            object[] items = null;

            if (!string.IsNullOrEmpty(TimeCalcSettings.LastTimeCalcInput))
            {
                items = JsonHelper.Deserialize<object[]>(TimeCalcSettings.LastTimeCalcInput);
            }

            // A null or empty array is treated the same as a missing setting.
            if (items == null || !items.Any())
            {
                items = new object[]
                {
                    new TimeCalcSumDto {Time = TimeSpan.FromHours(6)},
                    new TimeCalcOperationDto {IsAddition = true},
                    new TimeCalcSumDto {Time = TimeSpan.FromHours(2)}
                };
            }

            var result = new List<ITimeCalcItem>();

            foreach (var item in items)
            {
                if (item is TimeCalcSumDto timeCalcSumDto)
                {
                    result.Add(new TimeCalcItem(timeCalcSumDto.Time, RemoveTimeItemCommand));
                    continue;
                }

                if (item is TimeCalcOperationDto timeCalcOperationDto)
                {
                    result.Add(new TimeCalcButtonItem(timeCalcOperationDto.IsAddition, ChangeOperationCommand));
                    continue;
                }

                // Elements of an object array can arrive as JsonElement; since TryGetProperty is
                // case-sensitive, both camelCase and PascalCase names are tried, and an element
                // with neither property is skipped.
                if (item is JsonElement jsonElement)
                {
                    if (jsonElement.TryGetProperty("time", out var time))
                    {
                        result.Add(new TimeCalcItem(TimeSpanHelper.FromString(time.GetString()), RemoveTimeItemCommand));
                        continue;
                    }

                    if (jsonElement.TryGetProperty("Time", out var time2))
                    {
                        result.Add(new TimeCalcItem(TimeSpanHelper.FromString(time2.GetString()),
                            RemoveTimeItemCommand));
                        continue;
                    }

                    if (jsonElement.TryGetProperty("isAddition", out var isAddition))
                    {
                        result.Add(new TimeCalcButtonItem(isAddition.GetBoolean(), ChangeOperationCommand));
                        continue;
                    }

                    if (jsonElement.TryGetProperty("IsAddition", out var isAddition2))
                    {
                        result.Add(new TimeCalcButtonItem(isAddition2.GetBoolean(), ChangeOperationCommand));
                    }
                }
            }

            // An operator in first place has no value before it to apply to, so it is dropped;
            // only one leading item is removed.
            if (result.FirstOrDefault() is TimeCalcButtonItem)
            {
                result.RemoveAt(0);
            }

            TimeItems = new ObservableRangeCollection<ITimeCalcItem>(result);
        }

        /// <summary>
        /// Each read creates a new command instance.
        /// </summary>
        public ICommand AddTimeItemCommand => CommandHelper.Create(OnAddTimeItem);

        private ICommand RemoveTimeItemCommand => CommandHelper.Create<TimeCalcItem>(OnRemoveTimeItem);

        private ICommand ChangeOperationCommand => CommandHelper.Create<TimeCalcButtonItem>(OnChangeOrientation);

        /// <summary>
        /// Appends a "+" operator and a 1 hour entry, but refuses while any entry still has no
        /// time, so at most one blank entry can exist.
        /// </summary>
        private void OnAddTimeItem()
        {
            if (TimeItems.OfType<TimeCalcItem>().Any(x => !x.Time.HasValue))
            {
                return;
            }

            var observableElements = TimeItems.OfType<INotifyPropertyChanged>();
            foreach (var observableElement in observableElements)
            {
                observableElement.PropertyChanged -= OnTimeCalcPropertyChanged;
            }

            TimeItems.Add(new TimeCalcButtonItem(true, ChangeOperationCommand));
            TimeItems.Add(new TimeCalcItem(TimeSpan.FromHours(1), RemoveTimeItemCommand));

            observableElements = TimeItems.OfType<INotifyPropertyChanged>();
            foreach (var observableElement in observableElements)
            {
                observableElement.PropertyChanged += OnTimeCalcPropertyChanged;
            }

            CalculatePeriodBetweenDates();
            SaveState();
        }

        private void OnRemoveTimeItem(TimeCalcItem item)
        {
            if (item == null)
            {
                return;
            }

            // The last remaining item can't be removed, so the list is never emptied this way.
            if (TimeItems.Count == 1)
            {
                return;
            }

            var observableElements = TimeItems.OfType<INotifyPropertyChanged>();
            foreach (var observableElement in observableElements)
            {
                observableElement.PropertyChanged -= OnTimeCalcPropertyChanged;
            }

            // The operator paired with the item is removed too: the one before it, or the one
            // after it when the item is first. With [6h, +, 2h, -, 1h], removing 2h (index 2)
            // drops index 1 and gives [6h, -, 1h]; removing 6h drops the "+" and gives [2h, -,
            // 1h].
            var index = TimeItems.IndexOf(item);
            if (index > 0)
            {
                TimeItems.RemoveAt(index - 1);
            }
            else if (index == 0 && TimeItems.Count > 1)
            {
                TimeItems.RemoveAt(index + 1);
            }

            TimeItems.Remove(item);

            observableElements = TimeItems.OfType<INotifyPropertyChanged>();
            foreach (var observableElement in observableElements)
            {
                observableElement.PropertyChanged += OnTimeCalcPropertyChanged;
            }

            CalculatePeriodBetweenDates();
            SaveState();
        }

        /// <summary>
        /// Only flips and saves; the recalculation comes from OnTimeCalcPropertyChanged, which
        /// reacts to an IsAddition change notification.
        /// </summary>
        private void OnChangeOrientation(TimeCalcButtonItem item)
        {
            if (item == null)
            {
                return;
            }

            item.IsAddition = !item.IsAddition;

            SaveState();
        }

        /// <summary>
        /// Raising PropertyChanged lets bindings pick up a collection replaced by Init.
        /// </summary>
        public ObservableRangeCollection<ITimeCalcItem> TimeItems
        {
            get => _timeItems;
            set
            {
                _timeItems = value;
                OnPropertyChanged();
            }
        }

        public FormattedString ResultString
        {
            get => _resultPeriodString;
            private set
            {
                _resultPeriodString = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Keeps a running total that starts with addition; each operator sets the sign for the
        /// entries after it, and entries without a time are skipped. For [6h, +, 2h, -, 1h] the
        /// total goes 6h, 8h, 7h. SubTotal is set only on entries between the first and last
        /// positions of a list longer than two items, so here only 2h shows 8h.
        /// </summary>
        private void CalculatePeriodBetweenDates()
        {
            var result = new FormattedString();
            var time = TimeSpan.Zero;
            var sign = true;

            for (var index = 0; index < TimeItems.Count; index++)
            {
                var timeItem = TimeItems[index];
                if ((timeItem is TimeCalcItem timeCalcItem) && timeCalcItem.Time.HasValue)
                {
                    time = sign ? time + timeCalcItem.Time.Value : time - timeCalcItem.Time.Value;

                    // The first and last entries get no subtotal: the first would just repeat its
                    // own value and the last would match the final result.
                    if (index >= 1 && index < TimeItems.Count - 1 && TimeItems.Count > 2)
                    {
                        timeCalcItem.SubTotal = time;
                    }
                    else
                    {
                        timeCalcItem.SubTotal = null;
                    }
                }
                else if (timeItem is TimeCalcButtonItem timeCalcButtonItem)
                {
                    sign = timeCalcButtonItem.IsAddition;
                }
            }

            // Hours come from TotalHours truncated, so 26h30m shows as 26 hours 30 minutes, with
            // days folded into hours and seconds ignored. A positive total under one minute adds
            // no spans.
            if (time.IsGreatThanZero())
            {
                var hours = (int) time.TotalHours;
                if (hours > 0)
                {
                    WriteSpans(result, hours, StringManager.GetHoursDurationNominative(hours));
                }

                if (time.Minutes > 0)
                {
                    WriteSpans(result, time.Minutes, StringManager.GetMinutesDurationNominative(time.Minutes));
                }
            }
            else if (time.IsZero())
            {
                result.Spans.Add(new Span()
                    .Text("0")
                    .Font(FontHelper.CaptionFontSize, FontAttributes.Bold)
                    .TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));
            }
            else
            {
                result.Spans.Add(new Span()
                    .Text(LocalizedResources.TimeCalc_Error_1)
                    .Font(FontHelper.PrimaryTextFontSize, FontAttributes.None)
                    .TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));
            }

            // Fires on every recalculation, including the one at construction.
            Analytics.TrackEvent(AnalyticEvents.UseTimeCalc, new Dictionary<string, string>
            {
                {"type", "timeCalc"},
            });

            ResultString = result;
        }

        /// <summary>
        /// Serializes the list as sum and operation DTOs, the same shapes Init reads back; entries
        /// without a time are not saved.
        /// </summary>
        private void SaveState()
        {
            var data = new List<object>();

            foreach (var item in TimeItems)
            {
                if (item is TimeCalcItem timeCalcItem && timeCalcItem.Time.HasValue)
                {
                    data.Add(new TimeCalcSumDto
                    {
                        Time = timeCalcItem.Time.Value
                    });

                    continue;
                }

                if (item is TimeCalcButtonItem timeCalcButtonItem)
                {
                    data.Add(new TimeCalcOperationDto
                    {
                        IsAddition = timeCalcButtonItem.IsAddition
                    });
                }
            }

            TimeCalcSettings.LastTimeCalcInput = JsonHelper.Serialize(data);
        }

        /// <summary>
        /// The number is drawn bold at caption size and the unit word at normal size; a space span
        /// goes before each later group, giving "7 hours 30 minutes".
        /// </summary>
        private static void WriteSpans(FormattedString formattedString, int value, string stringValue)
        {
            if (formattedString.Spans.Count > 0)
            {
                formattedString.Spans.Add(new Span().Text(" "));
            }

            formattedString.Spans.Add(new Span()
                .Text(value.ToString())
                .Font(FontHelper.CaptionFontSize, FontAttributes.Bold)
                .TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));

            formattedString.Spans.Add(new Span()
                .Text(" " + stringValue)
                .Font(FontHelper.PrimaryTextFontSize, FontAttributes.None)
                .TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark));
        }

        /// <summary>
        /// Only Time and IsAddition changes trigger recalculation and saving, and only once _isInit
        /// is set.
        /// </summary>
        private void OnTimeCalcPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(TimeCalcItem.Time):
                case nameof(TimeCalcButtonItem.IsAddition):
                    if (_isInit)
                    {
                        CalculatePeriodBetweenDates();
                        SaveState();
                    }

                    break;
            }
        }
    }
}
