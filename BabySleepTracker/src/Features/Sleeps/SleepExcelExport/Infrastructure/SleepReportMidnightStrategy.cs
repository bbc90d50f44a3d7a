/*
 * Builds a one-sheet Excel workbook request for a child's sleeps and wakes, one column per date,
 * using the midnight calculation for the start-time and stats rows. Dates go in row 1, day and
 * night start times in rows 3 and 4, and individual sleeps and wakes from row 6 downward. Optional
 * sleep-stats and event-stats sections are appended under the deepest column. Cell writing, sizing
 * and stats lookup all come from the shared SleepReportStrategy base.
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
    public sealed class SleepReportMidnightStrategy: SleepReportStrategy
    {
        public SleepReportMidnightStrategy( IEventStatsRepository eventStatsRepository, ISleepNormRepository sleepNormRepository) : base(sleepNormRepository, eventStatsRepository)
        {
        }

        protected override SleepDayCalculationEnum CalculationType => SleepDayCalculationEnum.Midnight;

        public override ExcelWorkbookRequest CreateRequest(SleepReportConfig config, ChildDto child)
        {
            var request = new ExcelWorkbookRequest { Name = config.FileName };
            var sheet = request.Worksheet(0);
            
            sheet.Name = GetWorksheetName(config.StartDate, config.EndDate);
            var sleepAndWakesDict = new Dictionary<DateTime, IReadOnlyList<ISleepOrWake>>();

            // Despite its name, this holds the list strategy chosen by config.DayCalculation. The
            // class's own CalculationType is used only for the start-time and stats rows.
            var cache = SleepListStrategy.Get(config.DayCalculation);
            
            for (var date = config.StartDate; date <= config.EndDate; date = date.AddDays(1))
            {                
                var result = cache.GetSleepsAndWakes(date, child.SyncId);
                // Keys are the loop dates as given, with their time part kept. Items failing
                // IsPresent() are dropped, and each date is added once because the loop steps a
                // full day.
                sleepAndWakesDict.Add(date, result.Where(x => x.IsPresent()).ToArray());
            }
            
            sheet.Cell(1, 1).Value = LocalizedResources.Date;  
            sheet.Cell(3, 1).Value = L10nHelper.SleepStats("ss_day_start_time");
            sheet.Cell(4, 1).Value = L10nHelper.SleepStats("ss_night_start_time");

            var currentColumn = 2;
            // maxRow starts at 6, the first data row, so an all-empty range still keeps later
            // sections below the data area.
            var maxRow = 6;
            
            // Dictionary order decides the column order here, and the stats writers enumerate the
            // same dictionary, so their cells line up under the matching dates.
            foreach (var (date, sleepAndWakes) in sleepAndWakesDict)
            {
                WriteDateCell(sheet, date, 1, currentColumn);
                WriteDayTimeCell(sheet, sleepAndWakes, 3, currentColumn);
                WriteNightTimeCell(sheet, sleepAndWakes, 4, currentColumn);
                
                var maxRowTemp = WriteDataCell(sheet, config, sleepAndWakes, 6, currentColumn);
                // maxRowTemp is the first row after this day's items. For example, two items fill
                // rows 6 and 7 and give 8, so maxRow ends as the deepest such row across all days.
                maxRow = Math.Max(maxRow, maxRowTemp);
                
                currentColumn++;
            }

            if (config.SleepStatsTypes.Any())
            {
                // Leaves one empty row under the data: a maxRow of 8 puts the header on row 9, and
                // the first stat on row 10.
                maxRow++;
                sheet.Cell(maxRow, 1).Value = LocalizedResources.Stats + ": " + LocalizedResources.Sleeps;
                maxRow = WriteSleepStats(sheet, config, maxRow, child, sleepAndWakesDict);
            }

            if (config.EventStatsIds.Any())
            {
                // Skips one row after the last written row, so that the event header stands apart
                // from the sleep stats or the data above it.
                maxRow += 2;
                sheet.Cell(maxRow, 1).Value = LocalizedResources.Stats + ": " + LocalizedResources.Events;
                maxRow = WriteEventStats(sheet, config, maxRow, child, sleepAndWakesDict);
            }

            sheet.Column(1).Width = GetFirstColumnWidth(config.SleepStatsTypes.Any() || config.EventStatsIds.Any());
            sheet.Column(1).AlignmentHorizontal = "Left";
            sheet.Column(1).AlignmentVertical = "Top";

            // Sizes only the date columns, which run from 2 to Count + 1.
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
