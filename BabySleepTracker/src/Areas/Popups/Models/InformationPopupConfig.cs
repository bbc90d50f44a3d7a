/*
 * Configures an information popup with a fixed title and message; its button caption defaults to
 * localized Ok, and WithButton starts as true.
 */
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Popups.Models
{
    public sealed class InformationPopupConfig
    {
        public InformationPopupConfig(string title, string message)
        {
            Title = title;
            Message = message;
        }

        public string AcceptText { get; set; } = LocalizedResources.Ok;

        public bool WithButton { get; set; } = true;

        public string Title { get; }

        public string Message { get; }
    }
}
