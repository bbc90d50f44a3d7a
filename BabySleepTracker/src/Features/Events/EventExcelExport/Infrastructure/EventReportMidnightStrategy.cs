/*
 * Builds an Excel workbook request for the day-from-midnight mode. It puts each day of the range
 * in its own column, with its date in row 1 and its events, and optionally its gaps, listed below.
 * Each day's items come from the FromMidnight event list strategy. When statistics ids are set, a
 * statistics section follows after one blank row. The column widths are then set, and empty cells
 * are given a background.
 */
using BabySleepTracker.Features.Events.Infrastructure;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services.Excel.Helpers;
using BabySleepTracker.Infrastructure.Services.Excel.Models;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Models.Rest.Excel.Request;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BabySleepTracker.Features.Events.EventExcelExport.Infrastructure
{
    public sealed class EventReportMidnightStrategy : EventReportStrategy
    {
        public EventReportMidnightStrategy(IEventStatsRepository eventStatsRepository)
            : base(eventStatsRepository)
        {
        }

        public override ExcelWorkbookRequest GetRequest(ExcelReportConfig config, string childId)
        {
            var workbookRequest = new ExcelWorkbookRequest
            {
                Name = config.FileName
            };

            var worksheet = workbookRequest.Worksheet(0);
            worksheet.Name = GetWorksheetName(config.StartDate, config.EndDate);

            // The entries are added in date order. WriteDataRows reads them by index, so the i-th
            // entry enumerated becomes column i + 2.
            var eventsAndGapsByDate = new Dictionary<DateTime, IReadOnlyList<IEventOrGap>>();
            var day = config.StartDate;
            var eventStrategy = EventListStrategy.Get(EventDayCalculationEnum.FromMidnight);
            // The loop includes EndDate. For example, 1 March to 3 March gives three days, in
            // columns 2 to 4.
            while (day <= config.EndDate)
            {
                var eventsAndGaps = eventStrategy.GetEventsAndGapes(day, childId);
                eventsAndGapsByDate[day] = eventsAndGaps.Where(x => x.IsPresent()).ToArray();

                day = day.AddDays(1);
            }

            // always there are minimum 1 column & 1 row
            worksheet.Cell(1, 1).Value = LocalizedResources.Date; // R1C1

            // skip first row
            var maxRow = 2;

            maxRow = WriteDataRows(worksheet, config, maxRow, eventsAndGapsByDate);
            // The statistics start below the deepest day column, after one skipped row.
            if (config.EventStatsIds.Any())
            {
                maxRow++; // skip cell from week's events to stats
                maxRow = WriteEventStats(
                    worksheet,
                    config,
                    eventStrategy,
                    maxRow,
                    ChildrenRepository.Cache,
                    eventsAndGapsByDate.Select(x => x.Key).ToArray());
            }

            // Adjust the column widths
            worksheet.Column(1).Width = GetFirstColumnWidth(config.EventStatsIds.Any());
            // Column 1 holds the row labels, so the day columns run from 2 to Count + 1, which
            // matches currentColumn in WriteDataRows.
            for (var i = 1; i <= eventsAndGapsByDate.Count; i++)
            {
                worksheet.Column(i + 1).Width = GetDataColumnWidth(config.WithComments);
            }

            // set background to empty cells
            ExcelReportHelper.FillCellBackground(workbookRequest);

            return workbookRequest;
        }

        /// <summary>
        /// Every day column starts from the same maxRow. The return value is the lowest row reached
        /// in any column, so that later sections sit below all the data.
        /// </summary>
        private static int WriteDataRows(ExcelWorksheetRequest worksheet, ExcelReportConfig config, int maxRow, IDictionary<DateTime, IReadOnlyList<IEventOrGap>> eventsAndGapsByDate)
        {
            var localMaxRow = maxRow;
            for (var i = 0; i < eventsAndGapsByDate.Count; i++)
            {
                var currentRow = maxRow;
                var (date, events) = eventsAndGapsByDate.ElementAt(i);

                var currentColumn = 2 + i;
                worksheet.Cell(1, currentColumn).Value = I18nHelper.DateFull(date);
                // A day that starts with an event skips one extra row. Starting from maxRow 2, its
                // first event lands on row 4, while a day that starts with a gap writes its first
                // gap on row 3.
                if (events.FirstOrDefault() is EventDto)
                {
                    currentRow++;
                }

                foreach (var eventOrGap in events)
                {
                    // skip cell from date to data
                    currentRow++;
                    if (eventOrGap is EventDto @event)
                    {
                        var category = string.Empty;
                        // If the category is not in the cache, the event is still written, with an
                        // empty category text.
                        if (EventCategoryRepository.Cache.TryGetValue(@event.CategoryId, out var eventCategory))
                        {
                            category = eventCategory.Text;
                        }

                        currentRow = WriteEventRow(worksheet, currentRow, currentColumn, @event, config.WithComments, category);
                    }
                    else if (eventOrGap is IEventGap gap && config.WithGaps)
                    {
                        currentRow = WriteEventGapRow(worksheet, currentRow, currentColumn, gap);
                    }
                }

                localMaxRow = Math.Max(localMaxRow, currentRow);
            }

            return localMaxRow;
        }
    }
}
