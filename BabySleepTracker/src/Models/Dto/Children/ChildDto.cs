/*
 * Describes a child: name, birthday defaulting to today, selection flag, and light and dark
 * colours taken from DefaultColors.
 */
using System;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Helpers;
using NodaTime;

namespace BabySleepTracker.Models.Dto.Children;

public sealed record ChildDto : DtoBase
{
    public ChildDto()
    {
    }

    public string? Name { get; set; }
    public DateTime Birthday { get; set; } = NodaTimeHelper.Today;
    public bool IsSelected { get; set; }
    public string? ColorLight { get; set; } = DefaultColors.ChildLight;
    public string? ColorDark { get; set; } = DefaultColors.ChildDark;

    /// <summary>
    /// Passes Birthday and the date to NodaTimeHelper.GetPeriod with month units and returns only
    /// the Months part of that period.
    /// </summary>
    public int AgeInMonthByDate(DateTime? date = null)
    {
        // A null date means today, so calling with no argument gives the current age in months.
        date ??= NodaTimeHelper.Today;

        return NodaTimeHelper.GetPeriod(Birthday, date.Value, PeriodUnits.Months).Months;
    }
}
