using SQLite;

namespace BabySleepTracker.Data.Repositories.Base;

/// <summary>
/// Базовый класс для миграции формата БД, обязательно включаются все предыдущие версии миграций в конструкторах наследников!!!
/// </summary>
public abstract class SqliteMigrationBase
{
    /// <summary>
    /// Версия БД, в которую БД переходит.
    /// </summary>
    public abstract int DbVersion { get; }

    /// <summary>
    /// Выполнить миграцию
    /// </summary>
    /// <param name="db">Подключение к БД</param>
    /// <param name="oldVersion">Старая версия БД, с которой необходимо начать миграцию</param>
    /// <param name="newVersion">Новая версия БД, к которой необходимо перейти</param>
    public abstract void Execute(SQLiteConnection db, int oldVersion, int newVersion);
}
