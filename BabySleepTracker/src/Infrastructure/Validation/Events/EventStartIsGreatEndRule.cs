/*
 * Rule that fails when the event start (input[0]) is at or after its end (input[1]); both
 * arguments must be DateTimeOffset values or the casts throw.
 */
using BabySleepTracker.Infrastructure.Validation.Base;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Validation.Events;

public sealed class EventStartIsGreatEndRule : ValidationRuleBase
{
    public override string Validate(params object[] input)
    {
        if ((DateTimeOffset)input[0] >= (DateTimeOffset)input[1])
        {
            return LocalizedResources.EventEditor_Validation_1;
        }

        return string.Empty;
    }

    public override string ErrorMessage { get; }
}
