/*
 * A child repository on the older base that adds calls to add a child as the selected one or to
 * select an existing one.
 */
using BabySleepTracker.Infrastructure.Data.Repositories.Base;
using BabySleepTracker.Models.Db.Children;
using BabySleepTracker.Models.Dto.Children;

namespace BabySleepTracker.Infrastructure.Data.Repositories.Children
{
    public interface IChildrenRepository : ISqliteRepositoryBaseOld<ChildItemDb, ChildDto>
    {
        void AddAndSetSelected(ChildDto dto);

        /// <summary>
        /// Takes the integer key, while other repositories take child ids as strings.
        /// </summary>
        void SetSelected(int id);
    }
}
