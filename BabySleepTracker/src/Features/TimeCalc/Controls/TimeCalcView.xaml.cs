/*
 * Holds a list of time entries separated by addition or subtraction operator items, totals them,
 * and shows the total as a formatted hours-and-minutes string. Init rebuilds the list from JSON
 * stored in TimeCalcPreferences, or from a default when nothing usable is stored, and subscribes
 * to each item's PropertyChanged. Adding, removing or editing items recalculates the total through
 * CalculatePeriodBetweenDates and writes the list back through SaveState. The constructor fills
 * the list before loading the XAML and sets _isInit only afterwards, so property changes before
 * that point neither recalculate nor save. An InitTimeCalcControlMessage reloads the list and
 * recalculates.
 */
using BabySleepTracker.Features.TimeCalc.Models;
using BabySleepTracker.Features.TimeCalc.Pages;
using BabySleepTracker.Features.TimeCalc.ViewModels.Items;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Resources;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.TimeCalc.Controls
{
    public partial class TimeCalcView : Grid
    {
        /// <summary>
        /// Stays false until the constructor has loaded the XAML; OnTimeCalcPropertyChanged neither
        /// recalculates nor saves while it is false.
        /// </summary>
        private bool _isInit = false;

        private FormattedString _resultPeriodString;

        private ObservableRangeCollection<ITimeCalcItem> _timeItems = new ObservableRangeCollection<ITimeCalcItem>();

        public TimeCalcView()
        {
            // Publishing this message rebuilds TimeItems from the stored input and refreshes the
            // result, so outside changes to the preference become visible.
            EventAggregator.Subscribe<InitTimeCalcControlMessage>(this, () =>
            {
                Init();
                CalculatePeriodBetweenDates();
            });

            // Runs before InitializeComponent so TimeItems already holds the restored list when
            // the XAML is loaded.
            Init();

            InitializeComponent();

            btnAction.Margin = PageHelper.GetBottomButtonMargin(TimeCalcPage.Current);
            // Set only after the XAML has loaded, so property changes raised during loading are
            // ignored by OnTimeCalcPropertyChanged.
            _isInit = true;

            CalculatePeriodBetweenDates();
        }

        private void Init()
        {
            object[] timeCalcItems = null;

            // Items come back typed as object, so besides the DTO types the loop also has to
            // handle raw JsonElement values.
            if (!string.IsNullOrEmpty(TimeCalcPreferences.LastTimeCalcInput))
            {
                timeCalcItems = JsonHelper.Deserialize<object[]>(TimeCalcPreferences.LastTimeCalcInput);
            }

            // A missing or empty stored array falls back to 6h + 2h, which totals 8 hours.
            if (timeCalcItems == null || !timeCalcItems.Any())
            {
                timeCalcItems = new object[]
                {
                    new TimeCalcSumDto
                    {
                        Time = TimeSpan.FromHours(6)
                    },
                    new TimeCalcOperationDto
                    {
                        IsAddition = true
                    },
                    new TimeCalcSumDto
                    {
                        Time = TimeSpan.FromHours(2)
                    }
                };
            }

            var items = new System.Collections.Generic.List<ITimeCalcItem>();

            foreach (var arrayItem in timeCalcItems)
            {
                if (arrayItem is TimeCalcSumDto sum)
                {
                    items.Add(new TimeCalcItem(sum.Time, RemoveTimeItemCommand));
                }
                else if (arrayItem is TimeCalcOperationDto operation)
                {
                    items.Add(new TimeCalcButtonItem(operation.IsAddition, ChangeOperationCommand));
                }
                else if (arrayItem is System.Text.Json.JsonElement element)
                {
                    // Camel-case and Pascal-case keys are both accepted, so JSON written with
                    // either naming loads. A time is read as a string and parsed by
                    // TimeSpanHelper. An element with none of these keys is skipped.
                    if (element.TryGetProperty("time", out var timeProperty))
                    {
                        items.Add(new TimeCalcItem(TimeSpanHelper.StringToTimeSpan(timeProperty.GetString()), RemoveTimeItemCommand));
                    }
                    else if (element.TryGetProperty("Time", out var timePropertyOld))
                    {
                        items.Add(new TimeCalcItem(TimeSpanHelper.StringToTimeSpan(timePropertyOld.GetString()), RemoveTimeItemCommand));
                    }
                    else if (element.TryGetProperty("isAddition", out var isAdditionProperty))
                    {
                        items.Add(new TimeCalcButtonItem(isAdditionProperty.GetBoolean(), ChangeOperationCommand));
                    }
                    else if (element.TryGetProperty("IsAddition", out var isAdditionPropertyOld))
                    {
                        items.Add(new TimeCalcButtonItem(isAdditionPropertyOld.GetBoolean(), ChangeOperationCommand));
                    }
                }
            }

            // An operator has no left operand when it comes first, so it is dropped. Only one
            // leading operator is removed.
            if (items.FirstOrDefault() is TimeCalcButtonItem)
            {
                items.RemoveAt(0);
            }

            TimeItems = new ObservableRangeCollection<ITimeCalcItem>(items);

            // Each item that raises PropertyChanged is hooked up, so editing a time or flipping an
            // operator recalculates and saves.
            foreach (INotifyPropertyChanged notifyObject in TimeItems.OfType<INotifyPropertyChanged>())
            {
                notifyObject.PropertyChanged += OnTimeCalcPropertyChanged;
            }
        }

        /// <summary>
        /// The expression body calls CommandHelper.Create on every access.
        /// </summary>
        public ICommand AddTimeItemCommand => CommandHelper.Create(OnAddTimeItem);

        private ICommand RemoveTimeItemCommand => CommandHelper.Create<TimeCalcItem>(OnRemoveTimeItem);

        private ICommand ChangeOperationCommand => CommandHelper.Create<TimeCalcButtonItem>(OnChangeOrientation);

        private void OnAddTimeItem()
        {
            // Adding is refused while any time entry has no value, so an empty entry has to be
            // filled in first.
            if (TimeItems.OfType<TimeCalcItem>().Any(x => !x.Time.HasValue))
            {
                return;
            }

            // Handlers are detached from every item and then attached again, so the existing items
            // are not subscribed twice and the two new items are included.
            foreach (INotifyPropertyChanged notifyObject in TimeItems.OfType<INotifyPropertyChanged>())
            {
                notifyObject.PropertyChanged -= OnTimeCalcPropertyChanged;
            }

            // Appends an addition operator and a 1-hour entry. For example, 6h + 2h becomes 6h +
            // 2h + 1h, which totals 9h.
            TimeItems.Add(new TimeCalcButtonItem(true, ChangeOperationCommand));
            TimeItems.Add(new TimeCalcItem(TimeSpan.FromHours(1), RemoveTimeItemCommand));

            foreach (INotifyPropertyChanged notifyObject in TimeItems.OfType<INotifyPropertyChanged>())
            {
                notifyObject.PropertyChanged += OnTimeCalcPropertyChanged;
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

            // The count includes operators. A single remaining item is kept, so the list is never
            // emptied.
            if (TimeItems.Count == 1)
            {
                return;
            }

            foreach (INotifyPropertyChanged notifyObject in TimeItems.OfType<INotifyPropertyChanged>())
            {
                notifyObject.PropertyChanged -= OnTimeCalcPropertyChanged;
            }

            // A time entry is removed together with the operation just before it, so the
            // alternation survives. The entry at index 0 has no preceding operation and is removed
            // together with the operation just after it.
            var index = TimeItems.IndexOf(item);
            // Example: removing B from [A, +, B, -, C] removes the "+" at index 1 first, then B,
            // which leaves [A, -, C].
            if (index > 0)
            {
                TimeItems.RemoveAt(index - 1);
            }
            else if (index == 0 && TimeItems.Count > 1)
            {
                // Example: removing A from [A, +, B, -, C] removes the "+" at index 1, giving [A,
                // B, -, C], and then A, which leaves [B, -, C].
                TimeItems.RemoveAt(1);
            }

            // Removes by reference because the operator removal has already shifted the indexes.
            TimeItems.Remove(item);

            foreach (INotifyPropertyChanged notifyObject in TimeItems.OfType<INotifyPropertyChanged>())
            {
                notifyObject.PropertyChanged += OnTimeCalcPropertyChanged;
            }

            CalculatePeriodBetweenDates();
            SaveState();
        }

        private void OnChangeOrientation(TimeCalcButtonItem item)
        {
            if (item == null)
            {
                return;
            }

            // Only the state is saved here. Recalculation happens only if the item raises
            // PropertyChanged for IsAddition, which OnTimeCalcPropertyChanged handles.
            item.IsAddition = !item.IsAddition;
            SaveState();
        }

        public ObservableRangeCollection<ITimeCalcItem> TimeItems
        {
            get => _timeItems;
            set
            {
                _timeItems = value;
                // Notifies bindings through the BindableObject member, using the caller's property
                // name.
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
        /// Works left to right: each time entry is applied with the most recent operator, and the
        /// first entry is added because isAddition starts true. Entries without a value are
        /// skipped. Example: 6h + 2h - 30m gives 7h 30m.
        /// </summary>
        private void CalculatePeriodBetweenDates()
        {
            var totalResult = new FormattedString();

            var totalMilliseconds = TimeSpan.Zero;
            var isAddition = true;

            for (int i = 0; i < TimeItems.Count; i++)
            {
                ITimeCalcItem item = TimeItems[i];

                if (item is TimeCalcItem itemTimeCalc && itemTimeCalc.Time.HasValue)
                {
                    totalMilliseconds = isAddition ? totalMilliseconds + itemTimeCalc.Time.Value : totalMilliseconds - itemTimeCalc.Time.Value;

                    // Only entries strictly between the first and last positions get a running
                    // subtotal. In [6h, +, 2h, -, 30m] the entry at index 2 gets 8h, and both ends
                    // get null. With [6h, +, 2h], index 2 is the last position, so no entry gets a
                    // subtotal.
                    if (i >= 1 && i < TimeItems.Count - 1 && TimeItems.Count > 2)
                    {
                        itemTimeCalc.SubTotal = totalMilliseconds;
                    }
                    else
                    {
                        itemTimeCalc.SubTotal = null;
                    }
                }
                else if (item is TimeCalcButtonItem itemTimeCalcButton)
                {
                    isAddition = itemTimeCalcButton.IsAddition;
                }
            }

            if (totalMilliseconds.IsGreatThanZero())
            {
                // Whole hours come from TotalHours rather than Hours, so 26h 30m shows as 26 hours
                // and 30 minutes instead of wrapping at a day. Seconds are dropped, so a positive
                // total under one minute adds no spans.
                var hours = (int)totalMilliseconds.TotalHours;
                if (hours > 0)
                {
                    WriteSpans(totalResult, hours, StringManager.GetHoursDurationNominative(hours));
                }

                if (totalMilliseconds.Minutes > 0)
                {
                    WriteSpans(totalResult, totalMilliseconds.Minutes, StringManager.GetMinutesDurationNominative(totalMilliseconds.Minutes));
                }
            }
            else if (totalMilliseconds.IsZero())
            {
                // A total of exactly zero is shown as a bold "0" in header size.
                totalResult.Spans.Add(new Span().Text("0")
                    .Font(FontSizes.Header, FontAttributes.Bold)
                    .TextColor(BabySleepTracker.Resources.Colors.PrimaryTextLight, BabySleepTracker.Resources.Colors.PrimaryTextDark));
            }
            else
            {
                // A negative total shows a localized error text instead of a value.
                totalResult.Spans.Add(new Span().Text(LocalizedResources.TimeCalc_Error_1)
                    .Font(FontSizes.Body)
                    .TextColor(BabySleepTracker.Resources.Colors.PrimaryTextLight, BabySleepTracker.Resources.Colors.PrimaryTextDark));
            }

            // A new FormattedString is assigned on every run, so the setter raises a change each
            // time.
            ResultString = totalResult;
        }

        private void SaveState()
        {
            var timeCalcItems = new System.Collections.Generic.List<object>();
            foreach (ITimeCalcItem item in TimeItems)
            {
                // Time entries without a value are not written, while every operator is.
                if (item is TimeCalcItem itemTimeCalc && itemTimeCalc.Time.HasValue)
                {
                    timeCalcItems.Add(new TimeCalcSumDto
                    {
                        Time = itemTimeCalc.Time.Value
                    });
                }
                else if (item is TimeCalcButtonItem itemTimeCalcButton)
                {
                    timeCalcItems.Add(new TimeCalcOperationDto
                    {
                        IsAddition = itemTimeCalcButton.IsAddition
                    });
                }
            }

            // Replaces the whole stored array, and Init reads it back later.
            TimeCalcPreferences.LastTimeCalcInput = JsonHelper.Serialize(timeCalcItems);
        }

        private static void WriteSpans(FormattedString formattedString, int value, string stringValue)
        {
            // Puts a space between the hours group and the minutes group, but not before the first
            // group.
            if (formattedString.Spans.Count > 0)
            {
                formattedString.Spans.Add(new Span().Text(" "));
            }

            // The number is bold in header size and its unit label is in body size, and both use
            // the light and dark text colors.
            formattedString.Spans.Add(new Span().Text(value.ToString())
                .Font(FontSizes.Header, FontAttributes.Bold)
                .TextColor(BabySleepTracker.Resources.Colors.PrimaryTextLight, BabySleepTracker.Resources.Colors.PrimaryTextDark));

            formattedString.Spans.Add(new Span().Text(" " + stringValue)
                .Font(FontSizes.Body)
                .TextColor(BabySleepTracker.Resources.Colors.PrimaryTextLight, BabySleepTracker.Resources.Colors.PrimaryTextDark));
        }

        private void OnTimeCalcPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Time and IsAddition changes react. Any other property name, including SubTotal
            // written by CalculatePeriodBetweenDates, is ignored.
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
