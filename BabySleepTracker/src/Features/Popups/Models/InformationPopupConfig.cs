/*
 * Configures an information popup with a title and message fixed at construction. The accept
 * caption defaults to localized Ok, and WithButton starts true.
 */
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Popups.Models
{
    public sealed class InformationPopupConfig
    {
        public InformationPopupConfig(string title, string message)
        {
            Title = title;
            Message = message;
        }

        public string Title { get; }

        public string Message { get; }

        public string AcceptText { get; set; } = LocalizedResources.Ok;

        public bool WithButton { get; set; } = true;
    }
}
