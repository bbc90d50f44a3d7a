/*
 * Holds one sleep entry of a child: start and end with their offsets, comment, night flag, up to
 * two places and tags. Tags live in TagsInternal as separator-joined ids, and every tag method
 * parses that string into a fresh list, edits it and joins it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Data.Infrastructure.Helpers;

namespace BabySleepTracker.Data.Models.Dto.Sleep
{
	public sealed record SleepDto : DtoWithChildBase
	{
		public DateTime StartTime { get; set; }
		public TimeSpan StartOffset { get; set; }
		public DateTime? EndTime { get; set; }
		public TimeSpan EndOffset { get; set; }
		public string Comment { get; set; }
		public bool IsNight { get; set; }
		public int? SleepPlaceId { get; set; }
		public int? SecondSleepPlaceId { get; set; }

		/// <summary>
		/// Raw tag storage where null or empty means no tags; an entry that is not an integer makes
		/// every tag read throw from int.Parse.
		/// </summary>
		public string TagsInternal
		{
			get;
			set;
		}

		/// <summary>
		/// Parsed anew on each read, so the collection is a snapshot and is not tied to later
		/// changes of TagsInternal.
		/// </summary>
		public IReadOnlyCollection<int> Tags => (IReadOnlyCollection<int>)GetTagIds();

		public bool CanContinue()
		{
			// An open sleep cannot continue; an ended one can only while at most 30 minutes have
			// passed since its end.
			if (EndTime == null)
				return false;
			return TimeSpanHelper.GetDuration(EndTime.Value, NodaTimeHelper.Now).TotalMinutes <= 30;
		}

		/// <summary>
		/// With no EndTime the sleep is still running and is measured up to now.
		/// </summary>
		public TimeSpan GetDuration() => TimeSpanHelper.GetDuration(StartTime, EndTime ?? NodaTimeHelper.Now);

		public TimeSpan GetDurationFromStartOrEnd(DateTime? end = null)
		{
			// Measures from the end once the sleep has ended, else from the start; with no
			// argument the span runs to now.
			var start = EndTime ?? StartTime;
			var endTime = end ?? NodaTimeHelper.Now;
			return TimeSpanHelper.GetDuration(start, endTime);
		}

		public void AddTag(int tagId)
		{
			var tagIds = GetTagIds();
			// No duplicate check, so adding an id already present stores it twice.
			tagIds.Add(tagId);
			TagsInternal = string.Join(Const.Separator, tagIds);
		}

		public void RemoveTag(int tagId)
		{
			var tagIds = GetTagIds();
			// List.Remove drops only the first match, and an absent id leaves the tag list as it
			// was.
			tagIds.Remove(tagId);
			TagsInternal = string.Join(Const.Separator, tagIds);
		}

		public void ClearTags() => TagsInternal = string.Empty;

		private IList<int> GetTagIds()
		{
			var tags = new List<int>();
			if (!string.IsNullOrEmpty(TagsInternal))
			{
				var tagsValues = TagsInternal
					.Split(Const.Separator, StringSplitOptions.RemoveEmptyEntries)
					.Select(x => int.Parse(x));
				tags.AddRange(tagsValues);
			}

			return tags;
		}
	}
}
