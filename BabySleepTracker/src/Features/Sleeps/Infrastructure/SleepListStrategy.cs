/*
 * Builds the sleep list for a selected day under one of three day-calculation modes, with shared
 * helpers for the concrete strategies. The static factory picks the mode from its argument or from
 * the saved preference and resolves the matching strategy from the dependency container.
 * Subclasses load sleeps and wakes and turn them into cells. Along the way they use the base
 * helpers to insert wakes between sleeps, stamp time state and input date, number the sleeps,
 * attach place and tag chips from caches, and place day borders. CreateStatsCells adds a stats
 * header and stats cells, optionally measured against an age-based norm, laid out for phone or
 * tablet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Features.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Stats.Models;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Data.Repositories.SleepNorms;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Norms;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Sleeps.Infrastructure
{
    public abstract class SleepListStrategy : ISleepListStrategy
    {
        /// <summary>
        /// Subclasses use this repository to load sleeps. The private norm repository below is read
        /// only by CreateStatsCells.
        /// </summary>
        protected readonly ISleepRepository SleepRepository;
        private readonly ISleepNormRepository _sleepNormRepository;

        protected SleepListStrategy(ISleepRepository sleepRepository, ISleepNormRepository sleepNormRepository)
        {
            SleepRepository = sleepRepository;
            _sleepNormRepository = sleepNormRepository;
        }

        public abstract IReadOnlyList<CellItemBase> GetCells(DateTime selectedDate,
                                                             IReadOnlyList<ISleepOrWake> sleepsAndWakes);

        public abstract IReadOnlyList<ISleepOrWake> GetSleepsAndWakes(DateTime selectedDate, string childId);

        /// <summary>
        /// An explicit argument overrides AppPreferences.DayCalculation. Each mode resolves its own
        /// strategy type from DependencyContainer, and an undefined enum value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static ISleepListStrategy Get(SleepDayCalculationEnum? enumValue = null)
        {
            var currentSleepDayCalculation = enumValue ?? AppPreferences.DayCalculation;

            return currentSleepDayCalculation switch
            {
                SleepDayCalculationEnum.NightFirst => DependencyContainer.Current.Resolve<SleepListNightFirstStrategy>(),
                SleepDayCalculationEnum.Midnight => DependencyContainer.Current.Resolve<SleepListMidnightStrategy>(),
                SleepDayCalculationEnum.DayFirst => DependencyContainer.Current.Resolve<SleepListDayFirstStrategy>(),
                _ => throw new ArgumentOutOfRangeException(nameof(enumValue), currentSleepDayCalculation, null)
            };
        }

        /// <summary>
        /// Walks the sleeps pairwise in the given order and adds a wake after each sleep that has a
        /// later neighbour with a positive gap. The gap runs from the sleep's end, or from now if
        /// the sleep is unfinished, to the next sleep's start. Example: sleeps 13:00–14:30 and
        /// 16:00–17:00 yield a wake from 14:30 to 16:00. If the second sleep starts at 14:30 or
        /// earlier, no wake is added. The last sleep never gets a trailing wake.
        /// </summary>
        protected static IEnumerable<ISleepOrWake> InsertWakes(IReadOnlyList<ISleep> ordered)
        {
            var withWakes = new List<ISleepOrWake>();

            for (var i = 0; i < ordered.Count; i++)
            {
                var current = ordered[i];
                withWakes.Add(current);

                if (i >= ordered.Count - 1)
                    continue;

                var next = ordered[i + 1];

                var duration = TimeSpanHelper.GetDuration(current.EndOrNow(), next.Start);

                if (!duration.IsGreatThanZero())
                    continue;

                // A wake counts as night only when the sleeps on both sides of it are night
                // sleeps.
                var isNight = current.IsNight && next.IsNight;
                withWakes.Add(new WakeDto(current.EndOrNow(), next.Start, isNight));
            }

            return withWakes;
        }

        /// <summary>
        /// Does nothing when the places feature is off. Place ids that are not in
        /// PlaceRepository.Cache are skipped, and InitPlaces still runs with an empty list when no
        /// id matches.
        /// </summary>
        protected static void InitSleepPlaces(IEnumerable<SleepCellItem> sleeps)
        {
            if (!AppFeatures.WithPlaces) return;

            foreach (var sleepCell in sleeps)
            {
                var places = new List<CommonTagModel>();
                foreach (var sleepPlaceId in sleepCell.InnerItem.Places)
                    if (PlaceRepository.Cache.TryGetValue(sleepPlaceId, out var sleepPlace))
                        places.Add(new CommonTagModel(sleepPlace));
                sleepCell.InitPlaces(places);
            }
        }

        /// <summary>
        /// Overwrites the state on every item, so a later call wins.
        /// </summary>
        protected static void SetTimeState(IEnumerable<ISleepOrWake> sleepAndWakes, TimeStateEnum state)
        {
            foreach (var sleepOrWake in sleepAndWakes)
                sleepOrWake.TimeState = state;
        }

        /// <summary>
        /// Same lookup as InitSleepPlaces, but for tags: unknown ids are dropped and the feature
        /// flag can turn the whole step off.
        /// </summary>
        protected static void InitTags(IEnumerable<SleepCellItem> sleeps)
        {
            if (!AppFeatures.WithTags) return;

            foreach (var sleepCell in sleeps)
            {
                var tags = new List<CommonTagModel>();
                foreach (var sleepTagId in sleepCell.InnerItem.Tags)
                    if (TagRepository.Cache.TryGetValue(sleepTagId, out var sleepTag))
                        tags.Add(new CommonTagModel(sleepTag));
                sleepCell.InitTags(tags);
            }
        }

        /// <summary>
        /// Numbers the cells in enumeration order, so the caller must pass them in display order.
        /// SleepNumberingType is read again for each cell.
        /// </summary>
        protected static void SetOrder(IEnumerable<SleepCellItem> cells)
        {
            var orderTotal = 0;
            var orderDay = 0;
            var orderNight = 0;
            foreach (var cell in cells)
            {
                orderTotal++;
                switch (SleepPreferences.SleepNumberingType)
                {
                    case SleepNumberingTypeEnum.EndToEnd:
                        cell.Order = orderTotal;
                        break;
                    // Day and night keep their own counters. Example: day, night, day gives 1, 1,
                    // 2, where EndToEnd would give 1, 2, 3.
                    case SleepNumberingTypeEnum.Separate:
                        if (cell.IsNight)
                        {
                            orderNight++;
                            cell.Order = orderNight;
                        }
                        else
                        {
                            orderDay++;
                            cell.Order = orderDay;
                        }

                        break;
                    case SleepNumberingTypeEnum.None:
                    default:
                        cell.Order = null;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns an empty list when no stats settings are cached. Stats whose value is not active
        /// are dropped. The header is added only when at least one stat cell remains, so a day with
        /// nothing to show has no empty header.
        /// </summary>
        public IReadOnlyList<CellItemBase> CreateStatsCells(DateTime selectedDate,
                                                            IReadOnlyList<ISleepOrWake> sleepsAndWakes,
                                                            SleepDayCalculationEnum calculationType)
        {
            var cells = new List<CellItemBase>(20);

            if (SleepStatsRepository.Cache.Any())
            {
                SleepNormDto? norm = null;

                // The norm is looked up only when both the norms feature and the user preference
                // are on. Otherwise norm stays null and the stats are calculated without it.
                if (AppFeatures.WithNorms && NormsPreferences.IsNormsEnabled)
                {
                    var days = ChildrenRepository.Cache.AgeInMonthByDate(selectedDate);

                    norm = _sleepNormRepository.GetNorm(days);
                }

                var readyStats =
                    SleepStatsHelper.CalculateStats(SleepStatsRepository.Cache.Values.Select(x => x.Type), sleepsAndWakes,
                                                    calculationType, norm)
                                    .Where(x => x.StatsValue.IsActive)
                                    .Select(x => new SingleStatsCellItem(x))
                                    .ToArray();

                if (readyStats.Any())
                {
                    if (DeviceHelper.IsPhone)
                        cells.Add(new SleepListPhoneStatsHeaderItem(LocalizedResources.Stats));
                    else
                        cells.Add(new TabletStatsHeaderItem(LocalizedResources.Stats));

                    cells.AddRange(FillStatsCollection(readyStats));
                }
            }

            return cells;
        }

        /// <summary>
        /// Tablets get rows of three, phones with tiles enabled get rows of two, and other phones
        /// get a flat list. Example: seven stats on a tablet give groups [0,1,2], [3,4,5] and [6],
        /// so three MultiStatsCellItem rows with one item in the last.
        /// </summary>
        private static IReadOnlyCollection<CellItemBase> FillStatsCollection(
            IReadOnlyList<SingleStatsCellItem> input)
        {
            var result = new List<CellItemBase>(input.Count);

            if (!DeviceHelper.IsPhone)
            {
                for (var currentGroupIndex = 0; currentGroupIndex < input.Count; currentGroupIndex += 3)
                {
                    var group = new List<SingleStatsCellItem>();

                    ProcessSingleStats(input, group, currentGroupIndex, 0);
                    ProcessSingleStats(input, group, currentGroupIndex, 1);
                    ProcessSingleStats(input, group, currentGroupIndex, 2);

                    result.Add(new MultiStatsCellItem(group));
                }
            }
            else if (SleepPreferences.ShowStatsAsTiles)
            {
                for (var currentGroupIndex = 0; currentGroupIndex < input.Count; currentGroupIndex += 2)
                {
                    var group = new List<SingleStatsCellItem>();

                    ProcessSingleStats(input, group, currentGroupIndex, 0);
                    ProcessSingleStats(input, group, currentGroupIndex, 1);

                    result.Add(new MultiStatsCellItem(group));
                }
            }
            else
            {
                result.AddRange(input);
            }

            return result;
        }

        /// <summary>
        /// ElementAtOrDefault returns null past the end of the input, which makes the last group
        /// shorter instead of throwing. Index is overwritten with the item's position inside its
        /// group, from 0 to 2.
        /// </summary>
        private static void ProcessSingleStats(IReadOnlyList<SingleStatsCellItem> input,
                                               IList<SingleStatsCellItem> result,
                                               int groupIndex,
                                               int cellIndex)
        {
            var item = input.ElementAtOrDefault(groupIndex + cellIndex);

            if (item == null)
                return;

            item.Index = cellIndex;

            result.Add(item);
        }

        /// <summary>
        /// Returns true only when the gap is strictly below the limit, so exactly 20 hours fails
        /// with the default. The two overloads differ only in the DateTime and DateTimeOffset
        /// types.
        /// </summary>
        protected static bool MaxWakeDurationCheck(DateTime start, DateTime end, int maxWakeInHours = 20)
        {
            var wakeDuration = TimeSpanHelper.GetDuration(start, end);
            return wakeDuration.TotalHours < maxWakeInHours;
        }

        protected static bool MaxWakeDurationCheck(DateTimeOffset start, DateTimeOffset end, int maxWakeInHours = 20)
        {
            var wakeDuration = TimeSpanHelper.GetDuration(start, end);
            return wakeDuration.TotalHours < maxWakeInHours;
        }

        /// <summary>
        /// Meant to be called once per item in display order, with both counters starting at zero
        /// and carried across calls by ref. A border is returned after the last past item, between
        /// the previous day and the selected day. Another is returned after the last present item
        /// when future items exist. Example: with 2 past, 3 present and 1 future item, borders
        /// follow the 2nd and the 5th item. The counts are recounted on every call.
        /// </summary>
        protected static DayBorderCellItem? GetDayBorderCell(DateTime selectedDate,
                                                             ISleepOrWake currentItem,
                                                             IReadOnlyList<ISleepOrWake> sleepsAndWakes,
                                                             ref int pastCounter,
                                                             ref int presentCounter)
        {
            DayBorderCellItem? dayBorderInsert = null;

            // When day borders are off, the counters are not advanced and null is returned.
            if (SleepPreferences.ShowDayBorder)
            {
                var pastCount = sleepsAndWakes.Count(x => x.IsPast());
                var presentCount = sleepsAndWakes.Count(x => x.IsPresent());
                var futureCount = sleepsAndWakes.Count(x => x.IsFuture());

                if (currentItem.IsPast())
                {
                    pastCounter++;
                    if (pastCounter == pastCount)
                        dayBorderInsert = new DayBorderCellItem(selectedDate, selectedDate.AddDays(-1));
                }
                else if (currentItem.IsPresent())
                {
                    presentCounter++;
                    if (presentCounter == presentCount && futureCount > 0)
                        dayBorderInsert = new DayBorderCellItem(selectedDate.AddDays(1), selectedDate);
                }
            }

            return dayBorderInsert;
        }

        /// <summary>
        /// Needs TimeState set first. Past maps to the day before, Future to the day after, and
        /// anything else to the selected day, always with the time part removed.
        /// </summary>
        protected static void SetInputDate(DateTime date, IEnumerable<ISleepOrWake> sleepAndWakes)
        {
            foreach (var sleepOrWake in sleepAndWakes)
                sleepOrWake.InputDate = sleepOrWake.TimeState switch
                {
                    TimeStateEnum.Past   => date.AddDays(-1).Date,
                    TimeStateEnum.Future => date.AddDays(1).Date,
                    _                    => date.Date
                };
        }
    }
}
