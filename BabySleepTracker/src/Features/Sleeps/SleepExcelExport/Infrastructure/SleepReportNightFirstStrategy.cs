/*
 * Builds a one-sheet Excel workbook request listing a child's sleeps and wakes per date, using the
 * night-first calculation, with night start time placed before day start time. Row 1 holds dates,
 * row 3 the night start, row 4 the day start, and rows from 6 down each kept sleep or wake. When
 * selected, sleep-stats and event-stats blocks are added beneath the longest column. Layout
 * helpers, widths and stats come from SleepReportStrategy.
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
    public sealed class SleepReportNightFirstStrategy: SleepReportStrategy
    {
        public SleepReportNightFirstStrategy( IEventStatsRepository eventStatsRepository, ISleepNormRepository sleepNormRepository) : base(sleepNormRepository, eventStatsRepository)
        {
        }
        
        protected override SleepDayCalculationEnum CalculationType => SleepDayCalculationEnum.NightFirst;

        public override ExcelWorkbookRequest CreateRequest(SleepReportConfig config, ChildDto child)
        {
            var request = new ExcelWorkbookRequest { Name = config.FileName };
            var sheet = request.Worksheet(0);
            sheet.Name = GetWorksheetName(config.StartDate, config.EndDate);
            
            var currentColumn = 2;
            var sleepAndWakesDict = new Dictionary<DateTime, IReadOnlyList<ISleepOrWake>>();
            // The list strategy follows config.DayCalculation, whereas start times and stats use
            // this class's CalculationType.
            var sleepListStrategy = SleepListStrategy.Get(config.DayCalculation);

            for (var date = config.StartDate; date <= config.EndDate; date = date.AddDays(1))
            {                
                var cache = sleepListStrategy.GetSleepsAndWakes(date, child.SyncId);
                // Dates are normalised to midnight with date.Date, and items without IsPresent()
                // are removed. Daily steps keep every key unique for Add.
                sleepAndWakesDict.Add(date.Date, cache.Where(x => x.IsPresent()).ToArray());
            }
            
            sheet.Cell(1, 1).Value = LocalizedResources.Date;  
            sheet.Cell(3, 1).Value = L10nHelper.SleepStats("ss_night_start_time");
            // Unlike the day-first and midnight layouts, row 3 is the night start and row 4 the
            // day start, and the writes below follow that swap.
            sheet.Cell(4, 1).Value = L10nHelper.SleepStats("ss_day_start_time");

            // The first free row after the deepest list, never less than 6, so the stats sections
            // always sit below the data area.
            var maxRow = 6;
            
            // Reusing this dictionary in the stats writers gives the same enumeration order,
            // keeping stat cells under their dates.
            foreach (var (date, sleepAndWakes) in sleepAndWakesDict)
            {
                WriteDateCell(sheet, date, 1, currentColumn);
                WriteNightTimeCell(sheet, sleepAndWakes, 3, currentColumn);
                WriteDayTimeCell(sheet, sleepAndWakes, 4, currentColumn);
                
                // For example, four items on a day occupy rows 6 to 9 and return 10, so maxRow
                // takes the largest such value.
                maxRow = Math.Max(WriteDataCell(sheet, config, sleepAndWakes, 6, currentColumn), maxRow);
                currentColumn++;
            }

            if (config.SleepStatsTypes.Any())
            {
                // Adds a blank row before the header: a maxRow of 10 puts the header on row 11 and
                // the stats from row 12.
                maxRow++;
                sheet.Cell(maxRow, 1).Value = LocalizedResources.Stats + ": " + LocalizedResources.Sleeps;
                maxRow = WriteSleepStats(sheet, config, maxRow, child, sleepAndWakesDict);
            }

            if (config.EventStatsIds.Any())
            {
                // Two rows down leaves a single blank row between the last row written and the
                // events header.
                maxRow += 2;
                sheet.Cell(maxRow, 1).Value = LocalizedResources.Stats + ": " + LocalizedResources.Events;
                WriteEventStats(sheet, config, maxRow, child, sleepAndWakesDict);
            }

            sheet.Column(1).Width = GetFirstColumnWidth(config.SleepStatsTypes.Any() || config.EventStatsIds.Any());
            sheet.Column(1).AlignmentHorizontal = "Left";
            sheet.Column(1).AlignmentVertical = "Top";

            // Only the date columns, 2 to Count + 1, are widened and left aligned.
            for (var i = 2; i <= sleepAndWakesDict.Count + 1; i++)
            {
                sheet.Column(i).Width = GetDataColumnWidth(config.WithComments);
                sheet.Column(i).AlignmentHorizontal = "Left";
            }

            ExcelReportHelper.FillCellBackground(request);
            
            return request;
        }
    }
}
