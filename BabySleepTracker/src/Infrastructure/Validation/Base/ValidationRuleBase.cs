/*
 * Base for rules whose Validate returns an error message, or empty when valid.
 */
namespace BabySleepTracker.Infrastructure.Validation.Base;

public abstract class ValidationRuleBase
{
    public abstract string Validate(params object[] input);

    public abstract string ErrorMessage { get; }
}
