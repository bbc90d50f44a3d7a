/*
 * Rules of FutureSleepsValidator. Input is the planned start; each rule returns an empty string
 * when it passes and its message otherwise.
 */
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Validation.Base;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Validation.Sleeps;

/// <summary>
/// A planned sleep starts later than now; a start equal to now fails.
/// </summary>
public sealed class FutureSleepDateIsLessNowRule : ValidationRuleBase
{
    public override string Validate(params object[] input) =>
        (DateTimeOffset)input[0] <= TimeZoneHelper.Now() ? ErrorMessage : string.Empty;

    public override string ErrorMessage => LocalizedResources.SleepPlanning_Validation_Error1;
}

/// <summary>
/// A planned sleep starts no later than tomorrow; only the date is compared.
/// </summary>
public sealed class FutureSleepDateIsGreatRule : ValidationRuleBase
{
    public override string Validate(params object[] input) =>
        ((DateTimeOffset)input[0]).Date > TimeZoneHelper.Now().Date.AddDays(1) ? ErrorMessage : string.Empty;

    public override string ErrorMessage => LocalizedResources.SleepPlanning_Validation_Error2;
}

/// <summary>
/// No two planned sleeps of the child start at the same moment.
/// </summary>
public sealed class FutureSleepIntersectionRule : ValidationRuleBase
{
    public override string Validate(params object[] input) =>
        DependencyContainer.Current.Resolve<IPlanningSleepRepository>().HasSleepForDate((DateTimeOffset)input[0], ChildrenRepository.Cache.SyncId)
            ? ErrorMessage
            : string.Empty;

    public override string ErrorMessage => LocalizedResources.SleepPlanning_Validation_Error3;
}
