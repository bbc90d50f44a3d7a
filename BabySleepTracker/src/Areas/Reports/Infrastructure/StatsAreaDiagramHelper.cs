/*
 * Converts per-date lists of sleep and wake intervals into per-day collections of diagram segments
 * keyed by date. It walks each day from the first key to the last and splits intervals that cross
 * midnight into one piece per calendar day they touch. Within a day, a piece is dropped when its
 * start and end hour and minute match a piece kept earlier. It can optionally attach that day's
 * events, and it returns every collected day except the first entry inserted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Areas.Reports.ViewModels.Diagram;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;

namespace BabySleepTracker.Areas.Reports.Infrastructure
{
	public static class StatsAreaDiagramHelper
	{
		/// <summary>
		/// Throws if the input is empty. Every day from the first key to the last must be present
		/// as an exact key, or the indexer throws. First and Last follow enumeration order, so keys
		/// are expected in ascending date order.
		/// </summary>
		public static IDictionary<DateTime, SleepDayDiagramSegmentsCollection> GetDiagramData(Dictionary<DateTime, IReadOnlyList<ISleepOrWakeDto>> datesWithDurations, bool withEvents)
		{
			var result = new Dictionary<DateTime, SleepDayDiagramSegmentsCollection>();
			var (start, _) = datesWithDurations.First();
			var (end, _) = datesWithDurations.Last();
			var currentDate = start;

			while (currentDate <= end)
			{
				// The day gets an entry even when it has no intervals.
				CheckDictionary(result, currentDate.Date);

				var durationItems = datesWithDurations[currentDate];
				
				// The order in which pieces are added matters, because the de-duplication below
				// keeps the first matching piece.
				var ordered = durationItems.OrderByDescending(x => x.Start);
				foreach (var durationItem in ordered)
				{
					CheckDictionary(result, durationItem.Start.Date);

					var segmentType = GetSegmentType(durationItem);

					if (DateHelper.IsEqualsByDate(durationItem.Start, durationItem.End))
					{
						var newSegment = new DiagramDataSegment(segmentType, durationItem.Start, durationItem.End)
						{
							ParentId = durationItem.Id,
							ParentStart = durationItem.Start,
							ParentEnd = durationItem.End
						};
						AddSegmentDataToResult(result, durationItem.Start.Date, newSegment);
					}
					else
					{
						var newDate = durationItem.End;
						CheckDictionary(result, newDate.Date);

						// For example, sleep from Monday 22:00 to Wednesday 07:00 becomes Monday
						// 22:00–23:59:59 and Wednesday 00:00–07:00, and the loop below adds
						// Tuesday 00:00–23:59:59.
						var newSegment1 = new DiagramDataSegment(segmentType, durationItem.Start, new DateTime(durationItem.Start.Year, durationItem.Start.Month, durationItem.Start.Day, 23, 59, 59))
						{
							ParentId = durationItem.Id,
							ParentStart = durationItem.Start,
							ParentEnd = durationItem.End
						};

						var newSegment2 = new DiagramDataSegment(segmentType, new DateTime(durationItem.End.Year, durationItem.End.Month, durationItem.End.Day), durationItem.End)
						{
							ParentId = durationItem.Id,
							ParentStart = durationItem.Start,
							ParentEnd = durationItem.End
						};

						AddSegmentDataToResult(result, durationItem.Start.Date, newSegment1);
						AddSegmentDataToResult(result, newDate.Date, newSegment2);

						for (var day = durationItem.Start.Date.AddDays(1); day < durationItem.End.Date; day = day.AddDays(1))
						{
							CheckDictionary(result, day);
							AddSegmentDataToResult(result, day, new DiagramDataSegment(segmentType, day, day.AddDays(1).AddSeconds(-1))
							{
								ParentId = durationItem.Id,
								ParentStart = durationItem.Start,
								ParentEnd = durationItem.End
							});
						}
					}
				}

				currentDate = currentDate.AddDays(1);
			}

			// Each day's list is rebuilt, comparing only hour and minute of start and end, so
			// pieces differing only in seconds or date count as duplicates.
			foreach (var pair in result)
			{
				var segments = pair.Value.Segments.ToArray();
				pair.Value.Segments.Clear();

				foreach (var originalSegment in segments)
				{
					var isExist = pair.Value.Segments.FirstOrDefault(x =>
						x.Start.Hour == originalSegment.Start.Hour &&
						x.Start.Minute == originalSegment.Start.Minute &&
						x.End.Hour == originalSegment.End.Hour &&
						x.End.Minute == originalSegment.End.Minute);

					if (isExist == null)
					{
						pair.Value.Segments.Add(originalSegment);
					}
				}
			}

			if (withEvents)
			{
				// The repository is resolved only when events are requested.
				var eventRepository = DependencyContainer.Current.Resolve<IEventRepository>();

				foreach (var (key, vm) in result)
				{
					var startDate = key.Date;
					var endDate = key.Date.AddDays(1).AddSeconds(-1);

					vm.Events = eventRepository.GetEventsByPeriod(startDate, endDate, AppSettings.SelectedChildId);
				}
			}

			// Drops the first entry inserted, which is the start date from the first
			// CheckDictionary call, so the result begins with the following entries.
			return result.Skip(1).ToDictionary(x => x.Key, y => y.Value);
		}

		private static void CheckDictionary(IDictionary<DateTime, SleepDayDiagramSegmentsCollection> result, DateTime key)
		{
			if (!result.ContainsKey(key))
			{
				// When no status is cached for the day, dayStatus keeps its default value.
				InMemoryCache.DayStatuses.TryGetValue(key.Date, out LightDarkModel dayStatus);
				result.Add(key, new SleepDayDiagramSegmentsCollection(key, dayStatus));
			}
		}

		private static void AddSegmentDataToResult(IReadOnlyDictionary<DateTime, SleepDayDiagramSegmentsCollection> result, DateTime key, DiagramDataSegment diagramSegment)
		{
			if (!result[key].Segments.Contains(diagramSegment))
			{
				result[key].Segments.Add(diagramSegment);
			}
		}

		private static DiagramSegmentTypeEnum GetSegmentType(ISleepOrWakeDto durationItem)
		{
			DiagramSegmentTypeEnum segmentType;
			if (durationItem is ISleepDto dto)
			{
				// Sleeps are split into night and day types by IsNight; every other item is drawn
				// as Wake.
				segmentType = dto.IsNight ? DiagramSegmentTypeEnum.SleepNight : DiagramSegmentTypeEnum.SleepDay;
			}
			else
			{
				segmentType = DiagramSegmentTypeEnum.Wake;
			}

			return segmentType;
		}
	}
}
