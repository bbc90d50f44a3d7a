/*
 * Builds a one-day popup that lists the day's sleeps, with a wake entry between each pair of
 * consecutive sleeps, and the day's events, with a gap entry where time passes between consecutive
 * events. All the work happens in the constructor, which fills two stacks in the order of the
 * given lists. A null or empty list hides that section's label and stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Features.Reports.Controls.Diagrams.Common;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Extensions;
using Xamarin.Forms.Xaml;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Features.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SleepDiagramTotalInfoPopup : PopupBase
    {
        public SleepDiagramTotalInfoPopup(
            DateTime date,
            IReadOnlyList<ISleep> sleeps = null,
            IReadOnlyList<IEvent> events = null)
        {
            // InitializeComponent creates the XAML controls, such as ctrlContent, so it must run
            // before anything below uses them.
            this.InitializeComponent();
            this.SetContentAppearance(this.ctrlContent);

            // title 
            this.ctrlTitle.Text = I18nHelper.DayMonthFull(date);

            this.btnCancel.Command = this.DismissCommand;

            if (sleeps != null && sleeps.Any())
            {
                for (var i = 0; i < sleeps.Count; i++)
                {
                    var sleep = sleeps[i];
                    this.stkSleeps.Children.Add(new SimpleSleepWidget(sleep));

                    // For the last sleep this yields null, so no wake follows it.
                    var nextSleep = sleeps.ElementAtOrDefault(i + 1);
                    if (nextSleep != null)
                    {
                        // The wake counts as night only when both neighbouring sleeps are night
                        // sleeps; a night sleep followed by a day nap gives a day wake.
                        var nextDay = sleep.IsNight && nextSleep.IsNight;
                        var wake = new WakeDto(
                            start: sleep.EndOrNow(),
                            end: nextSleep.Start,
                            isNight: nextDay);

                        this.stkSleeps.Children.Add(new SimpleWakeWidget(wake));
                    }
                }
            }
            else
            {
                this.lblSleeps.IsVisible = false;
                this.stkSleeps.IsVisible = false;
            }

            if (events != null && events.Any())
            {
                for (var i = 0; i < events.Count; i++)
                {
                    var evt = events[i];
                    this.stkEvents.Children.Add(new SimpleEventWidget(evt));

                    var nextEvent = events.ElementAtOrDefault(i + 1);
                    // Times are compared at minute precision, so an event ending at 10:15:40 and a
                    // next one starting at 10:15:10 both trim to 10:15, the difference is zero,
                    // and no gap is added.
                    if (nextEvent != null && (nextEvent.Start.TrimSeconds() - evt.EndOrStart().TrimSeconds()).IsGreatThanZero())
                    {
                        var gap = new EventGapDto(start: evt.EndOrStart().TrimSeconds(), nextEvent.Start.TrimSeconds());
                        this.stkEvents.Children.Add(new SimpleGapWidget(gap));
                    }

                }
            }
            else
            {
                this.lblEvents.IsVisible = false;
                this.stkEvents.IsVisible = false;
            }
        }
    }
}
