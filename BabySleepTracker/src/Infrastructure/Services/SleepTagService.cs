/*
 * Deletes a sleep tag and first strips it from every sleep that carries it. It then clears the
 * cached tag list so it is reloaded.
 */
using System.Linq;
using BabySleepTracker.Data;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed class SleepTagService : ISleepTagService
    {
        private readonly ISleepTagRepository _sleepTagRepository;
        private readonly ISleepRepository _sleepRepository;

        public void RemoveTag(int tagId)
        {
            // The query matches sleeps whose Tags contain the bare id or the id followed by the
            // separator. Each match is then checked again with the int id before RemoveTag is
            // called.
            string tagId1 = tagId.ToString();
            string tagId2 = tagId.ToString() + Const.Separator;
            var sleeps = _sleepRepository.All(x => x.Tags.Contains(tagId1) || x.Tags.Contains(tagId2));
            if (sleeps.Any())
            {
                foreach (var sleep in sleeps)
                {
                    if (sleep.Tags.Contains(tagId))
                        sleep.RemoveTag(tagId);
                }

                // All changed sleeps are saved in one call, and only when at least one matched.
                _sleepRepository.AddOrUpdate(sleeps);
            }

            // The tag is deleted even when no sleep used it.
            _sleepTagRepository.Delete(tagId);
            InMemoryCache.Tags = null;
        }

        public SleepTagService(ISleepTagRepository sleepTagRepository, ISleepRepository sleepRepository)
        {
            _sleepTagRepository = sleepTagRepository;
            _sleepRepository = sleepRepository;
        }
    }
}
