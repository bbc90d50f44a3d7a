/*
 * Builds, for each calendar day, the sleep and wake segments a diagram draws. GetDiagramSegments
 * loads the present records for every day from the day before StartDate through EndDate on a
 * background task. BuildSegments then cuts each record into pieces, one per day, and files any
 * part after midnight under the following day. When categories are given, a single range query
 * fetches events and attaches them to each segment. Loading the earlier day lets its
 * midnight-crossing records put their after-midnight pieces under StartDate, and the earlier day's
 * own entry is then dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BabySleepTracker.Features.Events.Infrastructure;
using BabySleepTracker.Features.Reports.ViewModels.Diagram;
using BabySleepTracker.Features.Sleeps.Infrastructure;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.Common
{
    public abstract class DiagramBaseWidget : ReportsControlBase
    {
        /// <summary>
        /// Returns a map from day to that day's segments. The keys can include the day after
        /// EndDate when a record crosses its midnight, and with no categories the event lists stay
        /// unfilled.
        /// </summary>
        protected async Task<IDictionary<DateTime, SleepDayDiagramSegmentsCollection>> GetDiagramSegments(params string[] categories)
        {
            var dict = new Dictionary<DateTime, IReadOnlyList<ISleepOrWake>>();
            // Read before Task.Run, so the whole load uses the child that was current when the
            // call started.
            var childId = ChildrenRepository.Cache.SyncId;
            // Copied into a local so the loop inside Task.Run advances its own variable and leaves
            // StartDate untouched.
            var date = StartDate;

            return await Task.Run(() =>
            {
                // Loaded first, so its date is the first entry BuildSegments creates, and that
                // entry is the one Skip(1) drops at the end.
                LoadFromDb(StartDate.AddDays(-1), childId, dict);

                // Loops from StartDate through EndDate inclusive.
                while (date <= EndDate)
                {
                    LoadFromDb(date, childId, dict);

                    date = date.AddDays(1);
                }

                return BuildSegments(dict, categories);
            });
        }

        private static void LoadFromDb(DateTime date, string childId, IDictionary<DateTime, IReadOnlyList<ISleepOrWake>> result)
        {
            var sleeps = SleepListStrategy.Get(null)
                                          .GetSleepsAndWakes(date, childId);

            // Records that fail IsPresent are filtered out before storing. Add throws if a date is
            // loaded twice, so each day must be requested only once.
            result.Add(date, sleeps.Where(x => x.IsPresent()).ToArray());
        }

        private static IDictionary<DateTime, SleepDayDiagramSegmentsCollection> BuildSegments(IDictionary<DateTime, IReadOnlyList<ISleepOrWake>> datesWithSleepsAndWakes, params string[] categories)
        {
            var result = new Dictionary<DateTime, SleepDayDiagramSegmentsCollection>();
            // Hold the earliest start and the latest end over all records of all days. They stay
            // null when no record was loaded, and then the event query below is skipped.
            DateTime? wholeMinimum = null;
            DateTime? wholeMaximum = null;

            foreach (var (key, sleepsOrWakes) in datesWithSleepsAndWakes)
            {
                // Creates the day's entry even when the day has no records, so an empty day still
                // appears in the result.
                AddDateToDict(result, key);

                // Newest first, so within a day later records are filed before earlier ones.
                foreach (var sleepOrWake in sleepsOrWakes.OrderByDescending(x => x.Start))
                {
                    wholeMinimum = wholeMinimum == null
                        ? sleepOrWake.Start.DateTime
                        : DateHelper.Min(wholeMinimum.Value, sleepOrWake.Start.DateTime);

                    wholeMaximum = wholeMaximum == null
                        ? sleepOrWake.EndOrNow().DateTime
                        : DateHelper.Max(wholeMaximum.Value, sleepOrWake.EndOrNow().DateTime);

                    var wakeOrSleepSegmentType = GetSegmentType(sleepOrWake);

                    if (!sleepOrWake.IsCrossingMidnight())
                    {
                        var segment = new DiagramSegmentData(wakeOrSleepSegmentType, sleepOrWake.Start.DateTime, sleepOrWake.EndOrNow().DateTime)
                        {
                            Parent = sleepOrWake
                        };

                        AddSegmentToDict(result, sleepOrWake.Start.DateTime, segment);
                    }
                    else
                    {
                        // The first part ends one second before midnight of the start day. For
                        // example, 21:00 to 06:00 yields 21:00–23:59:59 on the start day.
                        var segment01 = new DiagramSegmentData(
                            wakeOrSleepSegmentType,
                            sleepOrWake.Start.DateTime,
                            sleepOrWake.Start.Date.AddDays(1).AddSeconds(-1))
                        {
                            Parent = sleepOrWake
                        };

                        AddSegmentToDict(result, sleepOrWake.Start.DateTime, segment01);

                        // Each day between the start day and the end day is covered whole.
                        for (var day = sleepOrWake.Start.Date.AddDays(1); day < sleepOrWake.EndOrNow().Date; day = day.AddDays(1))
                        {
                            // Example: a record from 22:00 Monday to 07:00 Wednesday gives Monday
                            // 22:00–23:59:59, then Tuesday 00:00–23:59:59 from this loop, then
                            // Wednesday 00:00–07:00.
                            AddSegmentToDict(result, day, new DiagramSegmentData(wakeOrSleepSegmentType, day, day.AddDays(1).AddSeconds(-1))
                            {
                                Parent = sleepOrWake
                            });
                        }

                        // The last part runs from midnight to the end on the end day.
                        var segment02 = new DiagramSegmentData(wakeOrSleepSegmentType, sleepOrWake.EndOrNow().Date, sleepOrWake.EndOrNow().DateTime)
                        {
                            Parent = sleepOrWake
                        };

                        // Filed under the end date; AddDateToDict normalises to the date, so the
                        // time part is ignored.
                        AddSegmentToDict(result, sleepOrWake.EndOrNow().DateTime, segment02);
                    }
                }
            }

            // One query spans wholeMinimum to wholeMaximum, so it covers every segment.
            // wholeMaximum is always set whenever wholeMinimum is.
            if (categories.Any() && wholeMinimum != null)
            {
                var allEventsInWholeAvailableFrames = EventListStrategy.Get(null)
                                                                       .GetEventsByRange(wholeMinimum.Value, wholeMaximum.Value, ChildrenRepository.Cache.SyncId, categories);

                if (allEventsInWholeAvailableFrames.Any())
                {
                    foreach (var dataSegment in result.Values.SelectMany(x => x.Segments))
                    {
                        // FullSegmentEvents is matched against the whole parent record, so every
                        // piece of a split record gets the same list. SegmentEvents below is
                        // matched against this piece's own start and end only.
                        var fullSegmentEvents = allEventsInWholeAvailableFrames.Where(x => x.IsIntersectedWith(
                            dataSegment.Parent.Start.DateTime,
                            dataSegment.Parent.EndOrNow().DateTime));

                        dataSegment.FullSegmentEvents.AddRange(fullSegmentEvents);

                        var customSegmentEvents = allEventsInWholeAvailableFrames.Where(x => x.IsIntersectedWith(
                            dataSegment.Start,
                            dataSegment.End));

                        dataSegment.SegmentEvents.AddRange(customSegmentEvents);
                    }
                }
            }

            // Drops the entry enumerated first, which is the day before StartDate. Its
            // after-midnight pieces already sit under StartDate.
            return result
                   .Skip(1)
                   .ToSafeDictionary(x => x.Key, y => y.Value);
        }

        private static SleepDayDiagramSegmentsCollection AddDateToDict(IDictionary<DateTime, SleepDayDiagramSegmentsCollection> result, DateTime key)
        {
            // Keys are normalised to midnight, so any time on one date maps to the same entry.
            if (!result.ContainsKey(key.Date))
            {
                // On a miss, mood keeps its default value and the day is still created.
                NoteRepository.DayStatusesCache.TryGetValue(key.Date, out var mood);

                result[key.Date] = new SleepDayDiagramSegmentsCollection(key.Date, mood);
            }

            return result[key.Date];
        }

        private static void AddSegmentToDict(IDictionary<DateTime, SleepDayDiagramSegmentsCollection> result, DateTime key, DiagramSegmentData newSegment)
        {
            var dataFromPreviousSegment = AddDateToDict(result, key);

            // A segment that Equals one already filed for the day is skipped, so a piece that
            // reaches this method twice is drawn only once.
            if (dataFromPreviousSegment.Segments.All(x => !x.Equals(newSegment)))
            {
                dataFromPreviousSegment.Segments.Add(newSegment);
            }
        }

        /// <summary>
        /// Any record that is not an ISleep counts as a wake. Sleeps are split into night or day by
        /// IsNight.
        /// </summary>
        private static DiagramSegmentTypeEnum GetSegmentType(ISleepOrWake sleepOrWake)
        {
            if (sleepOrWake is ISleep)
            {
                return sleepOrWake.IsNight 
                    ? DiagramSegmentTypeEnum.NightSleep 
                    : DiagramSegmentTypeEnum.DaySleep;
            }

            return DiagramSegmentTypeEnum.Wake;
        }
    }
}
