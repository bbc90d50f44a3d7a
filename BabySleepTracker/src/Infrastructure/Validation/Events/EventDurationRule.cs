using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Validation.Base;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Validation.Events;

/// <summary>
/// Input is start then end; an event may last five hours at most.
/// </summary>
public sealed class EventDurationRule : ValidationRuleBase
{
    public override string Validate(params object[] input)
    {
        if (((DateTimeOffset)input[0]).GetDuration((DateTimeOffset)input[1]).TotalHours > 5)
        {
            return LocalizedResources.EventEditor_Validation_2;
        }

        return string.Empty;
    }

    public override string ErrorMessage => LocalizedResources.EventEditor_Validation_2;
}
