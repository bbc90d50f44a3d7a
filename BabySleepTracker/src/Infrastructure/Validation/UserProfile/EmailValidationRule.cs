/*
 * Checks the e-mail entered as the account login: non-blank and at least six characters, using
 * the base check.
 */
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Validation.UserProfile
{
    public sealed class EmailValidationRule : StringValidationRuleBase
    {
        public override int? StringLength => 6;

        public string ErrorMessage => LocalizedResources.Auth_Validation_Login_0;
    }
}
