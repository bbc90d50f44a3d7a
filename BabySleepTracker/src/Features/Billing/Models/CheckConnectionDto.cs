/*
 * Immutable result of a store connection check: a success flag plus an optional error text, which
 * InitAsync shows when present.
 */
namespace BabySleepTracker.Features.Billing.Models
{
    public readonly struct CheckConnectionDto
    {
        public CheckConnectionDto(bool isSuccess, string? error)
        {
            IsSuccess = isSuccess;
            Error = error;
        }

        public bool IsSuccess { get; }
        
        public string? Error { get; }
    }
}
