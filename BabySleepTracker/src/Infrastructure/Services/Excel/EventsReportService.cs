/*
 * Builds an Excel workbook of a child's events for a date range, saves it to the app cache and
 * returns its path. GenerateExcelFile first collects, for each day, the events between the end of
 * the previous day's last sleep and the end of that day's last sleep. It then sizes the label
 * column to the busiest day. WriteData fills one column per day, optionally adding gap rows
 * between events and colouring cells by whether they fall in day or night periods. WriteEventStats
 * appends per-day statistics rows below the data, and the label, data and stats rows all rely on
 * the same WithGaps row layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BabySleepTracker.Areas.Events.List.Extensions;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Helpers;
using BabySleepTracker.Models.Stats.StatsValues;
using BabySleepTracker.Resources;
using ClosedXML.Excel;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Services.Excel
{
    /// <summary>
    /// Instances hold only readonly injected repositories and services, so one instance can produce
    /// several reports in turn.
    /// </summary>
    public sealed class EventsReportService : IEventsReportService
    {
        /// <summary>
        /// Sleeps are read both to bound each day's event window and, when sleep relation is
        /// requested, to build the sleep/wake list.
        /// </summary>
        private readonly ISleepRepository _sleepDataFacade;
        private readonly IEventRepository _eventDataFacade;
        private readonly IEventService _eventService;
        private readonly IEventListSettingsRepository _eventListSettingsRepository;
        private readonly IEventCategoryRepository _eventCategoryRepository;

        /// <summary>
        /// Returns the full path of the saved .xlsx file; the workbook is disposed when the method
        /// exits, after SaveAs has written it.
        /// </summary>
        public string GenerateExcelFile(ReportConfig config, int childId)
        {
            using var workbook = new XLWorkbook();
            var worksheet = workbook.Worksheets.Add(
                $"{config.StartDate:dd.MM.yy} - {config.EndDate:dd.MM.yy}");

            var eventsByDateDict = new Dictionary<DateTime, IReadOnlyList<EventDto>>();

            // One iteration per calendar day up to EndDate; keys keep the time of day of
            // StartDate, so every repository call below goes through .Date.
            for (DateTime iDate = config.StartDate; iDate <= config.EndDate; iDate = iDate.AddDays(1))
            {
                var sleeps = _sleepDataFacade.GetOrderedSleepsForDate(childId, iDate.Date, true);

                // A day's window starts where the previous day's last sleep ended, so events after
                // the night wake-up belong to the new day; with no sleep on the previous day it
                // falls back to 06:00.
                DateTime startDate = _sleepDataFacade.GetOrderedSleepsForDate(childId, iDate.Date.AddDays(-1), true)
                                       .LastOrDefault()?.EndTime
                                   ?? iDate.Date.AddHours(6);
                // The window ends at the end of this day's last sleep, which may run past
                // midnight, or at 23:59:59 when the day has no sleep.
                DateTime endDate = sleeps.LastOrDefault()?.EndTime
                                   ?? iDate.Date.AddDays(1).AddSeconds(-1);

                var events = _eventDataFacade.GetEventsByPeriod(startDate, endDate, childId);
                // Sorting by start is required because WriteData computes gaps between consecutive
                // entries.
                eventsByDateDict.Add(iDate, events.OrderBy(x => x.StartDate).ToArray());
            }

            // Largest per-day event count, which decides how many label rows are written; it stays
            // 0 when no day has events.
            var maxEventsCount = 0;
            foreach (var pair in eventsByDateDict)
            {
                if (pair.Value.Any())
                {
                    maxEventsCount = Math.Max(maxEventsCount, pair.Value.Count);
                }
            }

            worksheet.Cell(1, 1).Value = LocalizedResources.Date;
            worksheet.Cell(1, 1).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;

            // With gaps, n events take 2n-1 rows (event, gap, event, ...); without gaps they take
            // n rows.
            if (config.WithGaps)
            {
                WriteFirstColumn(maxEventsCount, worksheet);
            }
            else
            {
                WriteFirstColumnOnlyEvents(maxEventsCount, worksheet);
            }

            WriteData(config, eventsByDateDict, childId, worksheet);

            if (config.EventStatsIds?.Any() == true)
            {
                // With gaps and 3 events, data fill rows 2-6 and this is 5; WriteEventStats adds 2
                // and then 1 per stat, so the first stat lands on row 8 and row 7 stays blank.
                // Without gaps, 3 events use rows 2-4, this is 3 and the first stat row is 6.
                var summaryStartRow = config.WithGaps ? maxEventsCount * 2 - 1 : maxEventsCount;
                WriteEventStats(summaryStartRow, worksheet, config.EventStatsIds, eventsByDateDict.Select(x => x.Key).ToArray(), childId);
            }

            // The label column is widened when stats rows are present, since those rows carry the
            // longer labels; date columns run from 2 to count+1.
            worksheet.Column(1).Width = config.EventStatsIds?.Any() == true ? 18 : 12;
            for (int i = 1; i <= eventsByDateDict.Count; i++)
            {
                worksheet.Column(i + 1).Width = config.WithComments ? 30 : 20;
            }

            // FileName is used as given, with .xlsx appended here.
            string newPath = Path.Combine(FileSystem.CacheDirectory, config.FileName + ".xlsx");
            workbook.SaveAs(newPath);

            return newPath;
        }
        public EventsReportService(
            ISleepRepository sleepDataFacadeBase,
            IEventRepository eventDataFacade,
            IEventListSettingsRepository eventListSettingsRepository,
            IEventCategoryRepository eventCategoryRepository,
            IEventService eventService)
        {
            _sleepDataFacade = sleepDataFacadeBase;
            _eventDataFacade = eventDataFacade;
            _eventListSettingsRepository = eventListSettingsRepository;
            _eventCategoryRepository = eventCategoryRepository;
            _eventService = eventService;
        }

        /// <summary>
        /// Labels alternate by row parity: row 2 is Event 1, row 3 Gap 1, row 4 Event 2. For
        /// maxEventsCount 3 it writes rows 2-6 and ends on Event 3 with no trailing gap; for 0 the
        /// bound is -1 and nothing is written.
        /// </summary>
        private static void WriteFirstColumn(int maxEventsCount, IXLWorksheet worksheet)
        {
            for (int i = 0; i < maxEventsCount * 2 - 1; i++)
            {
                int row = i + 2;
                string firstColumnText;
                if (row % 2 == 0)
                {
                    int rowEvent = (row - 2) / 2;

                    firstColumnText = $"{LocalizedResources.Event} {rowEvent + 1}";
                }
                else
                {
                    int rowInterval = (row - 1) / 2;
                    firstColumnText = $"{LocalizedResources.Gap} {rowInterval}";
                }

                worksheet.Cell(row, 1).Value = firstColumnText;
                worksheet.Cell(row, 1).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                worksheet.Cell(row, 1).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
            }
        }

        /// <summary>
        /// Event k sits on row k+1, matching the row WriteData uses when additionalDayRowCount
        /// stays 0.
        /// </summary>
        private static void WriteFirstColumnOnlyEvents(int maxEventsCount, IXLWorksheet worksheet)
        {
            for (int i = 0; i < maxEventsCount; i++)
            {
                int row = i + 2;
                worksheet.Cell(row, 1).Value = $"{LocalizedResources.Event} {i + 1}";
                worksheet.Cell(row, 1).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                worksheet.Cell(row, 1).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
            }
        }

        /// <summary>
        /// Writes one column per day from column 2, in the dictionary's enumeration order. Each
        /// event cell holds the category text when known, the start time, an optional end time with
        /// duration, and an optional comment, each on its own line.
        /// </summary>
        private void WriteData(ReportConfig config, IDictionary<DateTime, IReadOnlyList<EventDto>> eventsByDateDict, int childId, IXLWorksheet worksheet)
        {
            const int baseColumnNumber = 2;

            // ToDictionary throws if two categories share a DbId.
            var categories = _eventCategoryRepository.All()
                .ToDictionary(x => x.DbId, y => y.Text);

            // Reused for every cell, so it is cleared before each event and again before each gap.
            var valueBuilder = new StringBuilder();

            for (int i = 0; i < eventsByDateDict.Count; i++)
            {
                var eventsByDate = eventsByDateDict.ElementAt(i);
                var date = eventsByDate.Key;
                var events = eventsByDate.Value;

                IReadOnlyList<ISleepOrWakeDto>? sleepAndWakeList = null;

                // The sleep/wake list combines this day's sleeps with the previous day's, so the
                // previous night is available when classifying early events.
                if (config.WithSleepRelation)
                {
                    var lastDaySleeps = _sleepDataFacade.GetOrderedSleepsForDate(childId, date.Date, true);
                    var lastNightSleeps = _sleepDataFacade.GetOrderedSleepsForDate(childId, date.Date.AddDays(-1), true);
                    sleepAndWakeList = new Infrastructure.Strategies.LastNightSleepListStrategy().GenerateSleepList(
                        date.Date,
                        lastDaySleeps,
                        lastNightSleeps);
                }

                var columnNumber = baseColumnNumber + i;
                worksheet.Cell(1, columnNumber).Value = date.ToString(DateFormats.ddMMyyyy);

                // Counts gap rows already written for this day so that, with gaps on, event j
                // lands on row 2+2j and its gap on row 3+2j.
                var additionalDayRowCount = 0;
                for (int j = 0; j < events.Count; j++)
                {
                    valueBuilder.Clear();

                    // baseColumnNumber also serves as the first data row, since the first date
                    // column and the first data row are both 2.
                    var row = j + baseColumnNumber + additionalDayRowCount;
                    var e = events[j];

                    if (categories.TryGetValue(e.CategoryId, out var text))
                    {
                        valueBuilder.AppendLine(text);
                    }

                    valueBuilder.Append(e.StartDate.ToString(TimeFormats.HH_mm));
                    if (e.EndDate.HasValue)
                    {
                        var duration = StringManager.GetDurationString(TimeSpanHelper.GetDuration(e.StartDate, e.EndDate));
                        valueBuilder.Append($" - {e.EndDate.Value.ToString(TimeFormats.HH_mm)} /{duration}/");
                    }

                    // The line break is added even without a comment, so every event cell ends
                    // with a newline.
                    valueBuilder.AppendLine();
                    if (config.WithComments && !string.IsNullOrEmpty(e.Comment))
                    {
                        valueBuilder.Append($"{e.Comment}");
                    }

                    var cell = worksheet.Cell(row, columnNumber);
                    cell.Value = valueBuilder.ToString();
                    cell.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                    cell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;

                    if (config.WithSleepRelation)
                    {
                        var bgColor = GetSleepRelationBackground(e.StartDate, e.EndDate, sleepAndWakeList);
                        if (bgColor != null)
                        {
                            cell.Style.Fill.BackgroundColor = bgColor;
                        }
                    }

                    // A gap row is written only between consecutive events and never after the
                    // last one, matching the 2n-1 label layout.
                    if (config.WithGaps && j < events.Count - 1)
                    {
                        valueBuilder.Clear();
                        row++;

                        // An event without an EndDate measures its gap from its start time.
                        var actStartDate = e.EndDate ?? e.StartDate;
                        var nextEvent = events[j + 1];
                        var duration = StringManager.GetDurationString(TimeSpanHelper.GetDuration(actStartDate, nextEvent.StartDate));

                        // When the gap is zero only the duration is shown, for example when one
                        // event ends at 10:00 and the next starts at 10:00.
                        valueBuilder.Append(actStartDate == nextEvent.StartDate
                            ? $"{duration}"
                            : $"{actStartDate.ToString(TimeFormats.HH_mm)} - {nextEvent.StartDate.ToString(TimeFormats.HH_mm)} /{duration}/");

                        var cellBetween = worksheet.Cell(row, columnNumber);
                        cellBetween.Value = valueBuilder.ToString();
                        cellBetween.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                        cellBetween.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;

                        if (config.WithSleepRelation)
                        {
                            var bgColor = GetSleepRelationBackground(actStartDate, nextEvent.StartDate, sleepAndWakeList);
                            if (bgColor != null)
                            {
                                cellBetween.Style.Fill.BackgroundColor = bgColor;
                            }
                        }

                        additionalDayRowCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null, leaving the cell unfilled, when no sleep list was built or the parent type
        /// is neither Day nor Night; the Day colour has an alpha of 100.
        /// </summary>
        private XLColor? GetSleepRelationBackground(DateTime start, DateTime? end, IReadOnlyCollection<ISleepOrWakeDto>? sleepAndWakeList)
        {
            XLColor? bgColor = null;
            if (sleepAndWakeList != null)
            {
                (_, var parentType, _) = EventService.FindParentSleep(start, end, sleepAndWakeList);

                bgColor = parentType switch
                {
                    Areas.Events.List.Models.EventParentTypeEnum.Day =>
                        XLColor.FromArgb(100,244, 160, 95),
                    Areas.Events.List.Models.EventParentTypeEnum.Night =>
                        XLColor.LightCornflowerBlue,
                    _ => null
                };
            }

            return bgColor;
        }

        /// <summary>
        /// Appends one row per stats id below the data, with one cell per date column;
        /// maxSleepOrWakeRow arrives as the offset computed by GenerateExcelFile and is advanced
        /// here.
        /// </summary>
        private void WriteEventStats(int maxSleepOrWakeRow, IXLWorksheet worksheet, IEnumerable<int> eventStatsIds, IReadOnlyCollection<DateTime> dates, int childId)
        {
            var eventListStatsSettingsList = _eventListSettingsRepository.All();
            var eventCategories = _eventCategoryRepository.All()
                .ToDictionary(x => x.DbId, x => x);
            maxSleepOrWakeRow += 2;

            foreach (var statsId in eventStatsIds)
            {
                // First throws if an id has no matching settings, and the category lookup below
                // throws if the settings reference an unknown category.
                var settings = eventListStatsSettingsList.First(x => x.DbId == statsId);
                maxSleepOrWakeRow++;
                var columnId = 2;

                var category = eventCategories[settings.EventCategoryId];

                worksheet.Cell(maxSleepOrWakeRow, 1).Value = Helpers.LocalizationHelper.GetEventStatsLocalization(settings.Type, category.Text);
                foreach (var eventDate in dates)
                {
                    // Stats events are fetched per date from the event service, separately from
                    // the event windows built in GenerateExcelFile.
                    var events = _eventService.GetEventsList(eventDate, childId).OfType<Areas.Events.List.Models.IEvent>().ToArray();
                    var valueVm = EventsListStatsFactory.GetStatsItem(
                        (EventsStatsPeriodEnum)settings.Type,
                        category,
                        events);

                    // When no value is produced the cell stays empty, but columnId still advances
                    // so later values stay under their date headers.
                    if (valueVm?.StatsValue != null)
                    {
                        var cell = worksheet.Cell(maxSleepOrWakeRow, columnId);
                        cell.Value = StatsValueHelper.GetString(valueVm.StatsValue);

                        // Time values get an HH:mm display format.
                        if (valueVm.StatsValue is TimeStatsValue)
                        {
                            cell.Style.DateFormat.SetFormat(TimeFormats.HH_mm);
                        }

                        cell.Style.Fill.BackgroundColor = XLColor.FromArgb(252, 227, 189);
                        cell.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                        // The border uses the same colour as the fill.
                        cell.Style.Border.OutsideBorderColor = XLColor.FromArgb(252, 227, 189);
                    }

                    columnId++;
                }
            }
        }

        /// <summary>
        /// Options for GenerateExcelFile: the date range, which extra rows and styling to add, and
        /// which stats settings ids to summarise.
        /// </summary>
        public sealed record ReportConfig
        {
            public DateTime StartDate { get; set; }
            public DateTime EndDate { get; set; }

            public bool WithGaps { get; set; }
            public bool WithComments { get; set; }
            public bool WithSleepRelation { get; set; }

            /// <summary>
            /// Defaults to empty, meaning no stats rows; null is also handled by the ?.Any()
            /// checks.
            /// </summary>
            public IReadOnlyCollection<int> EventStatsIds { get; set; } = Array.Empty<int>();

            /// <summary>
            /// Output file name without extension; the null! initialiser means it has to be
            /// assigned before GenerateExcelFile runs.
            /// </summary>
            internal string FileName { get; set; } = null!;
        }
    }
}
