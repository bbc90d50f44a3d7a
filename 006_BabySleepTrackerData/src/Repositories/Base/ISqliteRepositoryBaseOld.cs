/*
 * Generic repository contract for one SQLite table that translates between the stored type TDb and
 * the app type TDto. Callers pass and receive app objects in Add, AddOrUpdate, Find,
 * FirstOrDefault, LastOrDefault and All, and an implementation converts them through ToDto and
 * ToDb. Filters are written against TDb, so they name stored columns rather than app properties.
 * AllRaw and Table skip the conversion and return stored rows directly.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BabySleepTracker.Data.Models.Db;
using BabySleepTracker.Data.Models.Dto;
using SQLite;

namespace BabySleepTracker.Data.Repositories.Base
{
    /// <summary>
    /// TDb must derive from DbEntity_Old and TDto from DtoBase, matching IDataFacadeBase, which
    /// hands this repository out as Repo. Because ToDto and ToDb are interface members, a caller
    /// can convert a single object without any database call, for example to turn an AllRaw row
    /// into an app object.
    /// </summary>
    public interface ISqliteRepositoryBaseOld<TDb, TDto>
        where TDb : DbEntity_Old
        where TDto : DtoBase
    {
        #region Protected methods

        /// <summary>
        /// Преобразует объект из формата БД в формат приложения
        /// </summary>
        /// <param name="db">Объект в формате БД</param>
        /// <returns>Объект в формате приложения</returns>
        TDto ToDto(TDb db);

        /// <summary>
        /// Преобразует объект из формата приложения в формат БД
        /// </summary>
        /// <param name="dto">Объект в формате приложения</param>
        /// <returns>Объект в формате БД</returns>
        TDb ToDb(TDto dto);

        #endregion

        #region Public methods

        #region Table
        /// <summary>
        /// Returns the SQLite-net TableQuery over raw rows, which lets callers build their own
        /// Where, OrderBy and Take chains that SQLite-net runs as SQL. Find, All, AllRaw and Delete
        /// take Expression trees that such a query can translate. Any and Count take plain Func
        /// delegates, which can only be run against rows already loaded into memory.
        /// </summary>
        TableQuery<TDb> Table();
        #endregion

        #region Create
        /// <summary>
        /// Добавляет в БД объект
        /// </summary>
        /// <param name="dto">Объект в формате приложения, который будет добавлен в БД</param>
        void Add(TDto dto);

        /// <summary>
        /// Добавляет или обновляет в БД объект
        /// </summary>
        /// <param name="dto">Объект в формате приложения, который будет добавлен в БД</param>
        void AddOrUpdate(TDto dto);

        /// <summary>
        /// Массово добавляет записи в базу данных
        /// </summary>
        /// <param name="items">Объекты в формате приложения, которые будут добавлены в БД</param>
        void Add(IEnumerable<TDto> items);

        /// <summary>
        /// Массово добавляет или обновляет записи в базе данных
        /// </summary>
        /// <param name="items">Объекты в формате приложения, которые будут добавлены в БД</param>
        void AddOrUpdate(IEnumerable<TDto> items);

        #endregion

        #region Delete
        /// <summary>
        /// Удаление всех объектов
        /// </summary>
        void Delete();

        /// <summary>
        /// Удаление объекта из БД
        /// </summary>
        /// <param name="primaryKey">Первичный ключ объекта в БД</param>
        void Delete(object primaryKey);

        /// <summary>
        /// Удаление объектов из БД по условию
        /// </summary>
        /// <param name="predicate">Условие удаления объектов</param>
        void Delete(Expression<Func<TDb, bool>> predicate);
        #endregion

        #region Read
        /// <summary>
        /// Находит объект по первичному ключу
        /// </summary>
        /// <param name="key">Первичный ключ объекта</param>
        /// <returns>Объект в формате приложения</returns>
        TDto Find(object key);

        /// <summary>
        /// Находит объект по условию
        /// </summary>
        /// <param name="predicate">Условие отбора</param>
        /// <returns>Объект в формате приложения</returns>
        TDto Find(Expression<Func<TDb, bool>> predicate);

        /// <summary>
        /// Возвращает первый объект в списке
        /// </summary>
        /// <returns>Объект в формате приложения</returns>
        TDto FirstOrDefault();

        /// <summary>
        /// Возвращает последний объект в списке
        /// </summary>
        /// <returns>Объект в формате приложения</returns>
        TDto LastOrDefault();

        /// <summary>
        /// Возвращает спискок объектов
        /// </summary>
        /// <param name="predicate">Условие отбора</param>
        /// <returns>Объект в формате приложения</returns>
        IReadOnlyList<TDto> All(Expression<Func<TDb, bool>> predicate = null);

        /// <summary>
        /// Возвращает список объектов в формате БД
        /// </summary>
        IReadOnlyList<TDb> AllRaw(Expression<Func<TDb, bool>> predicate = null);
        #endregion

        #region Check
        /// <summary>
        /// Существует ли хотя бы 1 элемент в таблице?
        /// </summary>
        /// <param name="predicate">Условие отбора</param>
        /// <returns>true - существует; false - не существует</returns>
        bool Any(Func<TDb, bool> predicate = null);

        /// <summary>
        /// Возвращает количество объектов в таблице
        /// </summary>
        /// <param name="predicate">Условие подсчета</param>
        /// <returns>Возвращает количество объектов</returns>
        int Count(Func<TDb, bool> predicate = null);
        #endregion

        #endregion
    }
}
