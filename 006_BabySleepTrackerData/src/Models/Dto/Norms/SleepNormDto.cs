using System;
using System.Text;

namespace BabySleepTracker.Data.Models.Dto.Norms
{
    /// <summary>
    /// Информация о норме сна
    /// </summary>
    public sealed record SleepNormDto : DtoBase
    {
        #region Свойства

        /// <summary>
        /// Месяц с какого применяется расчет
        /// </summary>
        public int MonthMin { get; set; }

        /// <summary>
        /// Месяц до какого применяется расчет
        /// </summary>
        public int MonthMax { get; set; }

        /// <summary>
        /// Продолжительность ночного сна от (минимальное количество часов спячки в ночь) в минутах
        /// </summary>
        public int? NightSleepDurationMinMinutes { get; set; }

        /// <summary>
        /// Продолжительность ночного сна от (минимальное количество часов спячки в ночь) <see cref="TimeSpan" />
        /// </summary>
        public TimeSpan NightSleepDurationMin => GetTimeValue(NightSleepDurationMinMinutes);

        /// <summary>
        /// Продолжительность ночного сна до (максимальное количество часов спячки в ночь) в минутах
        /// </summary>
        public int? NightSleepDurationMaxMinutes { get; set; }

        /// <summary>
        /// Продолжительность ночного сна до (максимальное количество часов спячки в ночь) <see cref="TimeSpan" />
        /// </summary>
        public TimeSpan NightSleepDurationMax => GetTimeValue(NightSleepDurationMaxMinutes);

        /// <summary>
        /// Количество ночных побудок от (Минимальное количество побудок)
        /// </summary>
        public int? NightSleepCountMin { get; set; }

        /// <summary>
        /// Количество ночных побудок до (Максимальное количество побудок)
        /// </summary>
        public int? NightSleepCountMax { get; set; }

        /// <summary>
        /// Продолжительнойсть дневного сна от (Минимальный интервал дневного сна в минутах) в минутах
        /// </summary>
        public double? DaySleepDurationMinMinutes { get; set; }

        /// <summary>
        /// Продолжительнойсть дневного сна от (Минимальный интервал дневного сна в минутах) <see cref="TimeSpan" />
        /// </summary>
        public TimeSpan DaySleepDurationMin => GetTimeValue(DaySleepDurationMinMinutes);

        /// <summary>
        /// Продолжительнойсть дневного сна до (Максимальный интервал дневного сна в минутах) в минутах
        /// </summary>
        public double? DaySleepDurationMaxMinutes { get; set; }

        /// <summary>
        /// Продолжительнойсть дневного сна до (Максимальный интервал дневного сна в минутах) <see cref="TimeSpan" />
        /// </summary>
        public TimeSpan DaySleepDurationMax => GetTimeValue(DaySleepDurationMaxMinutes);

        /// <summary>
        /// Минимальное количество дневных снов
        /// </summary>
        public int? DaySleepCountMin { get; set; }

        /// <summary>
        /// Максимальное количество дневных снов
        /// </summary>
        public int? DaySleepCountMax { get; set; }

        /// <summary>
        /// Интервал бодрости от (Минимальное для бодрости) в минутах
        /// </summary>
        public int? WakeDurationMinMinutes { get; set; }

        /// <summary>
        /// Интервал бодрости от (Минимальное для бодрости) <see cref="TimeSpan" />
        /// </summary>
        public TimeSpan WakeDurationMin => GetTimeValue(WakeDurationMinMinutes);

        /// <summary>
        /// Интервал бодрости до (Максимальное для бодрости) в минутах
        /// </summary>
        public int? WakeDurationMaxMinutes { get; set; }

        /// <summary>
        /// Интервал бодрости до (Максимальное для бодрости) <see cref="TimeSpan" />
        /// </summary>
        public TimeSpan WakeDurationMax => GetTimeValue(WakeDurationMaxMinutes);

        /// <summary>
        /// Дневной интервал бодрости от (Минимальное для бодрости) минутах
        /// </summary>
        public int? DayWakeDurationMinMinutes { get; set; }

        /// <summary>
        /// Дневной интервал бодрости от (Минимальное для бодрости) <see cref="TimeSpan" />
        /// </summary>
        public TimeSpan DayWakeDurationMin => GetTimeValue(DayWakeDurationMinMinutes);

        /// <summary>
        /// Дневной интервал бодрости до (Максимальное для бодрости) в минутах
        /// </summary>
        public int? DayWakeDurationMaxMinutes { get; set; }

        /// <summary>
        /// Дневной интервал бодрости до (Максимальное для бодрости) <see cref="TimeSpan" />
        /// </summary>
        public TimeSpan DayWakeDurationMax => GetTimeValue(DayWakeDurationMaxMinutes);

        /// <summary>
        /// Ночной интервал бодрости от (Минимальное для бодрости) в минутах
        /// </summary>
        public int? NightWakeDurationMinMinutes { get; set; }

