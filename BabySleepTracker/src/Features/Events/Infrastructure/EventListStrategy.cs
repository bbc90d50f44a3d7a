/*
 * Builds a child's event list. Subclasses supply per-day retrieval and cell creation. This base
 * class supplies the shared steps: loading events in a local time range, inserting gaps between
 * consecutive events, marking each event or gap as night or day from the sleep and wake periods it
 * overlaps, numbering event cells, copying category data from the category cache, and building
 * grouped statistics cells. Get picks the concrete subclass from the day-calculation setting.
 * GetEventsByRange ends by calling SetSleepOrWakeRelation, which gathers sleeps and synthesized
 * wakes and hands them to SetParentType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Features.Events.EventList.ViewModels.Items;
using BabySleepTracker.Features.Sleeps.Infrastructure;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Controls.Stats.Models;
using BabySleepTracker.Infrastructure.Data.Converters.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Dto;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using SQLite;

namespace BabySleepTracker.Features.Events.Infrastructure;

public abstract class EventListStrategy
{
  /// <summary>
  /// Static, so it is resolved once when the type is first used and shared by every strategy
  /// instance and subclass.
  /// </summary>
  protected static readonly IEventRepository EventRepository = DependencyContainer.Current.Resolve<IEventRepository>();
  private static readonly BabySleepTracker.Infrastructure.Data.Repositories.Sleeps.ISleepRepository SleepRepository = DependencyContainer.Current.Resolve<BabySleepTracker.Infrastructure.Data.Repositories.Sleeps.ISleepRepository>();

  public abstract List<IEventOrGap> GetEventsAndGapes(DateTime selectedDate, string childId, params string[] categories);
  public abstract List<CellItemBase> CreateCells(DateTime selectedDate, string childId, IReadOnlyList<IEventOrGap> eventsAndGapes);

  public static EventListStrategy Get(EventDayCalculationEnum? dayCalculationEnum = null)
  {
    // An explicit argument overrides the stored preference; any value other than SimilarSleeps,
    // including unknown ones, falls back to the midnight strategy.
    EventDayCalculationEnum calculation = dayCalculationEnum ?? EventPreferences.EventDayCalculation;
    switch (calculation)
    {
      case EventDayCalculationEnum.SimilarSleeps:
        return DependencyContainer.Current.Resolve<EventListSimilarStrategy>();
      case EventDayCalculationEnum.FromMidnight:
      default:
        return DependencyContainer.Current.Resolve<EventListMidnightStrategy>();
    }
  }

  /// <summary>
  /// Converts both local bounds to UTC and keeps rows whose StartDate lies inclusively between
  /// them, so an event that starts before start is left out even if it ends inside the range. A
  /// null categories array skips the category filter.
  /// </summary>
  public List<IEventOrGap> GetEventsByRange(DateTime start, DateTime end, string childId, params string[] categories)
  {
    var fromDb = new List<IEventOrGap>();

    var startUtc = TimeZoneHelper.FromLocalToUtc(start);
    var endUtc = TimeZoneHelper.FromLocalToUtc(end);

    TableQuery<SleepFoodDb> dbEvents = EventRepository.Table().Where(x => x.ChildIdForSync == childId
                                                                            && startUtc <= x.StartDate &&
                                                                            x.StartDate <= endUtc);
    if (categories != null)
    {
      dbEvents = dbEvents.Where(x => Enumerable.Contains(categories, x.CategoryIdForSync));
    }

    // The converted events are sorted by Start before being added to the result.
    EventDto[] forDto = dbEvents.Select(x => EventConverter.ToDto(x)).OrderBy(x => x.Start).ToArray();
    fromDb.AddRange(forDto);

    // Fills IsNight on every returned event before the list is handed back.
    SetSleepOrWakeRelation(childId, fromDb);

    return fromDb;
  }

  /// <summary>
  /// Returns an empty list when the stats cache has no entries or no statistics come out. Otherwise
  /// it returns a phone or tablet header followed by the cells from ProcessStatsCells.
  /// </summary>
  public IReadOnlyList<CellItemBase> GetStatsCell(IReadOnlyCollection<IEvent> events)
  {
    List<CellItemBase> result = new(20);
    if (EventStatsRepository.Cache.Any())
    {
      var eventsStatistics = EventsStatsHelper.GetEventsListStatistics(events, EventStatsRepository.Cache,
        EventCategoryRepository.Cache).Select(x => new SingleStatsCellItem(x));

      var statsItems = eventsStatistics.ToArray();
      if (statsItems.Any())
      {
        if (DeviceHelper.IsPhone)
        {
          result.Add(new EventListPhoneStatsHeaderItem(LocalizedResources.Stats));
        }
        else
        {
          result.Add(new TabletStatsHeaderItem(LocalizedResources.Stats));
        }

        result.AddRange(ProcessStatsCells(statsItems));
      }
    }

    return result;
  }

  /// <summary>
  /// Expects events ordered by start. Between each event and the next it adds an EventGapDto when
  /// the next start is after the current end, or after the current start if there is no end.
  /// Example: 10:00–10:30 followed by an event at 11:00 yields a gap 10:30–11:00, while touching or
  /// overlapping events get none. The last event never gets a trailing gap.
  /// </summary>
  protected static IEnumerable<IEventOrGap> InsertGapes(IReadOnlyList<EventDto> fromDbOrdered,
    TimeStateEnum defaultTimeState = TimeStateEnum.Present)
  {
    var fromDb = new List<IEventOrGap>();
    for (var index = 0; index < fromDbOrdered.Count; index++)
    {
      EventDto selectedEvent = fromDbOrdered[index];
      fromDb.Add(selectedEvent);
      if (index < fromDbOrdered.Count - 1)
      {
        EventDto next = fromDbOrdered[index + 1];
        if ((next.Start - selectedEvent.EndOrStart()).IsGreatThanZero())
        {
          fromDb.Add(new EventGapDto(selectedEvent.EndOrStart(), next.Start) { TimeState = defaultTimeState });
        }
      }
    }

    return fromDb;
  }

  /// <summary>
  /// Returns null unless selectedDate is today and the list has an item. Then the gap runs from the
  /// last item's end (or start) to the current time with seconds trimmed, so the list must be
  /// ordered for the last item to be the latest.
  /// </summary>
  protected static EventGapDto GetGapTillNow(DateTime selectedDate, IReadOnlyList<IEvent> orderedNow)
  {
    EventGapDto result = null;
    // If the current day is selected, calculate whether there is a segment, so that you can add the current time as its end
    if (NodaTimeHelper.IsToday(selectedDate))
    {
      IEvent last = orderedNow.LastOrDefault();
      if (last != null)
      {
        result = new EventGapDto(last.EndOrStart(), TimeZoneHelper.Now().TrimSeconds());
      }
    }

    return result;
  }

  /// <summary>
  /// Does nothing for an empty collection. Otherwise it loads present sleeps and wakes for each
  /// distinct start date, adds wakes between them, and assigns IsNight to every item through
  /// SetParentType.
  /// </summary>
  protected void SetSleepOrWakeRelation(string childId, IReadOnlyCollection<IEventOrGap> eventsAndGapes)
  {
    if (eventsAndGapes.Any())
    {
      HashSet<DateTime> groupedRange = new();
      foreach (IEventOrGap grouped in eventsAndGapes)
      {
        // The set keeps each calendar date once, so several events on one day cause a single sleep
        // query for that day.
        groupedRange.Add(grouped.Start.Date);
      }


      ISleepListStrategy sleepStrategy;
      // The midnight event strategy always uses the midnight sleep strategy. Any other subclass
      // uses the app-wide sleep day-calculation setting.
      if (this is EventListMidnightStrategy)
      {
        sleepStrategy = SleepListStrategy.Get(SleepDayCalculationEnum.Midnight);
      }
      else
      {
        sleepStrategy = SleepListStrategy.Get(AppPreferences.DayCalculation);
      }

      var sleepAndWake = new List<ISleepOrWake>();
      foreach (var dateTime in groupedRange)
      {
        IEnumerable<ISleepOrWake> forRange =
          sleepStrategy.GetSleepsAndWakes(dateTime, childId).Where(x => x.IsPresent());
        sleepAndWake.AddRange(forRange);
      }

      //add Wake if don't exist
      var sleepAndWakeWithGap = new List<ISleepOrWake>();

      // For each consecutive pair whose first item has an End, a WakeDto spans from that end to
      // the next start. It counts as night only when both neighbours are night. Example: a night
      // sleep ending 02:00 and a night sleep starting 02:30 give a night wake 02:00–02:30. An item
      // without an End gets no wake after it, and the last item never does.
      for (var index = 0; index < sleepAndWake.Count; index++)
      {
        ISleepOrWake selectedItem = sleepAndWake[index];
        sleepAndWakeWithGap.Add(selectedItem);
        if (index < sleepAndWake.Count - 1)
        {
          if (selectedItem.End != null)
          {
            bool isNight = selectedItem.IsNight && sleepAndWake[index + 1].IsNight;
            sleepAndWakeWithGap.Add(new WakeDto(selectedItem.End.Value,
              sleepAndWake[index + 1].Start, isNight));
          }
        }
      }

      SetParentType(eventsAndGapes, sleepAndWakeWithGap);
    }
  }

  /// <summary>
  /// Numbers cells in list order, and any other preference value leaves Order unchanged. EndToEnd
  /// numbers them 1..n. SeparateByTime keeps separate counters for night and day, so day, night,
  /// day gives 1, 1, 2. SeparateByCategory keeps one counter per CategoryId, so A, B, A gives 1, 1,
  /// 2.
  /// </summary>
  protected static void SetOrder(IReadOnlyList<EventCellItem> events)
  {
    if (EventPreferences.EventNumberingType == EventNumberingTypeEnum.EndToEnd)
    {
      for (int i = 0; i < events.Count; i++)
      {
        events[i].Order = i + 1;
      }
    }
    else if (EventPreferences.EventNumberingType == EventNumberingTypeEnum.SeparateByTime)
    {
      int order = 0;
      int orderNight = 0;
      foreach (EventCellItem item in events)
      {
        if (item.InnerItem.IsNight)
        {
          orderNight++;
          item.Order = orderNight;
        }
        else
        {
          order++;
          item.Order = order;
        }
      }
    }
    else if (EventPreferences.EventNumberingType == EventNumberingTypeEnum.SeparateByCategory)
    {
      var orders = new Dictionary<int, int>();
      foreach (EventCellItem item in events)
      {
        orders.TryAdd(item.CategoryId, 0);
        orders[item.CategoryId] += 1;

        item.Order = orders[item.CategoryId];
      }
    }
  }

  /// <summary>
  /// When categoryId is not in the cache, the cell keeps whatever category values it already had.
  /// </summary>
  protected static void SetCategory(EventCellItem celItem, string categoryId)
  {
    if (EventCategoryRepository.Cache.TryGetValue(categoryId, out EventCategoryDto category))
    {
      celItem.CategoryId = category.DbId;
      celItem.CategoryText = category.Text;
      celItem.CategoryColor = category.ColorModel;
    }
  }

  /// <summary>
  /// An item with no overlapping sleep or wake falls back to whether the time of day of its start
  /// counts as night time.
  /// </summary>
  public static void SetParentType(IEnumerable<IEventOrGap> eventsAndGapes, List<ISleepOrWake> sleepAndWakes)
  {
    foreach (IEventOrGap eventOrGap in eventsAndGapes)
    {
      ISleepOrWake parent = FindParentSleepOrWake(sleepAndWakes, eventOrGap);
      if (parent != null)
      {
        eventOrGap.IsNight = parent.IsNight;
      }
      else
      {
        eventOrGap.IsNight = DayTimeHelper.IsNightTime(eventOrGap.Start.TimeOfDay);
      }
    }
  }

  /// <summary>
  /// For an item with an End, it collects the intersecting periods, treating an unfinished one as
  /// ending now. One match is returned directly; with several, it takes the first with the longest
  /// overlap. Example: a gap 01:50–02:20 overlaps a sleep ending 02:00 by 10 minutes and a wake
  /// 02:00–02:30 by 20, so the wake wins. For an item without an End, it returns the first period
  /// containing its start. No match yields null.
  /// </summary>
  private static ISleepOrWake FindParentSleepOrWake(List<ISleepOrWake> sleepAndWakes, IEventOrGap eventOrGap)
  {
    ISleepOrWake parentSleepOrWake = null;
    DateTimeOffset start = eventOrGap.Start;
    if (eventOrGap.End != null)
    {
      DateTimeOffset end = eventOrGap.End.Value;

      List<ISleepOrWake> intersected = sleepAndWakes.FindAll(x =>
        DateHelper.IsIntersected(x.Start.DateTime, x.EndOrNow().DateTime, start.DateTime, end.DateTime));
      if (intersected.Count == 1)
      {
        parentSleepOrWake = intersected[0];
      }
      else if (intersected.Count > 1)
      {
        TimeSpan maxDuration = intersected.Max(x => DateHelper.GetIntersection(x.Start.DateTime,
          x.EndOrNow().DateTime, start.DateTime, end.DateTime));
        foreach (ISleepOrWake item in intersected)
        {
          if (DateHelper.GetIntersection(item.Start.DateTime, item.EndOrNow().DateTime, start.DateTime, end.DateTime) ==
              maxDuration)
          {
            parentSleepOrWake = item;
            break;
          }
        }
      }
    }
    else
    {
      parentSleepOrWake = sleepAndWakes.Find(x =>
        DateHelper.In(x.Start.DateTime, x.EndOrNow().DateTime, start.DateTime, true));
    }

    return parentSleepOrWake;
  }

  /// <summary>
  /// Tablets group cells in threes, phones with the tiles setting in twos, and other phones get the
  /// single cells unchanged. Example: five stats on a tablet become groups [0,1,2] and [3,4], with
  /// each cell's Index set to its slot in its group.
  /// </summary>
  private static IReadOnlyCollection<CellItemBase> ProcessStatsCells(IReadOnlyList<SingleStatsCellItem> input)
  {
    var result = new List<CellItemBase>(input.Count);

    if (!DeviceHelper.IsPhone)
    {
      for (int groupIndex = 0; groupIndex < input.Count; groupIndex += 3)
      {
        //group
        var cellsGroup = new List<SingleStatsCellItem>();
        ProcessSingleStats(input, cellsGroup, groupIndex, 0);
        ProcessSingleStats(input, cellsGroup, groupIndex, 1);
        ProcessSingleStats(input, cellsGroup, groupIndex, 2);
        result.Add(new MultiStatsCellItem(cellsGroup));
      }
    }
    else if (EventPreferences.ShowStatsAsTiles)
    {
      for (int groupIndex = 0; groupIndex < input.Count; groupIndex += 2)
      {
        //group
        var cellsGroup = new List<SingleStatsCellItem>();
        ProcessSingleStats(input, cellsGroup, groupIndex, 0);
        ProcessSingleStats(input, cellsGroup, groupIndex, 1);
        result.Add(new MultiStatsCellItem(cellsGroup));
      }
    }
    else
    {
      result.AddRange(input);
    }

    return result;
  }

  private static void ProcessSingleStats(IReadOnlyList<SingleStatsCellItem> input,
    IList<SingleStatsCellItem> result,
    int groupIndex, int cellIndex)
  {
    // ElementAtOrDefault returns null past the end, so the final group may hold fewer cells.
    SingleStatsCellItem item = input.ElementAtOrDefault(groupIndex + cellIndex);
    if (item != null)
    {
      item.Index = cellIndex;
      result.Add(item);
    }
  }

  /// <summary>
  /// Zero when either event is null. Otherwise it is the time from the first event's end (or start)
  /// to the second's start.
  /// </summary>
  protected static TimeSpan DurationBetween(IEvent first, IEvent second)
  {
    TimeSpan duration = TimeSpan.Zero;
    if (first != null && second != null)
    {
      duration = TimeSpanHelper.GetDuration(first.EndOrStart(), second.Start);
    }

    return duration;
  }
}
