namespace BabySleepTracker.Data.Models.Db.ReleaseNotes
{
    /// <summary>
    /// Место, в котором отображается пункт списка
    /// </summary>
    public enum ReleaseNoteLocationEnum
    {
        /// <summary>
        /// Отображается в списке
        /// </summary>
        List, 

        /// <summary>
        /// Отображается при запуске приложения
        /// </summary>
        Startup
    }
}
