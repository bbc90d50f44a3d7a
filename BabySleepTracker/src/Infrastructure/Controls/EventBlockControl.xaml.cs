/*
 * Shows a list of events as a vertical sequence of item views, with a gap view between each
 * adjacent pair showing the time between them. Each assignment to Items rebuilds the children of
 * layoutEvents, and a null or empty list hides the control.
 */
using System.Collections.Generic;
using System.Linq;

using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Infrastructure.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventBlockControl : StackLayout
    {
        public EventBlockControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// There is no getter and the list is not stored, so each assignment rebuilds the whole
        /// view.
        /// </summary>
        public IReadOnlyList<EventBlockItem> Items
        {
            set { OnItemsChanged(value); }
        }

        private void OnItemsChanged(IReadOnlyList<EventBlockItem> events)
        {
            // Clearing first keeps repeated assignments from piling up views, and a null list also
            // leaves the layout empty.
            layoutEvents.Children.Clear();

            if (events != null && events.Any())
            {
                IsVisible = true;

                for (var i = 0; i < events.Count; i++)
                {
                    var currentEvent = events[i];
                    var eventItemView = new EventBlockItemControl(currentEvent.Event);
                    layoutEvents.Children.Add(eventItemView);

                    // ElementAtOrDefault yields null past the end, so no gap follows the last
                    // event: three events give two gaps.
                    var nextEvent = events.ElementAtOrDefault(i + 1);
                    if (nextEvent != null)
                    {
                        // The next event's end date is used when set, otherwise its start,
                        // together with the current event's start.
                        var durationBetweenEvent = nextEvent.Event.EndDate.HasValue 
                            ? TimeSpanHelper.GetDuration(nextEvent.Event.EndDate.Value, currentEvent.Event.StartDate)
                            : TimeSpanHelper.GetDuration(nextEvent.Event.StartDate, currentEvent.Event.StartDate);

                        var spaceItem = new EventBlockSpaceItem(durationBetweenEvent);
                        var spaceView = new EventBlockSpaceView { BindingContext = spaceItem };
                        layoutEvents.Children.Add(spaceView);
                    }
                }
            }
            else
            {
                IsVisible = false;
            }
        }
    }
}
