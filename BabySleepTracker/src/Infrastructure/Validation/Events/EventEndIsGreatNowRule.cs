using BabySleepTracker.Infrastructure.Validation.Base;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Validation.Events;

/// <summary>
/// Input is end then now; an end exactly equal to now still passes.
/// </summary>
public sealed class EventEndIsGreatNowRule : ValidationRuleBase
{
    public override string Validate(params object[] input)
    {
        if ((DateTimeOffset)input[0] > (DateTimeOffset)input[1])
        {
            return LocalizedResources.EventEditor_Validation_3;
        }

        return string.Empty;
    }

    public override string ErrorMessage => LocalizedResources.EventEditor_Validation_3;
}
