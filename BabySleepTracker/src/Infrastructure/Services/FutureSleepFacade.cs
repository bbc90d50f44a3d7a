/*
 * Converts a child's planned sleeps whose start time has passed into recorded sleeps, then deletes
 * those plans. CheckFutureSleeps reads plans through the planning repository and writes sleeps
 * through the sleep repository, passing true as the second argument of both writes.
 */
using System.Linq;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed class FutureSleepFacade : IFutureSleepFacade
    {
        private readonly ISleepRepository _sleepRepository;
        private readonly IPlanningSleepRepository _planningSleepRepository;

        /// <summary>
        /// Returns true when at least one plan was overdue, even if none of those plans produced a
        /// new sleep.
        /// </summary>
        public bool CheckFutureSleeps(string childId)
        {
            var result = false;

            var all = _planningSleepRepository.All(x => x.ChildIdForSync == childId);
            var now = TimeZoneHelper.Now().TrimSeconds();

            // A plan counts as overdue only when its start is strictly before the current time as
            // given by TrimSeconds.
            foreach (var item in all.Where(x => x.Start < now))
            {
                result = true;

                // Queried on each pass, after any sleep saved on the previous pass.
                var lastSleep = _sleepRepository.GetLastSleep(childId);

                // A new sleep is started only when the child has no sleep yet or the last one has
                // ended; otherwise the plan is dropped without being recorded.
                if (lastSleep == null || lastSleep.End.HasValue)
                {
                    // The child IDs come from the cached child, not from the childId argument.
                    var sleep = new SleepDto
                    {
                        ChildId = ChildrenRepository.Cache.DbId,
                        ChildIdForSync = ChildrenRepository.Cache.SyncId,
                        IsNight = DayTimeHelper.IsNightTime(item.Start.TimeOfDay),
                        Start = item.Start
                    };

                    if (!string.IsNullOrWhiteSpace(item.PlaceId))
                    {
                        sleep.Places.Add(item.PlaceId);
                    }

                    _sleepRepository.AddOrUpdate(sleep, true);
                }

                // The plan is deleted in both branches, so it is never considered again.
                _planningSleepRepository.Delete(item.DbId, true);
            }

            return result;
        }

        public FutureSleepFacade(
            ISleepRepository sleepRepository,
            IPlanningSleepRepository planningSleepRepository)
        {
            _sleepRepository = sleepRepository;
            _planningSleepRepository = planningSleepRepository;
        }
    }
}
