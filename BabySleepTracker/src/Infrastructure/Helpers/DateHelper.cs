/*
 * Comparisons of DateTime values and ranges: min and max, overlap of two ranges, whether a point
 * is inside or outside a range with optional bounds, and year-month ordering that ignores day and
 * time.
 */
using System;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class DateHelper
{
    public static DateTime Min(DateTime date1, DateTime date2)
    {
        return date1 < date2 ? date1 : date2;
    }

    public static DateTime Max(DateTime date1, DateTime date2)
    {
        return date1 > date2 ? date1 : date2;
    }
    
    public static TimeSpan GetIntersection(DateTime start1, DateTime end1, DateTime start2, DateTime end2)
    {
        if (!IsIntersected(start1, end1, start2, end2))
            return TimeSpan.Zero;

        var intersection = Min(end1, end2) - Max(start1, start2);

        return intersection;
    }
        
    /// <summary>
    /// Both comparisons are inclusive, so touching ranges count as intersecting: 10:00–11:00 and
    /// 11:00–12:00 intersect.
    /// </summary>
    public static bool IsIntersected(DateTime start1, DateTime end1, DateTime start2, DateTime end2)
    {
        return start2 <= end1 && start1 <= end2;
    }
    
    /// <summary>
    /// With withBounds true, start and end count as inside; with false, they are excluded.
    /// </summary>
    public static bool In(DateTime start, DateTime end, DateTime date, bool withBounds = true)
    {
        return withBounds ? start <= date && date <= end : start < date && date < end;
    }

    /// <summary>
    /// Out is not the negation of In. With bounds, a date equal to start or end is both In and Out;
    /// without bounds, it is neither.
    /// </summary>
    public static bool Out(DateTime start, DateTime end, DateTime date, bool withBounds = true)
    {
        return withBounds ? date <= start || end <= date : date < start || end < date;
    }
    
    public static bool IsEqualsByYearAndMonth(DateTime date1, DateTime date2)
    {
        return date1.Year == date2.Year && date1.Month == date2.Month;
    }
    
    /// <summary>
    /// Compares the year first, then the month. For example, 2023-12 against 2024-01 is true by
    /// year alone, and any two days in the same month compare as true.
    /// </summary>
    public static bool IsLessOrEqualsByYearAndMonth(this DateTime date1, DateTime date2)
    {
        var result = false;
        if (date1.Year < date2.Year)
        {
            result = true;
        }
        else if (date1.Year == date2.Year)
        {
            result = date1.Month <= date2.Month;
        }

        return result;
    }

    /// <summary>
    /// Same rule for DateTimeOffset, using each value's own clock year and month rather than UTC.
    /// </summary>
    public static bool IsLessOrEqualsByYearAndMonth(this DateTimeOffset date1, DateTimeOffset date2)
    {
        var result = false;
        if (date1.Year < date2.Year)
        {
            result = true;
        }
        else if (date1.Year == date2.Year)
        {
            result = date1.Month <= date2.Month;
        }

        return result;
    }
}
