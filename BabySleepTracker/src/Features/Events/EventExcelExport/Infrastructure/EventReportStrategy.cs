/*
 * Shared base for event report strategies, whose GetRequest implementations build worksheets with
 * these helpers. The event and gap writers each fill one cell at the given row and column and
 * return that same row, so callers advance rows themselves and track the largest one.
 * WriteEventStats is the only member that uses the injected stats repository. It appends one row
 * per selected statistic and recomputes each day's events through the given event list strategy.
 * The width helpers size the label column and the per-date columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BabySleepTracker.Features.Events.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Services.Excel.Models;
using BabySleepTracker.Models.Common.Stats;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common.Stats.Helpers;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using BabySleepTracker.Models.Dto.Children;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.StatsSettings;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Models.Rest.Excel.Request;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Events.EventExcelExport.Infrastructure
{
    /// <inheritdoc />
    public abstract class EventReportStrategy : IEventReportStrategy
    {
        /// <summary>
        /// Queried with config.EventStatsIds to load the statistics chosen for export.
        /// </summary>
        private readonly IEventStatsRepository _eventStatsRepository;

        /// <inheritdoc cref="EventReportSimilarStrategy.GetRequest" />
        public abstract ExcelWorkbookRequest GetRequest(ExcelReportConfig config, string childId);

        protected EventReportStrategy(IEventStatsRepository eventStatsRepository)
        {
            _eventStatsRepository = eventStatsRepository;
        }

        /// <summary>
        /// With DDMMYYYY the localized short date is used; any other setting falls back to a fixed
        /// MM.dd.yy pattern, e.g. 03.05.24 - 03.11.24.
        /// </summary>
        protected static string GetWorksheetName(DateTime start, DateTime end)
        {
            if (DateAndTimePreferences.DateFormat == DateFormatEnum.DDMMYYYY)
            {
                return $"{I18nHelper.DateShort(start)} - {I18nHelper.DateShort(end)}";
            }

            return $"{start:MM.dd.yy} - {end:MM.dd.yy}";
        }

        protected static int WriteEventGapRow(ExcelWorksheetRequest worksheet, int rowIndex, int columnIndex,
            IEventGap eventGap)
        {
            StringBuilder builder = new StringBuilder();

            string durationString = eventGap.Duration().GetHoursAndMinutesString();

            // A gap without an end produces an empty string, but the cell is still written and its
            // row is still counted by the caller.
            if (eventGap.End.HasValue)
            {
                builder.Append(
                    $"{I18nHelper.Time(eventGap.Start)} - {I18nHelper.Time(eventGap.End.Value)} /{durationString}/");
            }

            var cell = worksheet.Cell(rowIndex, columnIndex);
            cell.Value = builder.ToString();
            cell.AlignmentVertical = "Top";

            return rowIndex;
        }

        protected static int WriteEventRow(ExcelWorksheetRequest worksheet, int rowNumber, int columnNumber,
            IEvent eventDto, bool withComments, string categoryText)
        {
            // The cell text has up to three lines: the category name when it is not blank, the
            // start time (plus end time and duration once the event has ended), and the comment
            // when comments are enabled.
            StringBuilder builder = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(categoryText))
            {
                builder.AppendLine(categoryText);
            }

            builder.Append(I18nHelper.Time(eventDto.Start));

            if (eventDto.End.HasValue)
            {
                string durationText = eventDto.Duration().GetHoursAndMinutesString();
                builder.Append(
                    $" - {I18nHelper.Time(eventDto.End.Value)} /{durationText}/");
            }

            // The line break is unconditional, so when no comment is shown the text ends in a line
            // break.
            builder.AppendLine();

            if (withComments && !string.IsNullOrEmpty(eventDto.Comment))
            {
                builder.Append(eventDto.Comment);
            }

            var cell = worksheet.Cell(rowNumber, columnNumber);
            cell.Value = builder.ToString();
            cell.AlignmentVertical = "Top";
            cell.Background = ExcelColors.GetTimeColor(eventDto.IsNight);

            return rowNumber;
        }

        protected int WriteEventStats(ExcelWorksheetRequest worksheet, ExcelReportConfig config,
            EventListStrategy eventsStrategy,
            int maxRow, ChildDto child, IReadOnlyCollection<DateTime> dates)
        {
            var eventStats = _eventStatsRepository.In(config.EventStatsIds);
            foreach (var eventStat in eventStats)
            {
                // Incremented before writing, so the first statistic lands one row below the
                // incoming maxRow and the return value is the last statistics row; with no
                // matching statistics maxRow comes back unchanged.
                maxRow += 1;

                var column = 2;

                EventCategoryDto category = null;
                // A missing category leaves null, so the label is built without category text and
                // the stats helper receives null.
                EventCategoryRepository.Cache.TryGetValue(eventStat.EventCategoryIdForSync, out category);

                worksheet.Cell(maxRow, 1).Value =
                    L10nHelper.GetEventStatsLocalization(eventStat.Type, category?.Text);

                foreach (var date in dates)
                {
                    // Events are reloaded for each statistic and date; OfType drops gaps, and no
                    // TimeState filter is applied here.
                    var events = eventsStrategy.GetEventsAndGapes(date, child.SyncId).OfType<IEvent>().ToArray();

                    var statistics = EventsStatsHelper.GetStatsItem(eventStat.Type, category, events);

                    // When no value is produced the cell stays unset, but the column still
                    // advances so later dates stay aligned.
                    if (statistics?.StatsValue != null)
                    {
                        var cell = worksheet.Cell(maxRow, column);

                        cell.Value = StatsValueHelper.GetStringWithPlaceholder(statistics.StatsValue);
                        // The time span format applies only to real time values, not to the
                        // placeholder text.
                        if (cell.Value != statistics.StatsValue.Placeholder && statistics.StatsValue is TimeStatsValue)
                        {
                            cell.DateFormat = I18nHelper.TimeSpanFormat;
                        }
                    }

                    column++;
                }
            }

            return maxRow;
        }

        protected static int GetFirstColumnWidth(bool withStats)
        {
            if (!withStats)
            {
                return 12;
            }

            return 18;
        }

        protected static int GetDataColumnWidth(bool withComments)
        {
            int result;
            // On a 12-hour clock the columns are 5 wider, and comments add 10, giving 20 or 30 for
            // 24-hour time and 25 or 35 for 12-hour time.
            if (I18nHelper.Is24Hours)
            {
                result = withComments ? 30 : 20;
            }
            else
            {
                result = withComments ? 35 : 25;
            }

            return result;
        }
    }
}
