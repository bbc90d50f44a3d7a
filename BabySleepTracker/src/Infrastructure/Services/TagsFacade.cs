/*
 * Deletes a tag and removes it from the tag list of every sleep that carries it.
 */
using System.Linq;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Models.Db.Sleeps;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed class TagsFacade : ITagsFacade
    {
        private readonly ITagRepository _tagRepository;
        private readonly ISleepRepository _sleepRepository;

        public void RemoveTag(string syncId)
        {
            var items = _sleepRepository.All(x => x.Tags != null && x.Tags.Contains(syncId));

            // The sleeps are saved in one batch, and only when some of them held the tag.
            if (items.Any())
            {
                foreach (var item in items)
                {
                    item.Tags.Remove(syncId);
                }

                _sleepRepository.AddOrUpdate(items, true);
            }

            // The tag itself is deleted even when no sleep used it.
            _tagRepository.Delete(x => x.SyncId == syncId, true);
        }

        public TagsFacade(ITagRepository tagRepository, ISleepRepository sleepRepository)
        {
            _tagRepository = tagRepository;
            _sleepRepository = sleepRepository;
        }
    }
}
