/*
 * Configures an error popup: the message is fixed at construction, while the title and button
 * caption default to localized Error and Ok.
 */
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Popups.Models
{
    public sealed class ErrorPopupConfig
    {
        public ErrorPopupConfig(string message)
        {
            Message = message;
        }

        public string Title { get; set; } = LocalizedResources.Error;

        public string AcceptText { get; set; } = LocalizedResources.Ok;

        public string Message { get; }
    }
}
