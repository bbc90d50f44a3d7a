/*
 * Describes a sleep tag: its text, its sort order and a pair of colors, one for the light theme
 * and one for the dark theme. Both colors start from fixed hex defaults, so a tag created through
 * the parameterless constructor without color values still has one for each theme. ToString and
 * PrintMembers produce a record-style text form listing the base members followed by these four.
 */
using System.Text;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.Stats;

namespace BabySleepTracker.Data.Models.Dto.Sleep
{
    /// <summary>
    /// Тэг сна
    /// </summary>
    public sealed record SleepTagDto : DtoBase
    {
        #region Свойства

        /// <summary>
        /// Текст тэга
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Порядок сортировки
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Цвет для светлой темы
        /// </summary>
        public string ColorLight { get; set; } = "#21863B";

        /// <summary>
        /// Цвет для темной теме
        /// </summary>
        public string ColorDark { get; set; } = "#93F0A9";

        #endregion

        #region Служебные методы

        public override string ToString()
        {
            StringBuilder printString = new StringBuilder();
            printString.Append(nameof(SleepTagDto));
            printString.Append(" { ");
            // The override below always returns true, so the closing brace is always preceded by a
            // space.
            if (PrintMembers(printString))
            {
                printString.Append(' ');
            }

            printString.Append('}');
            return printString.ToString();
        }

        protected override bool PrintMembers(StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                // The comma is written only when the base record printed members, keeping the list
                // free of a leading separator.
                builder.Append(", ");
            }

            builder.Append("Text = ");
            builder.Append(Text);
            builder.Append(", Order = ");
            builder.Append(Order);
            builder.Append(", ColorLight = ");
            // Colors are printed as stored, so a tag left with its defaults shows the initializer
            // strings here.
            builder.Append(ColorLight);
            builder.Append(", ColorDark = ");
            builder.Append(ColorDark);
            return true;
        }

        #endregion

        #region Инициализация

        /// <summary>
        /// Используется в AutoMapper
        /// </summary>
        public SleepTagDto()
        {
        }

        #endregion
    }
}
