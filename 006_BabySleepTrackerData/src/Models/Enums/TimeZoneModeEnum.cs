namespace BabySleepTracker.Models.Enums
{
    /// <summary>
    /// Режим таймзоны (либо автоматически определить, либо сделать ручной выбор)
    /// </summary>
    public enum TimeZoneModeEnum
    {
        /// <summary>
        /// Автоматическое определения таймзоны
        /// </summary>
        Auto, 
        
        /// <summary>
        /// Ручное выбор таймзоны
        /// </summary>
        Manual
    }
}
