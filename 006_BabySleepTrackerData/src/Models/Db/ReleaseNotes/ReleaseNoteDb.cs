/*
 * Maps a release note to the ReleaseNotes table: title, detail, a closed flag, an optional
 * localization id, allowed and forbidden culture strings, an allowed-platforms string, a unique
 * id, a content kind and a URL. A new note is dated today and defaults to text content.
 */
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.Base;
using BabySleepTracker.Models.Db.ReleaseNotes;
using System;

namespace BabySleepTracker.Data.Models.Db.ReleaseNotes
{
    [SQLite.Table("ReleaseNotes")]
    public sealed class ReleaseNoteDb : DbEntity
    {
        public ReleaseNoteDb()
        {
            // Created takes NodaTimeHelper.Today rather than DateTime.UtcNow, which the sleep and
            // event rows use for their times.
            Created = NodaTimeHelper.Today;
            // ContentType stores the ReleaseNoteContentTypeEnum as an int, so values are cast
            // when written and must be cast back to the enum when read.
            ContentType = (int) ReleaseNoteContentTypeEnum.Text;
        }

        /// <summary>
        /// Дата создания
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Заголовок
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Детали
        /// </summary>
        public string Detail { get; set; }

        /// <summary>
        /// Состояние
        /// </summary>
        public bool IsClosed { get; set; }

        /// <summary>
        /// Идентификатор локализованной заметки
        /// </summary>
        public int? LocalizationId { get; set; }

        /// <summary>
        /// Разрешенные культуры
        /// </summary>
        public string AllowedCultures { get; set; }

        /// <summary>
        /// Запрещенные культуры
        /// </summary>
        public string ForbiddenCultures { get; set; }

        public string AllowedPlatforms { get; set; }

        public string UniqueId { get; set; }

        public int ContentType { get; set; }

        public string Url { get; set; }
    }
}
