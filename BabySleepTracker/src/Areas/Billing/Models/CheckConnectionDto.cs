/*
 * Immutable result of a billing connection check: a success flag and an error text, which may be
 * null.
 */
namespace BabySleepTracker.Areas.Billing.Models
{
    public readonly struct CheckConnectionDto
    {
        public CheckConnectionDto(bool isSuccess, string error)
        {
            IsSuccess = isSuccess;
            Error = error;
        }
        public bool IsSuccess { get; }
        public string Error { get; }
    }
}
