/*
 * Facade contract that exposes one repository for entities derived from DbEntity_Old, paired with
 * app objects derived from DtoBase.
 */
using BabySleepTracker.Data.Models.Db;
using BabySleepTracker.Data.Models.Dto;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.DataServices.Interfaces
{
    public interface IDataFacadeBase<TDb, TDto>
        where TDb : DbEntity_Old
        where TDto : DtoBase
    {
        ISqliteRepositoryBaseOld<TDb, TDto> Repo { get; }
    }
}
