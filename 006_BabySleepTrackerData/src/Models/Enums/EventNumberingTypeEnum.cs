namespace BabySleepTracker.Models.Enums
{
    /// <summary>
    /// Вовзожные типы нумерации событий
    /// </summary>
    public enum EventNumberingTypeEnum
    {
        /// <summary>
        /// Без нумерации
        /// </summary>
        None,

        /// <summary>
        /// Сквозная нумерация (обычный сон 1,2,3,4; кормление 5,6,7)
        /// </summary>
        EndToEnd,

        /// <summary>
        /// Нумерация по времени - день и ночь считаются отдельно
        /// </summary>
        SeparateByTime,

        /// <summary>
        /// Нумерация по типам
        /// </summary>
        SeparateByCategory
    }
}
