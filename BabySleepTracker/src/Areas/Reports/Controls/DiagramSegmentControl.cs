/*
 * A tappable bordered segment of a sleep diagram, whose fill color follows SegmentType in both
 * light and dark themes. A tap reads the DiagramDataSegment from BindingContext and builds a
 * SleepSegmentInfo or a WakeSegmentInfo for it. Sleep info is loaded from the sleep repository on
 * a background task and filled in with place and tag names from InMemoryCache. Events in the
 * period can be attached before SleepDiagramInfoPopup is pushed.
 */
using BabySleepTracker.Areas.Popups;
using BabySleepTracker.Areas.Reports.ViewModels.Diagram;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers.Shared.Languages;
using BabySleepTracker.Resources;
using BabySleepTracker.Resources.Views.Main;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Reports.Controls
{
    public sealed class DiagramSegmentControl : BorderWithTap
    {
        public static readonly BindableProperty SegmentTypeProperty = BindableProperty.Create(nameof(SegmentType),
            typeof(DiagramSegmentTypeEnum), typeof(DiagramSegmentControl), DiagramSegmentTypeEnum.None,
            propertyChanged: OnSegmentTypeChanged);

        public DiagramSegmentControl()
        {
            // TapCommand creates a new command on every read, so it is read once here and kept in
            // Command.
            Command = TapCommand;
        }

        private ICommand TapCommand => CommandHelper.Create(OnTapCommand);

        private async Task OnTapCommand()
        {
            // A control without a DiagramDataSegment as its context ignores taps.
            if (BindingContext is not DiagramDataSegment diagramData)
                return;

            DiagramSegmentInfoBase info = null;
            switch (diagramData.Type)
            {
                case DiagramSegmentTypeEnum.DaySleep:
                case DiagramSegmentTypeEnum.NightSleep:
                    var repo = DependencyContainer.Current.Resolve<ISleepRepository>();
                    // The lookup runs on a background task to keep it off the UI thread. If no
                    // sleep is found, the tap ends with no popup.
                    var sleep = await Task.Run(() => repo.Find(diagramData.ParentId));
                    if (sleep == null)
                        return;

                    SleepSegmentInfo sleepInfo;
                    // With no day calculation, the popup covers the whole stored sleep rather than
                    // the part drawn in this segment.
                    if (AppSettings.DayCalculation == DayCalculationEnum.None)
                    {
                        sleepInfo = new SleepSegmentInfo(sleep);
                    }
                    else if (diagramData.IsHoursDiagram)
                    {
                        DateTime start;
                        DateTime end;
                        // On the hours diagram, a sleep that crosses midnight is split at
                        // ParentEnd.Date. Example: for a sleep from 22:00 to 06:00 the next day, a
                        // segment starting on the first day shows 22:00–00:00 and a later segment
                        // shows 00:00–06:00.
                        if (diagramData.ParentStart.Date != diagramData.ParentEnd.Date)
                        {
                            if (diagramData.Start.Date < diagramData.ParentEnd.Date)
                            {
                                start = diagramData.ParentStart;
                                end = diagramData.ParentEnd.Date;
                            }
                            else
                            {
                                start = diagramData.ParentEnd.Date;
                                end = diagramData.ParentEnd;
                            }
                        }
                        else
                        {
                            start = diagramData.ParentStart;
                            end = diagramData.ParentEnd;
                        }

                        // A sleep still in progress has no EndTime, so its parent end falls back
                        // to the current time.
                        sleepInfo = new SleepSegmentInfo(start, end)
                        {
                            ParentStart = sleep.StartTime,
                            ParentEnd = sleep.EndTime ?? NodaTimeHelper.Now,
                            Id = sleep.DbId,
                            Comment = sleep.Comment,
                            IsNight = sleep.IsNight
                        };
                    }
                    else
                    {
                        // Other diagrams show exactly the segment's own span.
                        sleepInfo = new SleepSegmentInfo(diagramData.Start, diagramData.End)
                        {
                            ParentStart = sleep.StartTime,
                            ParentEnd = sleep.EndTime ?? NodaTimeHelper.Now,
                            Id = sleep.DbId,
                            Comment = sleep.Comment,
                            IsNight = sleep.IsNight
                        };
                    }

                    // The second place is looked up only when a first place is set. Ids missing
                    // from the cache leave the matching field unset.
                    if (sleep.SleepPlaceId.HasValue)
                    {
                        if (InMemoryCache.Places.TryGetValue(sleep.SleepPlaceId.Value, out var commonPlace))
                        {
                            sleepInfo.Place = commonPlace.Header;
                        }

                        if (sleep.SecondSleepPlaceId.HasValue)
                        {
                            if (InMemoryCache.Places.TryGetValue(sleep.SecondSleepPlaceId.Value, out var secondPlace))
                            {
                                sleepInfo.PlaceSecond = secondPlace.Header;
                            }
                        }
                    }

                    // Tag ids that are not in the cache are skipped.
                    foreach (var tagId in sleep.Tags)
                    {
                        if (InMemoryCache.Tags.TryGetValue(tagId, out var tag))
                        {
                            sleepInfo.Tags.Add(tag);
                        }
                    }

                    info = sleepInfo;
                    break;
                case DiagramSegmentTypeEnum.Wake:
                    // Wake info comes only from the segment's parent bounds, with no repository
                    // lookup.
                    info = new WakeSegmentInfo(diagramData.ParentStart, diagramData.ParentEnd)
                    {
                        ParentStart = diagramData.ParentStart,
                        ParentEnd = diagramData.ParentEnd
                    };
                    break;
            }

            // A None segment, or any type not handled above, leaves info null, so no popup opens.
            if (info != null)
            {
                if (EventSettings.ShowSleepEvents)
                {
                    var eventsRepository = DependencyContainer.Current.Resolve<IEventRepository>();
                    // Events are read only when the setting is on, for the span between info.Start
                    // and info.End and for the selected child.
                    info.Events = await Task.Run(() =>
                        eventsRepository.GetEventsByPeriod(info.Start, info.End, AppSettings.SelectedChildId));
                }

                var page = new SleepDiagramInfoPopup(info);
                await PopupNavigation.Instance.PushAsync(page);
            }
        }

        public DiagramSegmentTypeEnum SegmentType
        {
            get => (DiagramSegmentTypeEnum)GetValue(SegmentTypeProperty);
            set => SetValue(SegmentTypeProperty, value);
        }

        /// <summary>
        /// Maps the segment type to a light and dark pair for NormalColor. None and any unlisted
        /// value become transparent in both themes.
        /// </summary>
        private static void OnSegmentTypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (DiagramSegmentControl)bindable;
            var segmentType = (DiagramSegmentTypeEnum)newValue;
            (Color Light, Color Dark) colors;
            switch (segmentType)
            {
                case DiagramSegmentTypeEnum.NightSleep:
                    colors = (Colors.NightLight, Colors.NightDark);
                    break;

                case DiagramSegmentTypeEnum.DaySleep:
                    colors = (Colors.DayLight, Colors.DayDark);
                    break;

                case DiagramSegmentTypeEnum.Wake:
                    colors = (Colors.InputLight, Colors.InputDark);
                    break;


                default:
                    colors = (Color.Transparent, Color.Transparent);
                    break;
            }

            control.SetAppThemeColor(NormalColorProperty, colors.Light, colors.Dark);
        }
    }
}
