/*
 * Rejects null, empty or whitespace-only input, then, when StringLength is set, requires at least
 * that many characters, spaces included.
 */
namespace BabySleepTracker.Infrastructure.Validation
{
    public abstract class StringValidationRuleBase
    {
        public virtual bool IsValid(string input)
        {
            var result = string.IsNullOrWhiteSpace(input) is false;
            if (result && StringLength is not null)
            {
                // Example: "abc" against a length of 6 fails, because 3 is less than 6.
                result = input.Length >= StringLength;
            }

            return result;
        }

        public abstract int? StringLength { get; }
    }
}
