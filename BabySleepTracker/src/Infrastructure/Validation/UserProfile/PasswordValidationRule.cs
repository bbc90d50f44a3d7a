/*
 * Accepts non-blank input of at least eight characters, using the base check.
 */
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Validation.UserProfile
{
    public sealed class PasswordValidationRule : StringValidationRuleBase
    {
        public override int? StringLength => 8;

        public string ErrorMessage => LocalizedResources.Auth_Validation_Password_0;
    }
}
