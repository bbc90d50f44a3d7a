/*
 * Shared base for sleep report strategies: subclasses implement CreateExcelFile, and two static
 * helpers give them a common interval text and a fill colour for each norm status.
 */
using BabySleepTracker.Data.Models.Dto.Children;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services.Excel.Models;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Resources;
using ClosedXML.Excel;

namespace BabySleepTracker.Infrastructure.Services.Excel.Strategies
{
    public abstract class SleepReportStrategyBase : ISleepReportStrategyBase
    {
        public abstract string CreateExcelFile(SleepReportConfig config, ChildDto child);

        /// <summary>
        /// Formats "HH:mm - HH:mm /duration/" from the corrected start and end times, with the
        /// duration text taken from StringManager.
        /// </summary>
        protected static string GetSleepStartEndWithDuration(ISleepOrWakeDto sleepOrWake)
        {
            return $"{sleepOrWake.StartWithCorrection:HH:mm} - " +
                   $"{sleepOrWake.EndWithCorrection:HH:mm} " +
                   $"/{StringManager.GetHoursAndMinutesString(sleepOrWake.Duration)}/";
        }

        /// <summary>
        /// None maps to transparent; the switch has no default arm, so an undefined enum value
        /// throws SwitchExpressionException.
        /// </summary>
        protected static XLColor GetStatsColor(NormStatusEnum normStatus)
        {
            return normStatus switch
            {
                NormStatusEnum.Great => XLColor.FromArgb(247, 206, 124),
                NormStatusEnum.Equal => XLColor.FromArgb(164, 204, 126),
                NormStatusEnum.Less => XLColor.FromArgb(236, 125, 114),
                NormStatusEnum.None => XLColor.Transparent
            };
        }
    }
}
