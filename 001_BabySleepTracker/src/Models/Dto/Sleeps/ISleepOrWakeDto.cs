/*
 * Shared view of a sleep or wake entry whose default members derive display bounds and duration.
 * In the day-calculation mode other than ByStartTime, an entry that crosses midnight is clipped to
 * the day in PresentationDate. Duration is measured from these clipped bounds, so PresentationDate
 * must be set first.
 */
using System;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;

namespace BabySleepTracker.Models.Dto.Sleeps
{
    public interface ISleepOrWakeDto
    {
        public int Id { get; }

        public DateTime Start { get; }

        public DateTime End { get; }

        public bool IsEnded => !WithoutEnd;

        public bool IsNight { get; }

        public DateTime PresentationDate { get; set; }

        /// <summary>
        /// Example: a sleep starting at 22:00 on day D and shown on day D+1 gets 00:00 of D+1 as
        /// its corrected start.
        /// </summary>
        public DateTime StartWithCorrection
        {
            get
            {
                var result = AppSettings.DayCalculation == AppSettings.DayCalculationEnum.ByStartTime
                    ? Start
                    : Start.Date == PresentationDate.Date
                        ? Start
                        : PresentationDate.Date;

                return result;
            }
        }

        /// <summary>
        /// Example: a night running from 22:00 on D to 06:00 on D+1 and shown on D ends at 00:00 of
        /// D+1.
        /// </summary>
        public DateTime EndWithCorrection
        {
            get
            {
                var dateTimeResult = AppSettings.DayCalculation == AppSettings.DayCalculationEnum.ByStartTime
                    ? End
                    : End.Date == PresentationDate.Date
                        ? End
                        : PresentationDate.AddDays(1).Date;

                return dateTimeResult;
            }
        }

        public TimeSpan Duration => TimeSpanHelper.GetDuration(StartWithCorrection, EndWithCorrection);

        public bool WithoutEnd { get; set; }
    }
}
