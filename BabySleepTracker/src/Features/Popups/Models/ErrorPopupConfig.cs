/*
 * Describes an error popup. Only the message is required; the title and accept caption default to
 * the localized Error and Ok strings and can be overridden.
 */
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Popups.Models
{
    public sealed class ErrorPopupConfig
    {
        public ErrorPopupConfig(string message)
        {
            Message = message;
        }

        public string Title { get; set; } = LocalizedResources.Error;

        public string Message { get; }

        public string AcceptText { get; set; } = LocalizedResources.Ok;
    }
}
