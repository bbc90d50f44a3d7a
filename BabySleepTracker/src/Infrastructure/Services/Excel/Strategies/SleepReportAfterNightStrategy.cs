/*
 * Builds an Excel workbook with one column per day of the requested period and returns the path of
 * the saved file. It first loads every day's sleeps and wakes, then sizes a shared grid of
 * labelled rows from the largest number of day and night sleeps on any day. Each day's entries are
 * placed into the next free slot of their kind. Optional sleep and event statistics rows are
 * appended below the grid, each continuing from the row where the previous section stopped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.Children;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.SleepNorms;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services.Excel.Models;
using BabySleepTracker.Models.Dto.Sleeps;
using ClosedXML.Excel;
using static BabySleepTracker.Resources.LocalizedResources;

namespace BabySleepTracker.Infrastructure.Services.Excel.Strategies
{
    /// <summary>
    ///     Стратегия для "после ночи"
    /// </summary>
    public sealed class SleepReportAfterNightStrategy : SleepReportStrategyBase
    {
        /// <summary>
        ///     Номер строки заголовка
        /// </summary>
        private const int headerRow = 1;

        /// <summary>
        ///     Номер строки пробуждения
        /// </summary>
        private const int wakeUpRow = 2;

        /// <summary>
        /// Constructor-injected dependencies: the sleep service supplies the per-day entries, the
        /// repositories supply stats settings, norms and event categories, and the event service
        /// supplies per-day events for the event rows.
        /// </summary>
        private readonly ISleepService _sleepService;
        private readonly IEventService _eventService;
        private readonly ISleepNormsRepository _normDataFacade;
        private readonly ISleepListSettingsRepository _sleepListSettingsRepository;
        private readonly IEventListSettingsRepository _eventListSettingsRepository;
        private readonly IEventCategoryRepository _eventCategoryRepository;

        /// <summary>
        ///     Создаём эксель файл для типа "после ночи"
        /// </summary>
        public override string CreateExcelFile(SleepReportConfig config, ChildDto child)
        {
            XLWorkbook workbook = new();
            // The sheet name is the period as two dd.MM.yy dates, 19 characters, which fits within
            // Excel's 31-character limit for sheet names.
            IXLWorksheet worksheet = workbook.Worksheets.Add($"{config.StartDate:dd.MM.yy} - {config.EndDate:dd.MM.yy}");

            // Начинаем с первой позиции таблицы
            int dayCurrentColumn = 2;
            // Tracks the rightmost column used so the width loop near the end also covers the day
            // columns.
            int maxColumn = 2;

            // Keys are added in ascending date order, and later loops enumerate this dictionary to
            // lay out the date columns and the stats cells in that order.
            Dictionary<DateTime, IReadOnlyCollection<ISleepOrWakeDto>> sleepDictionary = new();
            Dictionary<DateTime, TimeSpan?> wakeUpCol = new();

            DateTime currentDate = config.StartDate;
            // The bounds are inclusive, with one service call per day; if StartDate is after
            // EndDate nothing is loaded and only the row labels are written.
            while (currentDate <= config.EndDate)
            {
                var rep = _sleepService.GetSleepsAndWakesList(currentDate, child.DbId);
                sleepDictionary.Add(currentDate, rep);

                currentDate = currentDate.AddDays(1);
            }

            // The grid must fit the busiest day, so the maxima are taken across days: days with 2
            // and 3 day sleeps give 3 day-sleep slots.
            int maxDaySleepCount = 0;
            int maxNightSleepCount = 0;
            foreach (var (_, sleeps) in sleepDictionary)
            {
                if (sleeps.Any())
                {
                    // Only ISleepDto entries are counted, because the wake slots are derived from
                    // the sleep counts in FillSleepAndWakesCount.
                    maxDaySleepCount = Math.Max(maxDaySleepCount, sleeps.Count(x => x is ISleepDto && !x.IsNight));
                    maxNightSleepCount = Math.Max(maxNightSleepCount, sleeps.Count(x => x is ISleepDto && x.IsNight));
                }
            }

            worksheet.Cell(headerRow, 1).Value = Date;
            worksheet.Cell(wakeUpRow, 1).Value = Common_Awakening;
            worksheet.Cell(wakeUpRow, 1).Style.Fill.BackgroundColor = XLColor.LightCornflowerBlue;
            worksheet.Cell(wakeUpRow, 1).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            worksheet.Cell(wakeUpRow, 1).Style.Border.OutsideBorderColor = XLColor.LightCornflowerBlue;

            // The fourth list, the night-wake rows, is discarded here because wakes find those
            // rows from the night-sleep cursor; lastRow is the row just past the grid.
            var (sleepCell, nightSleepCell, wakeCell, _, lastRow) =
                FillSleepAndWakesCount(maxDaySleepCount, maxNightSleepCount, worksheet);

            foreach (var (date, sleeps) in sleepDictionary)
            {
                // Дату записываем в первую строку
                IXLCell dateCell = worksheet.Cell(headerRow, dayCurrentColumn);
                // The date is written as text, so the cell holds a string rather than an Excel
                // date.
                dateCell.Value = date.ToString("dd.MM.yy");
                dateCell.Style.DateFormat.SetFormat("dd.MM.yy");
                dateCell.Style.Fill.BackgroundColor = XLColor.WhiteSmoke;

                int rowNum = 3;

                // Each cursor starts at the first slot row of its kind; the 0 fallback only
                // applies when that list is empty.
                int wakeUpNumber = wakeCell.Any() ? wakeCell.First() : 0;
                int sleepNumber = sleepCell.Any() ? sleepCell.First() : 0;
                int nightSleepNumber = nightSleepCell.Any() ? nightSleepCell.First() : 0;

                // Sorting by Start makes the entries claim slots in chronological order, which the
                // cursor logic below depends on.
                var criteriaSleep = sleeps.OrderBy(x => x.Start).ToArray();

                bool nightSleepWasPut = false;

                wakeUpCol.TryAdd(date, null);

                // The first entry flagged as night may be either a sleep or a wake; its start is
                // what the sleep-begin row shows.
                var nightSleep = criteriaSleep.FirstOrDefault(x => x.IsNight);
                if (nightSleep != null)
                {
                    wakeUpCol[date] = nightSleep.Start.TimeOfDay;
                }

                // Row 2 is styled for every day, even when it stays empty, so the wake-up band is
                // continuous across columns.
                IXLCell wakeUpDayCell = worksheet.Cell(wakeUpRow, dayCurrentColumn);
                CreateLightBlueCell(wakeUpDayCell);

                if (criteriaSleep.Any())
                {
                    // Only when the earliest entry is a daytime wake does row 2 get a time, namely
                    // that wake's start.
                    IWakeDto? daySleep = criteriaSleep[0] as IWakeDto;
                    if (daySleep != null && !daySleep.IsNight)
                    {
                        FillDateCell(wakeUpDayCell, daySleep.Start);
                    }
                }

                if (nightSleepNumber > 0)
                {
                    // The row just above the first night-sleep slot is the sleep-begin row
                    // labelled by FillSleepAndWakesCount: with night slots from row 9 it is row 8.
                    IXLCell nightWakeUpCell = worksheet.Cell(nightSleepNumber - 1, dayCurrentColumn);
                    CreateLightBlueCell(nightWakeUpCell);

                    if (nightSleep != null)
                    {
                        FillDateCell(nightWakeUpCell, nightSleep.Start);
                    }
                }

                // Slots of one kind alternate with slots of another kind, so each cursor advances
                // by 2 after use.
                for (int i = 0; i < criteriaSleep.Length; i++)
                {
                    ISleepOrWakeDto sleepOrWake = criteriaSleep[i];
                    if (sleepOrWake is ISleepDto sleepDto)
                    {
                        if (sleepDto.IsNight)
                        {
                            // Math.Max keeps the row index at least 1, since worksheet rows are
                            // 1-based.
                            rowNum = Math.Max(1, nightSleepNumber);
                            nightSleepNumber += 2;
                            nightSleepWasPut = true;
                        }
                        else
                        {
                            rowNum = Math.Max(1, sleepNumber);
                            sleepNumber += 2;
                            nightSleepWasPut = false;
                        }
                    }
                    else if (sleepOrWake is IWakeDto)
                    {
                        // This sends a wake that follows a night sleep to the night-wake row.
                        // Example: a night sleep at row 9 moves the cursor to 11, so the next wake
                        // jumps to row 10, and its cursor then moves to 12.
                        if (nightSleepWasPut && wakeUpNumber < nightSleepNumber)
                        {
                            wakeUpNumber = nightSleepNumber - 1;
                        }
                        rowNum = Math.Max(1, wakeUpNumber);
                        wakeUpNumber += 2;
                    }

                    IXLCell dayCell = worksheet.Cell(rowNum, dayCurrentColumn);
                    StringBuilder sleepBuilder = new();
                    // The start, end and duration text comes from the base class.
                    sleepBuilder.Append(GetSleepStartEndWithDuration(sleepOrWake));
                    if (config.WithComments)
                    {
                        // A comment is appended on a new line only for presentation DTOs whose
                        // comment is non-empty, and only when the config asks for comments.
                        if (sleepOrWake is SleepPresentationDto { Comment: not null and not "" } sleepPresentationDto)
                        {
                            sleepBuilder.AppendLine();
                            sleepBuilder.Append(sleepPresentationDto.Comment);
                        }
                    }
                    dayCell.Value = sleepBuilder.ToString();

                    dayCell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Top;
                    dayCell.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                    dayCell.Style.Border.OutsideBorderColor = XLColor.LightGray;
                    // The alternating fill follows the entry's index in the sorted list, not its
                    // row number.
                    dayCell.Style.Fill.BackgroundColor = i % 2 == 0 ? XLColor.WhiteSmoke : XLColor.White;
                }

                dayCurrentColumn += 1;
            }

            // This ends one column past the last date column, with a minimum of 2.
            maxColumn = Math.Max(maxColumn, dayCurrentColumn);

            // Together with the +2 inside each stats method this leaves blank rows: if the grid
            // ends at 13, the sleep stats header lands on 16.
            lastRow++;
            if (config.SleepStatsIds?.Any() == true)
            {
                lastRow = FillSleepStats(
                    worksheet,
                    lastRow,
                    config.SleepStatsIds,
                    sleepDictionary,
                    config.WithSleepIndicators,
                    child.Birthday);
            }

            // The event section starts after the last sleep stats row when that section was
            // written, otherwise right after the grid.
            if (config.EventStatsIds?.Any() == true)
            {
                FillEventsRows(lastRow, worksheet, config.EventStatsIds, sleepDictionary.Select(x => x.Key).ToArray(),
                    child.DbId);
            }

            // The first column is wider when event labels are present, since those labels combine
            // a stat type with a category text.
            worksheet.Column(1).Width = config.EventStatsIds?.Any() == true ? 18 : 12;
            worksheet.Column(1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
            worksheet.Column(1).Style.Alignment.Vertical = XLAlignmentVerticalValues.Top;

            for (int i = 2; i <= maxColumn; i++)
            {
                // Day columns are wider when comments can add a second line to the cells.
                worksheet.Column(i).Width = config.WithComments ? 30 : 20;
                worksheet.Column(i).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
            }

            // The file goes to the app cache directory as FileName.xlsx, and the returned path is
            // how the caller reaches it.
            string path = Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, config.FileName + ".xlsx");
            workbook.SaveAs(path);
            return path;
        }

        /// <summary>
        /// Applies the light blue fill, thin border in the same colour, HH:mm format and left
        /// alignment that the wake-up and sleep-begin rows share.
        /// </summary>
        private static void CreateLightBlueCell(IXLCell wakeUpCell)
        {
            wakeUpCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
            wakeUpCell.Style.DateFormat.SetFormat("HH:mm");
            wakeUpCell.Style.Fill.BackgroundColor = XLColor.LightCornflowerBlue;
            wakeUpCell.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            wakeUpCell.Style.Border.OutsideBorderColor = XLColor.LightCornflowerBlue;
        }

        /// <summary>
        /// Writes the time as HH:mm text, not as a date value.
        /// </summary>
        private static void FillDateCell(IXLCell cell, DateTime start)
        {
            cell.Value = start.ToString("HH:mm");
        }

        public SleepReportAfterNightStrategy(
            ISleepService sleepService,
            ISleepNormsRepository normDataFacade,
            ISleepListSettingsRepository sleepListSettingsRepository,
            IEventListSettingsRepository eventListSettingsRepository,
            IEventCategoryRepository eventCategoryRepository,
            IEventService eventService)
        {
            _sleepService = sleepService;
            _normDataFacade = normDataFacade;
            _sleepListSettingsRepository = sleepListSettingsRepository;
            _eventListSettingsRepository = eventListSettingsRepository;
            _eventCategoryRepository = eventCategoryRepository;
            _eventService = eventService;
        }

        /// <summary>
        /// Computes the slot rows of the grid and writes their labels in column 1. For 2 day sleeps
        /// and 2 night sleeps: wakes on 3, 5 and 7, day sleeps on 4 and 6, sleep begin on 8, night
        /// sleeps on 9 and 11, night wakes on 10 and 12, and the returned row is 13.
        /// </summary>
        private static (IReadOnlyCollection<int> sleepCell, IReadOnlyCollection<int> nightSleepCell,
            IReadOnlyCollection<int> wakeCell, IReadOnlyCollection<int> awakeCell, int currentRow)
            FillSleepAndWakesCount(int maxDaySleepCount, int maxNightSleepCount, IXLWorksheet worksheet)
        {
            List<int> wakeCell = new();
            List<int> nightWakeCell = new();
            List<int> sleepCell = new();
            List<int> nightSleepCell = new();

            // There is one more wake slot than day sleeps, one before each day sleep and one after
            // the last.
            for (int i = 0; i < maxDaySleepCount + 1; i++)
            {
                wakeCell.Add(wakeUpRow + 1 + i * 2);
            }

            for (int i = 0; i < maxDaySleepCount; i++)
            {
                sleepCell.Add(wakeUpRow + 2 + i * 2);
            }

            // lastRow is the last day-sleep row and anchors the night block; it stays 0 when there
            // are no day sleeps.
            int lastRow = 0;
            if (sleepCell.Any())
            {
                lastRow = sleepCell.Last();
            }

            for (int i = 0; i < maxNightSleepCount; i++)
            {
                // Night slots start three rows after the last day sleep, leaving room for the
                // final wake and the sleep-begin row.
                nightSleepCell.Add(lastRow + 1 + 2 + i * 2);
            }

            // Night-wake rows are created only when there is more than one night sleep.
            if (maxNightSleepCount > 1)
            {
                for (int i = 0; i < maxNightSleepCount; i++)
                {
                    nightWakeCell.Add(lastRow + 1 + 1 + 2 + i * 2);
                }
            }

            int sleepNumber = 1;
            int nightSleepNumber = 1;
            // currentRow ends as the highest slot row of any kind plus one, and that value is
            // returned as the end of the grid.
            int currentRow = wakeUpRow + 1;

            if (sleepCell.Any())
            {
                currentRow = Math.Max(currentRow, sleepCell.Max());
            }

            if (nightSleepCell.Any())
            {
                currentRow = Math.Max(currentRow, nightSleepCell.Max());
            }

            if (wakeCell.Any())
            {
                currentRow = Math.Max(currentRow, wakeCell.Max());
            }

            if (nightWakeCell.Any())
            {
                currentRow = Math.Max(currentRow, nightWakeCell.Max());
            }

            currentRow++;

            // The scan runs one row past currentRow; the checks go in the order day sleep, night
            // sleep, wake, so a row present in several lists gets the first matching label.
            for (int i = wakeUpRow + 1; i <= currentRow + 1; i++)
            {
                if (sleepCell.Contains(i))
                {
                    worksheet.Cell(i, 1).Value = $"{DaySleep} {sleepNumber}";
                    sleepNumber++;
                    continue;
                }

                if (nightSleepCell.Contains(i))
                {
                    worksheet.Cell(i, 1).Value = $"{NightSleep} {nightSleepNumber}";
                    nightSleepNumber++;
                    continue;
                }

                if (wakeCell.Contains(i))
                {
                    worksheet.Cell(i, 1).Value = Wake;
                    continue;
                }

                if (nightWakeCell.Contains(i))
                {
                    worksheet.Cell(i, 1).Value = Wake;
                }
            }

            int sleepBeginRow = 0;
            if (wakeCell.Any())
            {
                // The sleep-begin row sits right after the last wake slot, which places it just
                // before the first night sleep.
                sleepBeginRow = wakeCell.Last() + 1;
            }
            else if (nightSleepCell.Any())
            {
                sleepBeginRow = nightSleepCell.First() - 1;
            }

            if (sleepBeginRow > 0)
            {
                worksheet.Cell(sleepBeginRow, 1).Value = Sleep_begin;
                worksheet.Cell(sleepBeginRow, 1).Style.Fill.BackgroundColor = XLColor.LightCornflowerBlue;
                worksheet.Cell(sleepBeginRow, 1).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                worksheet.Cell(sleepBeginRow, 1).Style.Border.OutsideBorderColor = XLColor.LightCornflowerBlue;
            }

            return (sleepCell, nightSleepCell, wakeCell, nightWakeCell, currentRow);
        }

        /// <summary>
        /// Writes a "Stats: Sleeps" header and then one row per known setting id, filling each day
        /// column with that day's computed value; returns the last row written.
        /// </summary>
        private int FillSleepStats(
            IXLWorksheet worksheet,
            int currentRow,
            IEnumerable<int> criteriaSleepStatsIds,
            Dictionary<DateTime, IReadOnlyCollection<ISleepOrWakeDto>> sleepDictionary,
            bool withColor,
            DateTime childBirthday)
        {
            var sleepListStats = _sleepListSettingsRepository.All();
            currentRow += 2;
            worksheet.Cell(currentRow, 1).Value = $"{Stats}: {Sleeps}";
            int childAgeInMonth = AgeHelper.GetAgeInMonth(childBirthday);
            // The age and the norm are computed once from today's date, not separately for each
            // report day.
            var norm = _normDataFacade.GetNormForDate(NodaTimeHelper.Today, childBirthday);
            foreach (int sleepStatsId in criteriaSleepStatsIds)
            {
                var sleepListStat = sleepListStats.FirstOrDefault(x => x.DbId == sleepStatsId);
                // Ids with no matching setting are skipped and use no row.
                if (sleepListStat != null)
                {
                    var sleepListStatsType = (SleepListStatsTypeEnum) sleepListStat.Type;

                    currentRow++;
                    // Despite its name, rowNum is a column index. It starts at 2 so it lines up
                    // with the date columns, and it advances even when no stat is produced.
                    int rowNum = 2;
                    worksheet.Cell(currentRow, 1).Value =
                        LocalizationHelper.GetSleepListStatsLocalization((int) sleepListStatsType);

                    foreach (var (date, dateSleepList) in sleepDictionary)
                    {
                        var stat = BabySleepTracker.Infrastructure.Factories.SleepListStatsFactory
                            .CalculateSleepListStats(date, dateSleepList, norm, childAgeInMonth, sleepListStatsType);
                        if (stat != null)
                        {
                            IXLCell cell = worksheet.Cell(currentRow, rowNum);
                            // Empty values are shown as "-".
                            cell.Value = XLCellValue.FromObject(
                                    BabySleepTracker.Models.Stats.Helpers.StatsValueHelper
                                        .GetStringWithPlaceholder(stat.StatsValue, "-"))
                                ;

                            // Colouring by norm status happens only for active values and only
                            // when sleep indicators were requested.
                            if (stat.StatsValue.IsActive & withColor)
                            {
                                cell.Style.Fill.BackgroundColor = GetStatsColor(stat.StatsValue.NormStatus);
                                cell.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                                cell.Style.Border.OutsideBorderColor = XLColor.LightGray;
                            }
                        }

                        rowNum++;
                    }
                }
            }

            return currentRow;
        }

        /// <summary>
        /// Writes a "Stats: Events" header and one row per event stats id, with one cell per date.
        /// </summary>
        private void FillEventsRows(
            int currentRow,
            IXLWorksheet worksheet,
            IEnumerable<int> eventStatsIds,
            IReadOnlyCollection<DateTime> dates,
            int childId)
        {
            var eventListStats = _eventListSettingsRepository.All();
            var eventCategories = _eventCategoryRepository.All();
            currentRow += 2;
            worksheet.Cell(currentRow, 1).Value = $"{Stats}: {Events}";
            foreach (int statsId in eventStatsIds)
            {
                // Every id and its category must exist, because First throws
                // InvalidOperationException when nothing matches.
                var settingsItem = eventListStats.First(x => x.DbId == statsId);
                currentRow++;
                int rowNum = 2;

                var eventCategory = eventCategories.First(x => x.DbId == settingsItem.EventCategoryId);
                worksheet.Cell(currentRow, 1).Value =
                    LocalizationHelper.GetEventStatsLocalization(settingsItem.Type, eventCategory.Text);

                foreach (var date in dates)
                {
                    // Events are fetched inside the per-stat loop, so the service is called once
                    // per stat per date.
                    var dateEvents = _eventService.GetEventsList(date, childId).OfType<Areas.Events.List.Models.IEvent>()
                        .ToArray();

                    var stat = BabySleepTracker.Infrastructure.Factories.EventsListStatsFactory
                        .GetStatsItem((EventsStatsPeriodEnum) settingsItem.Type, eventCategory, dateEvents);
                    if (stat?.StatsValue != null)
                    {
                        IXLCell cell = worksheet.Cell(currentRow, rowNum);
                        cell.Value = BabySleepTracker.Models.Stats.Helpers.StatsValueHelper.GetString(stat.StatsValue);
                        // Time-valued stats get an HH:mm format.
                        if (stat.StatsValue is BabySleepTracker.Models.Stats.StatsValues.TimeStatsValue)
                        {
                            cell.Style.DateFormat.SetFormat("HH:mm");
                        }

                        // Event cells get a peach fill and a border of the same colour, which sets
                        // them apart from the sleep cells.
                        cell.Style.Fill.BackgroundColor = XLColor.FromArgb(252, 227, 189);
                        cell.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                        cell.Style.Border.OutsideBorderColor = XLColor.FromArgb(252, 227, 189);
                    }

                    rowNum++;
                }
            }
        }
    }
}
