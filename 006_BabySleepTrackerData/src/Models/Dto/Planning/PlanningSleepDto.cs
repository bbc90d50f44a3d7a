/*
 * Carries one planned sleep for a child: the planned date, the fall-asleep time offset and an
 * optional place id, plus a derived countdown to the start. The settable properties are filled
 * through the parameterless constructor, while DurationTillStart is never stored and is recomputed
 * from the current clock on every read. ToString and PrintMembers together give the record a
 * readable text form that includes that countdown.
 */
using System;
using System.Text;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.Planning;

namespace BabySleepTracker.Data.Models.Dto.Planning
{
    /// <summary>
    /// Информация о запланированном сне
    /// </summary>
    public sealed record PlanningSleepDto : DtoWithChildBase
    {
        #region Свойства

        /// <summary>
        /// Дата планируемого сна
        /// </summary>
        public DateTime Start { get; set; }

        /// <summary>
        /// Время засыпания
        /// </summary>
        public TimeSpan StartOffset { get; set; }

        /// <summary>
        /// Идентификатор места сна
        /// </summary>
        public int? PlaceId { get; set; }

        /// <summary>
        /// Текущий интервал до засыпания
        /// </summary>
        public TimeSpan DurationTillStart => TimeSpanHelper.GetDuration(NodaTimeHelper.Now, Start);

        #endregion

        #region Служебные методы

        public override string ToString()
        {
            StringBuilder printString = new StringBuilder();
            printString.Append(nameof(PlanningSleepDto));
            printString.Append(" { ");
            // PrintMembers always returns true here, so a space is always added before the closing
            // brace.
            if (PrintMembers(printString))
            {
                printString.Append(' ');
            }

            printString.Append('}');
            return printString.ToString();
        }

        protected override bool PrintMembers(StringBuilder builder)
        {
            // A separator is added only when the base record reports that it printed something, so
            // the base members and these ones neither run together nor start with a stray comma.
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            builder.Append("Start = ");
            builder.Append(Start);
            builder.Append(", StartOffset = ");
            builder.Append(StartOffset);
            builder.Append(", PlaceId = ");
            builder.Append(PlaceId);
            // DurationTillStart reads the clock, so two ToString calls on the same unchanged
            // object can print different values.
            builder.Append(", DurationTillStart = ");
            builder.Append(DurationTillStart);
            return true;
        }

        #endregion

        #region Инициализация

        /// <summary>
        /// Используется в AutoMapper
        /// </summary>
        public PlanningSleepDto()
        {
        }

        #endregion
    }
}
