/*
 * Builds an Excel workbook request with one worksheet that lays out a child's days side by side.
 * Each date from StartDate to EndDate gets its own column, with a date header in row 1 and that
 * day's present events and gaps stacked below it. GetRequest collects the per-day lists from the
 * similar-sleeps event list strategy. WriteDataRows writes them and returns the lowest row used,
 * and the inherited WriteEventStats then appends optional statistics rows beneath that row for the
 * same dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Features.Events.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services.Excel.Helpers;
using BabySleepTracker.Infrastructure.Services.Excel.Models;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.StatsSettings;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Models.Rest.Excel.Request;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Events.EventExcelExport.Infrastructure
{
    public sealed class EventReportSimilarStrategy : EventReportStrategy
    {
        public override ExcelWorkbookRequest GetRequest(ExcelReportConfig config, string childId)
        {
            var request = new ExcelWorkbookRequest
            {
                Name = config.FileName,
            };

            var worksheet = request.Worksheet();
            worksheet.Name = GetWorksheetName(config.StartDate, config.EndDate);

            var eventsAndGapsByDate = new Dictionary<DateTime, IReadOnlyList<IEventOrGap>>();
            var date = config.StartDate;
            var eventsStrategy = EventListStrategy.Get(EventDayCalculationEnum.SimilarSleeps);

            // The range is inclusive, so a start and end two days apart give three columns; if
            // StartDate is after EndDate the dictionary stays empty and only the Date header is
            // written.
            while (date <= config.EndDate)
            {
                var eventsAndGaps = eventsStrategy.GetEventsAndGapes(date, childId);

                eventsAndGapsByDate[date] = eventsAndGaps.Where(x => x.TimeState == TimeStateEnum.Present).ToArray();

                date = date.AddDays(1);
            }

            worksheet.Cell(1, 1).Value = LocalizedResources.Date;
            // Row 2 is the starting value, but WriteDataRows increments before each write, so the
            // first entry of each day lands in row 3.
            var maxRow = 2;
            maxRow = WriteDataRows(worksheet, config, maxRow, eventsAndGapsByDate);

            if (config.EventStatsIds.Any())
            {
                // One row is added here and WriteEventStats adds another before each statistic, so
                // data ending at row 7 puts the first statistic in row 9 and leaves row 8 blank.
                maxRow += 1;
                maxRow = WriteEventStats(worksheet, config, eventsStrategy, maxRow, ChildrenRepository.Cache,
                    eventsAndGapsByDate.Select(x => x.Key).ToArray());
            }

            worksheet.Column(1).Width = GetFirstColumnWidth(config.EventStatsIds.Any());

            // Date columns run from 2 to Count + 1, matching the 2 + index placement in
            // WriteDataRows.
            for (int i = 1; i <= eventsAndGapsByDate.Count; i++)
            {
                worksheet.Column(i + 1).Width = GetDataColumnWidth(config.WithComments);
            }

            ExcelReportHelper.FillCellBackground(request);

            return request;
        }

        public EventReportSimilarStrategy(IEventStatsRepository eventStatsRepository,
            IEventCategoryRepository eventCategoryRepository) : base(eventStatsRepository)
        {
        }

        private static int WriteDataRows(ExcelWorksheetRequest worksheet, ExcelReportConfig config, int maxRow,
            IDictionary<DateTime, IReadOnlyList<IEventOrGap>> eventsAndGapsByDate)
        {
            var result = maxRow;

            for (var index = 0; index < eventsAndGapsByDate.Count; index++)
            {
                int currentMaxRow = maxRow;
                // Выполняем деконструкцию KeyValuePair для получения ключа и значения
                var (date, eventAndGaps) = eventsAndGapsByDate.ElementAt(index);
                // Column 2 + index follows the dictionary's enumeration order, and WriteEventStats
                // receives the keys in that same order, so statistics cells sit under the matching
                // dates.
                int currentColumn = 2 + index;
                worksheet.Cell(1, currentColumn).Value =
                    I18nHelper.DateShort(date);
                foreach (var item in eventAndGaps)
                {
                    // The row advances for every item, including gaps skipped when WithGaps is
                    // off, which leave an empty cell in that row.
                    currentMaxRow++;

                    if (item is EventDto eventDto)
                    {
                        // An event whose category is not cached keeps an empty name, and
                        // WriteEventRow then omits the category line.
                        string categoryName = "";
                        if (EventCategoryRepository.Cache.TryGetValue(eventDto.CategoryId, out var category))
                        {
                            categoryName = category.Text;
                        }
                        
                        currentMaxRow = WriteEventRow(worksheet, currentMaxRow, currentColumn, eventDto, config.WithComments, categoryName);
                    }
                    else if (item is IEventGap eventGap)
                    {
                        if (config.WithGaps)
                        {
                            currentMaxRow = WriteEventGapRow(worksheet, currentMaxRow, currentColumn, eventGap);
                        }
                    }
                }

                // Keeping the maximum across columns makes the statistics section start below the
                // tallest day; columns ending at rows 5 and 9 give 9.
                result = Math.Max(result, currentMaxRow);
            }

            return result;
        }
    }
}
