/*
 * Base for statistics-settings rows: each item has a kind code, a sort position, an on/off flag
 * that starts enabled, and a favourites flag, on top of the inherited entity fields.
 */
using SQLite;
using BabySleepTracker.Data.Models.Db.Base;

namespace BabySleepTracker.Data.Models.Db.StatsSettings
{
    public abstract class SettingsItemDbBase : DbEntity_Old
    {
        /// <summary>
        /// Тип элемеента
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// Порядковый номер
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Статус включения/выключения
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// Включение в избранное
        /// </summary>
        public bool IsInFavorites { get; set; }
    }
}
