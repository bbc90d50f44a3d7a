/*
 * Maps a child profile to the Children table: name, birthday, an integer sex code, a selected
 * flag, and colours for the light and dark themes.
 */
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.Base;
using System;

namespace BabySleepTracker.Data.Models.Db.Children
{
    [SQLite.Table("Children")]
    public sealed class ChildItemDb : DbEntity_Old
    {
        public ChildItemDb()
        {
            // New children take NodaTimeHelper.Today as their birthday and the DefaultColors child
            // colours, so a profile has these values before anyone edits it; Name stays null and
            // IsSelected false.
            Birthday = NodaTimeHelper.Today;
            Color = DefaultColors.ChildLight;
            DarkColor = DefaultColors.ChildDark;
        }

        /// <summary>
        /// Имя ребенка
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Дата рождения
        /// </summary>
        public DateTime Birthday { get; set; }

        /// <summary>
        /// Пол
        /// </summary>
        public int Sex { get; set; }

        /// <summary>
        /// Признак того, что ребенок выбран
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Цвет ребенка
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// Цвет ребенка в темная тема
        /// </summary>
        public string DarkColor { get; set; }
    }
}
