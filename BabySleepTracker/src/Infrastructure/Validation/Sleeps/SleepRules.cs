/*
 * Rules of SleepsValidator. Each returns an empty string when the input passes and the
 * message of the broken rule otherwise.
 */
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Validation.Base;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Validation.Sleeps;

/// <summary>
/// Input is start then now; a start equal to now passes.
/// </summary>
public sealed class SleepStartIsGreatNowRule : ValidationRuleBase
{
    public override string Validate(params object[] input) =>
        (DateTimeOffset)input[0] > (DateTimeOffset)input[1] ? ErrorMessage : string.Empty;

    public override string ErrorMessage => LocalizedResources.SleepEditor_Validation_Sleep_Error0;
}

/// <summary>
/// Input is start then end; the end may not come before the start.
/// </summary>
public sealed class SleepStartIsGreatEndRule : ValidationRuleBase
{
    public override string Validate(params object[] input) =>
        (DateTimeOffset)input[0] > (DateTimeOffset)input[1] ? ErrorMessage : string.Empty;

    public override string ErrorMessage => LocalizedResources.SleepEditor_Validation_Sleep_Error2;
}

/// <summary>
/// Input is end then now; an end equal to now passes.
/// </summary>
public sealed class SleepEndIsGreatNowRule : ValidationRuleBase
{
    public override string Validate(params object[] input) =>
        (DateTimeOffset)input[0] > (DateTimeOffset)input[1] ? ErrorMessage : string.Empty;

    public override string ErrorMessage => LocalizedResources.SleepEditor_Validation_Sleep_Error6;
}

/// <summary>
/// Input is start, end and the night flag; a day sleep starts and ends on one date.
/// </summary>
public sealed class SleepStartAndEndInOneDateRule : ValidationRuleBase
{
    public override string Validate(params object[] input) =>
        !(bool)input[2] && ((DateTimeOffset)input[0]).Date != ((DateTimeOffset)input[1]).Date ? ErrorMessage : string.Empty;

    public override string ErrorMessage => LocalizedResources.SleepEditor_Validation_Sleep_Error3;
}

/// <summary>
/// Input is start, end and the night flag; a night sleep lasts one day at most.
/// </summary>
public sealed class SleepDurationRule : ValidationRuleBase
{
    public override string Validate(params object[] input) =>
        (bool)input[2] && ((DateTimeOffset)input[1] - (DateTimeOffset)input[0]).TotalDays > 1 ? ErrorMessage : string.Empty;

    public override string ErrorMessage => LocalizedResources.SleepEditor_Validation_Sleep_Error4;
}

/// <summary>
/// Input is start then the sleep id; only the child's last sleep may stay without an end.
/// </summary>
public sealed class SleepWithoutEndButNotLastRule : ValidationRuleBase
{
    public override string Validate(params object[] input)
    {
        var last = DependencyContainer.Current.Resolve<ISleepRepository>().GetLastSleep(ChildrenRepository.Cache.SyncId);

        // A new sleep (or the last one itself) may run on, but not one that starts before the last.
        return last != null && last.DbId != (int)input[1] && (DateTimeOffset)input[0] < last.Start ? ErrorMessage : string.Empty;
    }

    public override string ErrorMessage => LocalizedResources.SleepEditor_Validation_Sleep_Error7;
}

/// <summary>
/// Input is the sleep id; no second sleep may run while another one has no end.
/// </summary>
public sealed class SleepIncompleteRule : ValidationRuleBase
{
    public override string Validate(params object[] input)
    {
        var active = DependencyContainer.Current.Resolve<ISleepRepository>().GetLastActiveSleep(ChildrenRepository.Cache.SyncId);
        if (active == null || active.DbId == (int)input[0])
            return string.Empty;

        return string.Format(ErrorMessage, $"{StringManager.GetSleepTimeString(active.IsNight)} - {active.Start:HH:mm (dd MMMM)}");
    }

    public override string ErrorMessage => LocalizedResources.SleepEditor_Validation_Error_IncompeteSleep;
}

/// <summary>
/// Input is start, end (may be null) and the sleep id; fails when the sleep overlaps another
/// sleep of the child that starts from the day before to the day after.
/// </summary>
public sealed class SleepIntersectionRule : ValidationRuleBase
{
    public override string Validate(params object[] input)
    {
        var start = (DateTimeOffset)input[0];
        var end = (DateTimeOffset?)input[1];
        var ranges = DependencyContainer.Current.Resolve<ISleepRepository>().GetDateRangesForPeriod(
            ChildrenRepository.Cache.SyncId,
            start.DateTime.Date.AddDays(-1),
            (end ?? start).DateTime.Date.AddDays(2),
            (int)input[2]);

        // With no end, only the start instant is tested against each stored range.
        foreach (var range in ranges)
        {
            if (end.HasValue
                    ? DateTimeOffsetHelper.IsIntersected(range.Start, range.End, start, end.Value)
                    : DateTimeOffsetHelper.IsIntersected(range.Start, range.End, start))
                return string.Format(ErrorMessage, $"{range.Start:HH:mm} - {range.End:HH:mm}");
        }

        return string.Empty;
    }

    public override string ErrorMessage => LocalizedResources.SleepEditor_Validation_Error5;
}
