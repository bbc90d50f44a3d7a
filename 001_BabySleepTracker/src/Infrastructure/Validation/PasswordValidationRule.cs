/*
 * Accepts non-blank input of at least eight characters, using the base check.
 */
namespace BabySleepTracker.Infrastructure.Validation
{
    public sealed class PasswordValidationRule : StringValidationRuleBase
    {
        public override int? StringLength => 8;
    }
}
