/*
 * View model for one event row: it wraps an EventDto and turns it into the formatted texts the
 * cell binds to. The content text and the two time labels are built lazily on first read and
 * cached, so TimeState and EventCategoryText must be set before the view first reads them. The top
 * label shows the end time when the event has ended and otherwise its start, while the bottom
 * label shows the start only for ended events. The rest texts and their tap popups measure the
 * time between the event and the edges of its parent sleep or wake period.
 */
using Xamarin.Forms;
using BabySleepTracker.Areas.Events.List.ViewModels.Items.Base;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Areas.Events.List.Models;
using System;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Enums;
using System.Threading.Tasks;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Resources;
using Xamarin.Essentials;

namespace BabySleepTracker.Areas.Events.List.ViewModels.Items
{
    public sealed class EventCellItem : EventListCellItemBase, IEvent
    {
        /// <summary>
        /// The day the list section stands for; the time labels append a date only when the event's
        /// day differs from it.
        /// </summary>
        private readonly DateTime _currentDate;
        private FormattedString? _eventContent;
        private FormattedString? _topTimeText;
        private FormattedString? _bottomTimeText;

        public EventCellItem(EventDto eventItem, EventParentTypeEnum parentType,
            ISleepOrWakeDto? parentSleepOrWake, DateTime currentDate) : base(parentSleepOrWake, parentType)
        {
            InnerItem = eventItem;
            _currentDate = currentDate;
        }
        /// <summary>
        /// Not assigned in the constructor; the code that builds the list sets these commands after
        /// construction.
        /// </summary>
        public ICommand TapOnEndTimeCommand { get; set; }
        public ICommand TapOnStartCommand { get; set; }
        public EventDto InnerItem { get; }
        public int Id => InnerItem.DbId;
        public FormattedString EventContent
        {
            get
            {
                // Built once; later changes to TimeState, EventCategoryText or the comment do not
                // rebuild it.
                if (_eventContent is null)
                {
                    // Past events use the primary text colors and all others the secondary ones;
                    // each span gets both a light and a dark theme color.
                    var primaryColor = TimeState == TimeStateEnum.Past
                        ? Colors.PrimaryTextLight
                        : Colors.SecondaryTextLight;
                    var secondaryColor = TimeState == TimeStateEnum.Past
                        ? Colors.PrimaryTextDark
                        : Colors.SecondaryTextDark;
                
                    _eventContent = new FormattedString();
                    _eventContent.Spans.Add(new Span()
                            .Text(EventCategoryText)
                            .Font(FontHelper.SecondaryTextFontSize, FontAttributes.Bold)
                            .TextColor(primaryColor, secondaryColor));
                    // The duration is added only for finished events, giving the category text,
                    // then ": ", then the hours-and-minutes string of InnerItem.GetDuration().
                    if (InnerItem.EndDate.HasValue)
                    {
                        _eventContent.Spans.Add(new Span()
                            .Text(": ")
                            .Font(FontHelper.SecondaryTextFontSize)
                            .TextColor(primaryColor, secondaryColor));
                        _eventContent.Spans.Add(new Span()
                            .Text(StringManager.GetHoursAndMinutesNominativeString(InnerItem.GetDuration()))
                            .Font(FontHelper.SecondaryTextFontSize)
                            .TextColor(primaryColor, secondaryColor));
                    }
                    // A comment goes two line breaks below, trimmed and in italics, always in the
                    // secondary colors whatever the TimeState.
                    if (!string.IsNullOrEmpty(InnerItem.Comment))
                    {
                        _eventContent.Spans.Add(new LineBreak());
                        _eventContent.Spans.Add(new LineBreak());
                        _eventContent.Spans.Add(new Span()
                            .Text(InnerItem.Comment.Trim())
                            .Font(FontHelper.SecondaryTextFontSize, FontAttributes.Italic)
                            .TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark));
                    }
                }

                return _eventContent;
            }
        }
        public DateTime StartDate => InnerItem.StartDate;
        public DateTime? EndDate => InnerItem.EndDate;

        public bool IsNight => ParentType
            is EventParentTypeEnum.Night
            or EventParentTypeEnum.NightWake;
        
        public int? Order { get; set; }
        public int EventCategoryId { get; set; }
        public string? EventCategoryText { get; set; }
        public LightDarkModel EventColor { get; set; }
        public ICommand TopRestTapCommand => CommandHelper.Create(OnTopRestTap);
        public ICommand BottomRestTapCommand => CommandHelper.Create(OnBottomRestTap);
        public ICommand StopEventCommand { get; set; }