        /// <summary>
        /// Ночной интервал бодрости от (Минимальное для бодрости) <see cref="TimeSpan" />
        /// </summary>
        public TimeSpan NightWakeDurationMin => GetTimeValue(NightWakeDurationMinMinutes);

        /// <summary>
        /// Ночной интервал бодрости до (Максимальное для бодрости) в минутах
        /// </summary>
        public int? NightWakeDurationMaxMinutes { get; set; }

        /// <summary>
        /// Ночной интервал бодрости до (Максимальное для бодрости) <see cref="TimeSpan" />
        /// </summary>
        public TimeSpan NightWakeDurationMax => GetTimeValue(NightWakeDurationMaxMinutes);

        /// <summary>
        /// Сообщения для нормы сна включены пользователем
        /// </summary>
        public bool IsEnabled { get; set; }

        #endregion

        #region BL методы

        /// <summary>
        /// Получить <see cref="TimeSpan" /> из значения в минутах
        /// <paramref name="value" />
        /// </summary>
        private static TimeSpan GetTimeValue(int? value)
        {
            if (!value.HasValue)
            {
                return TimeSpan.Zero;
            }

            return TimeSpan.FromMinutes(value.Value);
        }

        /// <summary>
        /// Получить <see cref="TimeSpan" /> из нецелого значения в минутах
        /// <paramref name="value" />
        /// </summary>
        private static TimeSpan GetTimeValue(double? value)
        {
            if (!value.HasValue)
            {
                return TimeSpan.Zero;
            }

            return TimeSpan.FromMinutes(value.Value);
        }

        #endregion

        #region Служебные методы

        public override string ToString()
        {
            StringBuilder printString = new StringBuilder();
            printString.Append(nameof(SleepNormDto));
            printString.Append(" { ");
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
                builder.Append(", ");
            }

            builder.Append("MonthMin = ");
            builder.Append(MonthMin);
            builder.Append(", MonthMax = ");
            builder.Append(MonthMax);
            builder.Append(", NightSleepDurationMinMinutes = ");
            builder.Append(NightSleepDurationMinMinutes);
            builder.Append(", NightSleepDurationMin = ");
            builder.Append(NightSleepDurationMin);
            builder.Append(", NightSleepDurationMaxMinutes = ");
            builder.Append(NightSleepDurationMaxMinutes);
            builder.Append(", NightSleepDurationMax = ");
            builder.Append(NightSleepDurationMax);
            builder.Append(", NightSleepCountMin = ");
            builder.Append(NightSleepCountMin);
            builder.Append(", NightSleepCountMax = ");
            builder.Append(NightSleepCountMax);
            builder.Append(", DaySleepDurationMinMinutes = ");
            builder.Append(DaySleepDurationMinMinutes);
            builder.Append(", DaySleepDurationMin = ");
            builder.Append(DaySleepDurationMin);
            builder.Append(", DaySleepDurationMaxMinutes = ");
            builder.Append(DaySleepDurationMaxMinutes);
            builder.Append(", DaySleepDurationMax = ");
            builder.Append(DaySleepDurationMax);
            builder.Append(", DaySleepCountMin = ");
            builder.Append(DaySleepCountMin);
            builder.Append(", DaySleepCountMax = ");
            builder.Append(DaySleepCountMax);
            builder.Append(", WakeDurationMinMinutes = ");
            builder.Append(WakeDurationMinMinutes);
            builder.Append(", WakeDurationMin = ");
            builder.Append(WakeDurationMin);
            builder.Append(", WakeDurationMaxMinutes = ");
            builder.Append(WakeDurationMaxMinutes);
            builder.Append(", WakeDurationMax = ");
            builder.Append(WakeDurationMax);
            builder.Append(", DayWakeDurationMinMinutes = ");
            builder.Append(DayWakeDurationMinMinutes);
            builder.Append(", DayWakeDurationMin = ");
            builder.Append(DayWakeDurationMin);
            builder.Append(", DayWakeDurationMaxMinutes = ");
            builder.Append(DayWakeDurationMaxMinutes);
            builder.Append(", DayWakeDurationMax = ");
            builder.Append(DayWakeDurationMax);
            builder.Append(", NightWakeDurationMinMinutes = ");
            builder.Append(NightWakeDurationMinMinutes);
            builder.Append(", NightWakeDurationMin = ");
            builder.Append(NightWakeDurationMin);
            builder.Append(", NightWakeDurationMaxMinutes = ");
            builder.Append(NightWakeDurationMaxMinutes);
            builder.Append(", NightWakeDurationMax = ");
            builder.Append(NightWakeDurationMax);
            builder.Append(", IsEnabled = ");
            builder.Append(IsEnabled);
            return true;
        }

        #endregion

        #region Инициализация

        /// <summary>
        /// Используется в AutoMapper
        /// </summary>
        public SleepNormDto()
        {
        }

        #endregion
    }
}
