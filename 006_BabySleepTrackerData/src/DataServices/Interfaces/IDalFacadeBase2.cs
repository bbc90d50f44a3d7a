using BabySleepTracker.Data.Models.Db;
using BabySleepTracker.Data.Models.Dto;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.DataServices.Interfaces
{
    /// <summary>
    /// Базовая фасад для взаимодействия с базой данных
    /// </summary>
    /// <typeparam name="TDb">Сущность базы данных - должна быть унаследована от DbEntity</typeparam>
    /// <typeparam name="TDto">Объект для приложения - должен быть унаследован от DtoBase</typeparam>
    public interface IDalFacadeBase2<TDb, TDto>
        where TDb : DbEntity
        where TDto : DtoBase
    {
        /// <summary>
        /// Репозиторий для проведения операций с базой данных
        /// </summary>
        ISqliteRepositoryBase<TDb, TDto> Repo { get; }
    }
}
