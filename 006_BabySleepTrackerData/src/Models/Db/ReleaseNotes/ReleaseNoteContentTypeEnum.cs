namespace BabySleepTracker.Models.Db.ReleaseNotes
{
    /// <summary>
    ///  Тип содержимого, именно от него зависит, как должен отобразиться пункт
    /// </summary>
    public enum ReleaseNoteContentTypeEnum
    {
        /// <summary>
        /// Обычный, текстовый пункт
        /// </summary>
        Text = 0,

        /// <summary>
        /// Пункт со ссылкой, ссылка передается как URL пункта (<view cref="ReleaseNote.URL"></view>)
        /// </summary>
        Link = 1
    }
}
