using System;

namespace BabySleepTracker.Data.Models.Db.Events
{
    /// <summary>
    /// Типы событий (сон / кушал)
    /// </summary>
    [Obsolete]
    public enum SleepEventTypeEnum
    {
        /// <summary>
        /// Обычный сон
        /// </summary>
        SleepBreak,

        /// <summary>
        /// Кушал
        /// </summary>
        Feeding,

        /// <summary>
        /// Пользовательский пункт меню
        /// </summary>
        Custom
    }
}
