/*
 * Shared view of a sleep or wake entry whose default members derive display bounds and duration.
 * In the Midnight day calculation, an entry that crosses midnight is clipped to the day in
 * PresentationDate. Duration is measured from these clipped bounds, so PresentationDate
 * must be set first.
 */
using System;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Enums;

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
                var result = AppPreferences.DayCalculation != SleepDayCalculationEnum.Midnight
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
                var dateTimeResult = AppPreferences.DayCalculation != SleepDayCalculationEnum.Midnight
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
