/*
 * Shared base for the three sleep Excel report layouts: it picks a layout from the day-calculation
 * setting and supplies the cell writers they call. Subclasses fill a worksheet request column by
 * column, and these helpers write the dates, start times, one formatted cell per sleep or wake,
 * and optional rows of sleep and event stats. The row helpers take and return row numbers, so
 * callers chain them to stack sections. Each subclass's CalculationType steers every stats
 * calculation made here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BabySleepTracker.Features.Events.Infrastructure;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services.Excel.Models;
using BabySleepTracker.Models.Common.Stats.Helpers;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using BabySleepTracker.Models.Dto.Children;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Models.Rest.Excel.Request;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Sleeps.SleepExcelExport.Infrastructure
{
    public abstract class SleepReportStrategy: ISleepReportStrategyBase
    {
        /// <summary>
        /// The norm repository is only queried when sleep indicators are requested, while the event
        /// repository resolves the chosen event-stat ids.
        /// </summary>
        private readonly ISleepNormRepository _sleepNormRepository;
        private readonly IEventStatsRepository _eventStatsRepository;

        /// <summary>
        /// A null argument falls back to AppPreferences.DayCalculation. DayFirst and Midnight map
        /// to their own classes, and any other value resolves the night-first layout from the
        /// dependency container.
        /// </summary>
        public static ISleepReportStrategyBase Get(SleepDayCalculationEnum? enumValue = null) =>
            (enumValue ?? AppPreferences.DayCalculation) switch
            {
                SleepDayCalculationEnum.DayFirst => DependencyContainer.Current.Resolve<SleepReportDayFirstStrategy>(),
                SleepDayCalculationEnum.Midnight => DependencyContainer.Current.Resolve<SleepReportMidnightStrategy>(),
                _ => DependencyContainer.Current.Resolve<SleepReportNightFirstStrategy>()
            };

        protected SleepReportStrategy( ISleepNormRepository sleepNormRepository,
            IEventStatsRepository eventStatsRepository)
        {
            _sleepNormRepository = sleepNormRepository;
            _eventStatsRepository = eventStatsRepository;
        }
        
        public abstract ExcelWorkbookRequest CreateRequest(SleepReportConfig config, ChildDto child);
        
        /// <summary>
        /// Fixed per subclass and passed to SleepStatsHelper for the start-time rows and the
        /// sleep-stats rows.
        /// </summary>
        protected abstract SleepDayCalculationEnum CalculationType { get; }
        
        /// <summary>
        /// Writes one cell per item, going down from row, and returns the row after the last one.
        /// An empty list returns row unchanged, so callers can treat the result as the first free
        /// row.
        /// </summary>
        protected static int WriteDataCell(ExcelWorksheetRequest worksheet, SleepReportConfig config,
            IReadOnlyList<ISleepOrWake> sleepAndWakes, int row, int currentColumn)
        {
            foreach (var sleepOrWake in sleepAndWakes)
            {
                var cell = worksheet.Cell(row, currentColumn);
                cell.Value = GetSleepOrWakeCellContent(sleepOrWake, config.DayCalculation, config.WithComments);
                
                if (sleepOrWake is ISleep sleep)
                {
                    // Only sleeps are coloured, by night or day, and wake cells keep their default
                    // background.
                    cell.Background = ExcelColors.GetTimeColor(sleep.IsNight);
                }
                
                row++;
            }

            return row;
        }

        protected static void WriteDateCell(ExcelWorksheetRequest worksheet, DateTime date, int row, int column)
        {
            worksheet.Cell(row, column).Value = I18nHelper.DateShort(date);
            worksheet.Cell(row, column).DateFormat = I18nHelper.DateShortFormat;
        }

        protected void WriteDayTimeCell(ExcelWorksheetRequest worksheet, IReadOnlyList<ISleepOrWake> sleepAndWakes, int row, int column)
        {
            // A null norm is passed, so this row holds only the start time, without any norm
            // comparison.
            var stats = SleepStatsHelper.CalculateStats("ss_day_start_time", sleepAndWakes, CalculationType, null);
            worksheet.Cell(row, column).Value = stats.StatsValue.ValueForExcel();
        }
        
        protected void WriteNightTimeCell(ExcelWorksheetRequest worksheet, IReadOnlyList<ISleepOrWake> sleepAndWakes, int row, int column)
        {
            var stats = SleepStatsHelper.CalculateStats("ss_night_start_time", sleepAndWakes, CalculationType, null);
            worksheet.Cell(row, column).Value = stats.StatsValue.ValueForExcel();
        }
        
        /// <summary>
        /// A sleep gets a label line ending in a colon, then a "start - end /duration/" line. Start
        /// and end use the correction for the given day calculation, and the duration comes from
        /// DurationForStats.
        /// </summary>
        private static string GetSleepOrWakeCellContent(ISleepOrWake sleepOrWake, SleepDayCalculationEnum dayCalculationEnum, bool withComment)
        {
            var sb = new StringBuilder();

            if (sleepOrWake is ISleep)
            {
                sb.AppendLine(StringManager.GetSleepTimeString(sleepOrWake.IsNight) + ":");
            }
            
            var duration = StringManager.GetHoursAndMinutesString(sleepOrWake.DurationForStats());
            var content = $"{I18nHelper.Time(sleepOrWake.StartWithCorrection(dayCalculationEnum))} - {I18nHelper.Time(sleepOrWake.EndWithCorrection(dayCalculationEnum))} /{duration}/";
            
            sb.Append(content);

            // The comment goes on its own line only for sleeps, only when it is non-empty, and
            // only when comments are enabled.
            if (sleepOrWake is ISleep { Comment: { } comment } && !string.IsNullOrEmpty(comment) && withComment)
            {
                sb.AppendLine();
                sb.Append(comment);
            }

            return sb.ToString();
        }
        
        /// <summary>
        /// The wider label column is used when stats rows add longer labels.
        /// </summary>
        protected static int GetFirstColumnWidth(bool withStats) => withStats ? 18 : 12;
        
        protected static int GetDataColumnWidth(bool withComments)
        {
            // Each width grows by 10 when comments are shown, and the 12-hour clock adds 5 over
            // the 24-hour one in both cases.
            if (I18nHelper.Is24Hours)
            {
                return withComments ? 30 : 20;
            }

            return withComments ? 35 : 25;
        }

        protected static string GetWorksheetName(DateTime start, DateTime end)
        {
            // For day-first date order the shared short date format is used. Otherwise a fixed
            // month.day.two-digit-year pattern is applied to both ends.
            if (DateAndTimePreferences.DateFormat == DateFormatEnum.DDMMYYYY)
            {
                return $"{I18nHelper.DateShort(start)} - {I18nHelper.DateShort(end)}";
            }

            return $"{start:MM.dd.yy} - {end:MM.dd.yy}";
        }

        protected int WriteSleepStats(ExcelWorksheetRequest worksheet, SleepReportConfig config, int maxRow,
            ChildDto child, Dictionary<DateTime, IReadOnlyList<ISleepOrWake>> sleepsAndWakesDict)
        {
            // Each stats type takes one new row, so the return value is the last stats row
            // written. The caller adds spacing before the next block.
            foreach (var statsType in config.SleepStatsTypes)
            {
                maxRow++;
                worksheet.Cell(maxRow, 1).Value = L10nHelper.SleepStats(statsType);
                var currentColumn = 2;

                foreach (var (date, items) in sleepsAndWakesDict)
                {
                    var age = child.AgeInMonthByDate(date);
                    // The norm is looked up per date from the child's age in months on that day,
                    // so one range can cross norm boundaries. Without indicators the norm is null.
                    var norm = config.WithSleepIndicators ? _sleepNormRepository.GetNorm(age) : null;
                    
                    var stats = SleepStatsHelper.CalculateStats(statsType, items, CalculationType, norm);

                    // A null result leaves the cell empty, but the column still advances so later
                    // values stay under their dates.
                    if (stats is not null)
                    {
                        var cell = worksheet.Cell(maxRow, currentColumn);
                        cell.Value = StatsValueHelper.GetStringWithPlaceholder(stats.StatsValue);
                        // The background reflects how the value compares with the norm.
                        cell.Background = ExcelColors.GetStatsColorString(stats.StatsValue.NormStatus);
                    }
   
                    currentColumn++;
                }
            }

            return maxRow;
        }

        protected int WriteEventStats(ExcelWorksheetRequest worksheet, SleepReportConfig config, int maxRow, ChildDto child,
            Dictionary<DateTime, IReadOnlyList<ISleepOrWake>> sleepsAndWakesDict)
        {
            // Events are always grouped with the SimilarSleeps day rule, whatever layout the sleep
            // columns use.
            var eventStats = _eventStatsRepository.In(config.EventStatsIds);
            var eventStrategy = EventListStrategy.Get(EventDayCalculationEnum.SimilarSleeps);

            foreach (var eventStat in eventStats)
            {
                maxRow++;
                var currentColumn = 2;

                // If the category is not cached, category stays null and the label is built with
                // null text.
                EventCategoryRepository.Cache.TryGetValue(eventStat.EventCategoryIdForSync, out var category);
                worksheet.Cell(maxRow, 1).Value = L10nHelper.GetEventStatsLocalization(eventStat.Type, category?.Text);
            
                foreach (var (date, sleepAndWakes) in sleepsAndWakesDict)
                {
                    // Events are fetched again for each date of each stat, and only IEvent items
                    // reach the stats helper.
                    var eventsAndGapes = eventStrategy.GetEventsAndGapes(date, child.SyncId);
                    
                    var stats = EventsStatsHelper.GetStatsItem(eventStat.Type, category, eventsAndGapes.OfType<IEvent>().ToArray());
                    
                    if (stats?.StatsValue is not null)
                    {
                        var cell = worksheet.Cell(maxRow, currentColumn);
                        cell.Value = StatsValueHelper.GetStringWithPlaceholder(stats.StatsValue);

                        // The time-span format is applied only to real time values, so placeholder
                        // text is left unformatted.
                        if (cell.Value != stats.StatsValue.Placeholder && stats.StatsValue is TimeStatsValue)
                        {
                            cell.DateFormat = I18nHelper.TimeSpanFormat;
                        }
                    }

                    currentColumn++;
                }
            }

            return maxRow;
        }
    }
}
