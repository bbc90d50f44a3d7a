using BabySleepTracker.Data.Infrastructure.Helpers;

namespace BabySleepTracker.Data.Models.Dto.Events;

using System;
using System.Text;

/// <summary>
///     Represents event record
/// </summary>
public sealed record EventDto : DtoWithChildBase
{
    public EventDto() { }

    /// <summary>
    ///     Event start date
    /// </summary>
    public DateTime StartDate { get; set; }

    /// <summary>
    ///     Start date offset from event start timezone
    /// </summary>
    public TimeSpan StartOffset { get; set; }

    /// <summary>
    ///     Event end date
    /// </summary>
    public DateTime? EndDate { get; set; }

    /// <summary>
    ///     End date offset from event end timezone
    /// </summary>
    public TimeSpan EndOffset { get; set; }

    /// <summary>
    ///     Event comment
    /// </summary>
    public string? Comment { get; set; }

    /// <summary>
    ///     Category id
    /// </summary>
    public int CategoryId { get; set; }

    /// <summary>
    ///     Last event date determined by EndDate if exists or StartDate otherwise
    /// </summary>
    public DateTime LastDate => EndDate ?? StartDate;

    /// <summary>
    ///     Gets event timespan
    /// </summary>
    /// <returns></returns>
    public TimeSpan GetDuration() => TimeSpanHelper.GetDuration(StartDate,
        EndDate ?? NodaTimeHelper.Now);

    public TimeSpan GetDurationFromStartOrEnd(DateTime? end = null)
    {
        var startDate = EndDate ?? StartDate;
        var endDate = end ?? NodaTimeHelper.Now;
        end = endDate;

        return DateHelper.GetDuration(startDate, endDate);
    }

    public bool CanStop
    {
        get
        {
            var canStop = false;
            if (EndDate == null)
            {
                var duration = GetDurationFromStartOrEnd();
                canStop = duration.TotalMinutes > 1 &&
                          duration.TotalMinutes < EventsHelper.EndInterval.TotalMinutes;
            }

            return canStop;
        }
    }

    public override string ToString() {
        var builder = new StringBuilder();
        builder.Append("EventDto");
        builder.Append(" { ");
        if (PrintMembers(builder)) builder.Append(' ');
        builder.Append('}');
        return builder.ToString();
    }

    protected override bool PrintMembers(StringBuilder builder) {
        if (base.PrintMembers(builder)) builder.Append(", ");
        builder.Append("StartDate = ");
        builder.Append(StartDate.ToString());
        builder.Append(", StartOffset = ");
        builder.Append(StartOffset.ToString());
        builder.Append(", EndDate = ");
        builder.Append(EndDate.ToString());
        builder.Append(", EndOffset = ");
        builder.Append(EndOffset.ToString());
        builder.Append(", Comment = ");
        builder.Append((object?)Comment);
        builder.Append(", CategoryId = ");
        builder.Append(CategoryId.ToString());
        builder.Append(", LastDate = ");
        builder.Append(LastDate.ToString());
        builder.Append(", CanStop = ");
        builder.Append(CanStop.ToString());
        return true;
    }
}
