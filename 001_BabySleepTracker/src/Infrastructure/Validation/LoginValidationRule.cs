/*
 * Accepts non-blank input of at least six characters, using the base check.
 */
namespace BabySleepTracker.Infrastructure.Validation
{
    public sealed class LoginValidationRule : StringValidationRuleBase
    {
        public override int? StringLength => 6;
    }
}
