/*
 * Turns planned sleeps whose start time has passed into recorded sleeps for a child. Each due plan
 * may first close the child's open sleep, then is saved as a new sleep with its start, place and
 * offset, and is then deleted. The last sleep is re-read on every pass, so a sleep created from
 * one plan can be closed by the next due plan.
 */
using System.Linq;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Planning;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed class PlanningSleepService : IPlanningSleepService
    {
        private readonly ISleepRepository _sleepDataFacade;
        private readonly IPlanningSleepRepository _planningSleepRepository;

        /// <summary>
        /// Due plans are those whose Start is before NodaTimeHelper.Now. They are handled in the
        /// order the repository returns them.
        /// </summary>
        public void CheckPlanningSleeps(int childId)
        {
            var plannings = _planningSleepRepository
                .All(x => x.ChildId == childId)
                .Where(x => x.Start < NodaTimeHelper.Now);
            foreach (var planning in plannings)
            {
                var prevSleep = _sleepDataFacade.GetLastSleep(childId);
                if (prevSleep != null)
                {
                    // An open sleep is closed only when IsIntersected holds for its start against
                    // now and the plan's start.
                    if (!prevSleep.EndTime.HasValue
                        && prevSleep.StartTime.IsIntersected(NodaTimeHelper.Now, planning.Start))
                    {
                        // The sleep ends one minute before the plan starts, rounded. Example: a
                        // sleep begun at 13:00 with a plan at 14:30 ends at about 14:29. If that
                        // end would not fall after the start, the rounded current time is used.
                        var endTime = DateHelper.RoundDate(planning.Start.AddMinutes(-1));
                        prevSleep.EndTime = prevSleep.StartTime < endTime
                            ? endTime
                            : DateHelper.RoundDate(NodaTimeHelper.Now);
                        _sleepDataFacade.AddOrUpdate(prevSleep);
                    }
                }

                var sleep = new SleepDto
                {
                    StartTime = planning.Start,
                    ChildId = childId,
                    IsNight = NightTimeHelper.IsNightTime(planning.Start.TimeOfDay),
                    SleepPlaceId = planning.PlaceId,
                    StartOffset = planning.StartOffset
                };
                _sleepDataFacade.AddOrUpdate(sleep);
                // The plan is deleted after its sleep is saved, so a processed plan is not turned
                // into a sleep again on a later call.
                _planningSleepRepository.Delete(planning.DbId);
            }
        }

        public PlanningSleepService(ISleepRepository sleepDataFacade,
            IPlanningSleepRepository planningSleepRepository)
        {
            _sleepDataFacade = sleepDataFacade;
            _planningSleepRepository = planningSleepRepository;
        }
    }
}
