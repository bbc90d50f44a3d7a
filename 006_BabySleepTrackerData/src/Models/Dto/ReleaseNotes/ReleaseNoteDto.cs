/*
 * Holds one release note shown to users: its creation date, title and detail text, a closed flag,
 * targeting by culture and platform strings, a unique id, a content type and an optional URL.
 * Besides its text form the object has no behavior: ToString wraps the output of PrintMembers in
 * "ReleaseNoteDto { ... }", and PrintMembers first lets the base record print its own members,
 * then appends these in declaration order.
 */
using System;
using System.Text;
using BabySleepTracker.Data.Models.Db.ReleaseNotes;

namespace BabySleepTracker.Data.Models.Dto.ReleaseNotes
{
    /// <summary>
    /// Информация о релизе
    /// </summary>
    public sealed record ReleaseNoteDto : DtoBase
    {
        #region Свойства

        /// <summary>
        /// Дата создания
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Заголовок
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Описаение
        /// </summary>
        public string Detail { get; set; }

        /// <summary>
        /// Закрыто флагом
        /// </summary>
        public bool IsClosed { get; set; }

        /// <summary>
        /// Идентификатор локализации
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

        /// <summary>
        /// Разрешенные платформы
        /// </summary>
        public string AllowedPlatforms { get; set; }

        /// <summary>
        /// Уникальный идентификатор
        /// </summary>
        public string UniqueId { get; set; }

        /// <summary>
        /// Тип контента
        /// </summary>
        public ReleaseNoteContentTypeEnum ContentType { get; set; }

        /// <summary>
        /// Адрес, для типов <see cref="ReleaseNoteContentTypeEnum.Url" />, <see cref="ReleaseNoteContentTypeEnum.WebView" />
        /// </summary>
        public string Url { get; set; }

        #endregion

        #region Служебные методы

        public override string ToString()
        {
            StringBuilder printString = new StringBuilder();
            printString.Append(nameof(ReleaseNoteDto));
            printString.Append(" { ");
            // Because the override below always returns true, the text always ends with a space
            // before the closing brace, as in "ReleaseNoteDto { ..., Url = x }".
            if (PrintMembers(printString))
            {
                printString.Append(' ');
            }

            printString.Append('}');
            return printString.ToString();
        }

        protected override bool PrintMembers(StringBuilder builder)
        {
            // The base printer reports whether it wrote anything; only then is a separator needed,
            // so the two groups of members are not glued together or preceded by a stray comma.
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            builder.Append("Created = ");
            builder.Append(Created);
            builder.Append(", Title = ");
            // StringBuilder.Append adds nothing for a null string, so a null Title prints as
            // "Title = " followed directly by the next separator; the same holds for the other
            // string fields and for a null LocalizationId.
            builder.Append(Title);
            builder.Append(", Detail = ");
            builder.Append(Detail);
            builder.Append(", IsClosed = ");
            builder.Append(IsClosed);
            builder.Append(", LocalizationId = ");
            builder.Append(LocalizationId);
            builder.Append(", AllowedCultures = ");
            // The culture and platform lists are printed as the raw stored strings, with no
            // splitting or checking.
            builder.Append(AllowedCultures);
            builder.Append(", ForbiddenCultures = ");
            builder.Append(ForbiddenCultures);
            builder.Append(", AllowedPlatforms = ");
            builder.Append(AllowedPlatforms);
            builder.Append(", UniqueId = ");
            builder.Append(UniqueId);
            builder.Append(", ContentType = ");
            // The enum value is printed by its member name when it is a defined member, otherwise
            // as its number.
            builder.Append(ContentType);
            builder.Append(", Url = ");
            builder.Append(Url);
            return true;
        }

        #endregion

        #region Инициаллизация

        /// <summary>
        /// Используется в AutoMapper
        /// </summary>
        public ReleaseNoteDto()
        {
        }

        #endregion
    }
}
