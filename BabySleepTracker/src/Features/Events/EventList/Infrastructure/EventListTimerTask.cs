/*
 * Timer task that refreshes the attached event list view model, but only while one is attached and
 * its selected date is today; Order is never assigned here, so it stays null.
 */
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Timer;

namespace BabySleepTracker.Features.Events.EventList.Infrastructure
{
    public sealed class EventListTimerTask : IAppTimerTask
    {
        public async Task ExecuteAsync()
        {
            if (ViewModel != null && NodaTimeHelper.IsToday(ViewModel.SelectedDate))
            {
                await ViewModel.ForceRefresh();
            }
        }

        public int? Order { get; }

        public EventListViewModel? ViewModel { private get; set; }
    }
}
