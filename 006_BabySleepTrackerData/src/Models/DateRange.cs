/*
 * Immutable start and end pair, stored as given without any ordering check.
 */
using System;

namespace BabySleepTracker.Data.Models
{
	public readonly struct DateRange
	{
		public DateTime Start { get; }
		public DateTime End { get; }

		public DateRange(DateTime start, DateTime end)
		{
			Start = start;
			End = end;
		}
	}
}
