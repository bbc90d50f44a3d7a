/*
 * Child storage contract built on the older generic base. It adds the idea of one selected child.
 */
using BabySleepTracker.Data.Models.Db.Children;
using BabySleepTracker.Data.Models.Dto.Children;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.Children
{
    public interface IChildrenRepository : ISqliteRepositoryBaseOld<ChildItemDb, ChildDto>
    {
        /// <summary>
        /// При создании нового ребенка сразу его делаем выбранным
        /// </summary>
        /// <param name="dto"></param>
        void AddAndSetSelected(ChildDto dto);

        /// <summary>
        /// Selects an existing child by its database id, while AddAndSetSelected selects a child it
        /// has just added.
        /// </summary>
        void SetSelected(int id);
    }
}
