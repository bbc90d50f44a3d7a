/*
 * Rule that fails when input[0] is strictly later than input[1], so equal times pass, unlike the
 * end rule; ErrorMessage returns the same localized text.
 */
using BabySleepTracker.Infrastructure.Validation.Base;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Validation.Events;

public sealed class EventStartIsGreatNowRule : ValidationRuleBase
{
    public override string Validate(params object[] input)
    {
        if ((DateTimeOffset)input[0] > (DateTimeOffset)input[1])
        {
            return LocalizedResources.EventEditor_Validation_0;
        }

        return string.Empty;
    }

    public override string ErrorMessage => LocalizedResources.EventEditor_Validation_0;
}