        /// <summary>
        /// Shows the span from the event's LastDate to the End of the parent period, titled for a
        /// sleep or a wake by the parent's runtime type.
        /// </summary>
        private async Task OnTopRestTap()
        {
            if (ParentSleepOrWake == null)
            {
                return;
            }

            var title = ParentSleepOrWake is ISleepDto
                ? LocalizedResources.EventsTimeItem_TimeToSleepEnd
                : LocalizedResources.EventsTimeItem_TimeToWakeEnd;
            var duration = InnerItem.LastDate.GetDuration(ParentSleepOrWake.End);
            // Nothing is shown unless the span exceeds zero minutes; a fraction of a minute still
            // counts as positive.
            if (duration.TotalMinutes > 0)
            {
                var message = StringManager.GetHoursAndMinutesNominativeString(duration);
                await PopupManager.ShowInformationAsync(new InformationPopupConfig(title, message) { WithButton = false });
            }
        }
        /// <summary>
        /// Counterpart of OnTopRestTap: it measures from the parent's Start to the event's
        /// StartDate and shows a popup only when that span is positive.
        /// </summary>
        private async Task OnBottomRestTap()
        {
            if (ParentSleepOrWake == null)
            {
                return;
            }

            var title = ParentSleepOrWake is ISleepDto
                ? LocalizedResources.EventsTimeItem_TimeFromSleepStart
                : LocalizedResources.EventsTimeItem_TimeFromWakeStart;
            var duration = ParentSleepOrWake.Start.GetDuration(InnerItem.StartDate);
            if (duration.TotalMinutes > 0)
            {
                var message = StringManager.GetHoursAndMinutesNominativeString(duration);
                await PopupManager.ShowInformationAsync(new InformationPopupConfig(title, message) { WithButton = false });
            }
        }
        public FormattedString TopTimeText
        {
            get
            {
                if (_topTimeText is null)
                {
                    _topTimeText = new FormattedString();
                    // An ended event shows its end time on top, and BottomTimeText then holds the
                    // start; an open event shows its start here and has no bottom text.
                    if (InnerItem.EndDate.HasValue)
                    {
                        _topTimeText.Spans.Add(new Span()
                            .Text(InnerItem.EndDate.Value.ToString("HH:mm"))
                            .Font(FontHelper.SecondaryTextFontSize, FontAttributes.Bold)
                            .TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark));
                        // Example: with a list day of the 3rd and an end on the 4th, the label is
                        // the bold HH:mm time followed by a smaller ", " and the date in the
                        // dd_MMM format.
                        if (_currentDate.Date != InnerItem.EndDate.Value.Date)
                        {
                            _topTimeText.Spans.Add(new Span()
                                .Text(", " + InnerItem.EndDate.Value.ToString(DateFormats.dd_MMM))
                                .Font(FontHelper.SmallestTextFontSize)
                                .TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark));
                        }
                    }
                    else
                    {
                        _topTimeText.Spans.Add(new Span()
                            .Text(InnerItem.StartDate.ToString("HH:mm"))
                            .Font(FontHelper.SecondaryTextFontSize, FontAttributes.Bold)
                            .TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark));
                        if (_currentDate.Date != StartDate.Date)
                        {
                            _topTimeText.Spans.Add(new Span()
                                .Text(", " + InnerItem.StartDate.ToString(DateFormats.dd_MMM))
                                .Font(FontHelper.SmallestTextFontSize)
                                .TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark));
                        }
                    }
                }

                return _topTimeText;
            }
        }
        public string TopRestText
        {
            get
            {
                string result = null;
                // Recomputed on every read, not cached; it stays null when there is no parent or
                // when the setting to show time from sleep start and end is off.
                if (ParentSleepOrWake != null && EventSettings.ShowTimeFromSleepStartAndEnd)
                {
                    result = StringManager.GetHoursAndMinutesString(InnerItem.LastDate.GetDuration(ParentSleepOrWake.End));
                }

                return result;
            }
        }
        public FormattedString BottomTimeText
        {
            get
            {
                // For an open event the cache stays null, so this property returns null and the
                // check runs again on each read.
                if (_bottomTimeText is null && InnerItem.EndDate.HasValue)
                {
                    _bottomTimeText = new FormattedString();
                    _bottomTimeText.Spans.Add(new Span()
                        .Text(InnerItem.StartDate.ToString("HH:mm"))
                        .Font(FontHelper.SecondaryTextFontSize, FontAttributes.Bold)
                        .TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark));
                    if (_currentDate.Date != InnerItem.StartDate.Date)
                    {
                        _bottomTimeText.Spans.Add(new Span()
                            .Text(", " + InnerItem.StartDate.ToString(DateFormats.dd_MMM))
                            .Font(FontHelper.SmallestTextFontSize)
                            .TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark));
                    }
                }

                return _bottomTimeText;
            }
        }
        public string BottomRestText
        {
            get
            {
                string result = null;
                // Same null rules as TopRestText, but measured from the parent's Start to the
                // event's StartDate.
                if (ParentSleepOrWake != null && EventSettings.ShowTimeFromSleepStartAndEnd)
                {
                    result = StringManager.GetHoursAndMinutesString(ParentSleepOrWake.Start.GetDuration(InnerItem.StartDate));
                }

                return result;
            }
        }
        public bool IsLastEvent { get; set; }
        /// <summary>
        /// The stop button needs both the last-event flag, set by the list, and the event's own
        /// CanStop.
        /// </summary>
        public bool IsStopButtonVisible => IsLastEvent && InnerItem.CanStop;

        protected override int Top
        {
            get
            {
                // Top spacing for the row: on a phone the first row gets 6 and all others 3, and
                // on a tablet the values are 10 and 5.
                var result = DeviceHelper.IsPhone
                    ? IsFirst ? 6 : 3
                    : IsFirst ? 10 : 5;
                return result;
            }
        }
        protected override int Bottom
        {
            get
            {
                // Same scheme as Top, but keyed on IsLast for the bottom side.
                var result = DeviceHelper.IsPhone
                    ? IsLast ? 6 : 3
                    : IsLast ? 10 : 5;
                return result;
            }
        }
    }
}
