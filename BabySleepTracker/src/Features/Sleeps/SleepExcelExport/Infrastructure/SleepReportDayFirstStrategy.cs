/*
 * Builds a one-sheet Excel workbook request that lays out a child's sleeps and wakes, one column
 * per date in the configured range, with the day-first calculation driving the start-time and
 * stats rows. Column 1 holds row labels. Row 1 gets the dates, rows 3 and 4 the day and night
 * start times, and each kept sleep or wake is listed from row 6 down. Optional sleep-stats and
 * event-stats blocks then follow below the longest day column, and all of them are written through
 * helpers inherited from SleepReportStrategy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Features.Sleeps.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services.Excel.Helpers;
using BabySleepTracker.Infrastructure.Services.Excel.Models;
using BabySleepTracker.Models.Dto.Children;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Models.Rest.Excel.Request;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Sleeps.SleepExcelExport.Infrastructure
{
    public sealed class SleepReportDayFirstStrategy: SleepReportStrategy
    {
        public SleepReportDayFirstStrategy( IEventStatsRepository eventStatsRepository, ISleepNormRepository sleepNormRepository) : base(sleepNormRepository, eventStatsRepository)
        {
        }
        
        public override ExcelWorkbookRequest CreateRequest(SleepReportConfig config, ChildDto child)
        {
            var request = new ExcelWorkbookRequest { Name = config.FileName };
            var sheet = request.Worksheet(0);

            sheet.Name = GetWorksheetName(config.StartDate, config.EndDate);
       
            var currentColumn = 2;
            var sleepAndWakesDict = new Dictionary<DateTime, IReadOnlyList<ISleepOrWake>>();
            // Items are fetched with the list strategy named by config.DayCalculation, while the
            // start-time and stats rows below use this class's own CalculationType.
            var sleepListStrategy = SleepListStrategy.Get(config.DayCalculation);

            for (var date = config.StartDate; date <= config.EndDate; date = date.AddDays(1))
            {                
                var cache = sleepListStrategy.GetSleepsAndWakes(date, child.SyncId);
                // Keys are cut to midnight with date.Date, and only items whose IsPresent() is
                // true are kept. The one-day step keeps the keys distinct, so Add never meets a
                // duplicate key.
                sleepAndWakesDict.Add(date.Date, cache.Where(x => x.IsPresent()).ToArray());
            }
            
            sheet.Cell(1, 1).Value = LocalizedResources.Date;  
            sheet.Cell(3, 1).Value = L10nHelper.SleepStats("ss_day_start_time");
            sheet.Cell(4, 1).Value = L10nHelper.SleepStats("ss_night_start_time");

            // Rows 2 and 5 stay empty as spacers. maxRow tracks the first free row under the
            // longest item list and starts at 6, so days with no items still push the stats below
            // row 6.
            var maxRow = 6;
            
            // The stats writers enumerate this same unmodified dictionary again, so their values
            // land in the same columns as these dates.
            foreach (var (date, sleepAndWakes) in sleepAndWakesDict)
            {
                WriteDateCell(sheet, date, 1, currentColumn);
                WriteDayTimeCell(sheet, sleepAndWakes, 3, currentColumn);
                WriteNightTimeCell(sheet, sleepAndWakes, 4, currentColumn);
                
                // WriteDataCell returns the row after its last item. For example, a day with three
                // items fills rows 6 to 8 and returns 9.
                maxRow = Math.Max(WriteDataCell(sheet, config, sleepAndWakes, 6, currentColumn), maxRow);
                currentColumn++;
            }
            
            if (config.SleepStatsTypes.Any())
            {
                // Steps past the first free row, leaving one blank row: with maxRow 9, the header
                // goes on row 10 and the first sleep stat on row 11.
                maxRow++;
                sheet.Cell(maxRow, 1).Value = LocalizedResources.Stats + ": " + LocalizedResources.Sleeps;
                maxRow = WriteSleepStats(sheet, config, maxRow, child, sleepAndWakesDict);
            }

            if (config.EventStatsIds.Any())
            {
                // Leaves one blank row between the previous block and this header. For example, a
                // last sleep-stat row of 12 puts the header on row 14.
                maxRow += 2;
                sheet.Cell(maxRow, 1).Value = LocalizedResources.Stats + ": " + LocalizedResources.Events;
                WriteEventStats(sheet, config, maxRow, child, sleepAndWakesDict);
            }

            sheet.Column(1).Width = GetFirstColumnWidth(config.SleepStatsTypes.Any() || config.EventStatsIds.Any());
            sheet.Column(1).AlignmentHorizontal = "Left";
            sheet.Column(1).AlignmentVertical = "Top";

            // Columns 2 to Count + 1 are exactly the date columns written above, so an empty date
            // range styles none.
            for (var i = 2; i <= sleepAndWakesDict.Count + 1; i++)
            {
                sheet.Column(i).Width = GetDataColumnWidth(config.WithComments);
                sheet.Column(i).AlignmentHorizontal = "Left";
            }

            ExcelReportHelper.FillCellBackground(request);
            
            return request;
        }
        
        protected override SleepDayCalculationEnum CalculationType => SleepDayCalculationEnum.DayFirst;
    }
}
