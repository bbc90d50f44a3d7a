/*
 * Carries a confirmation popup's fixed title and message, plus accept and cancel captions that
 * default to localized Yes and No but can be reassigned.
 */
using BabySleepTracker.Resources;

namespace BabySleepTracker.Areas.Popups.Models
{
    public sealed class ConfirmationPopupConfig
    {
        public ConfirmationPopupConfig(string title, string message)
        {
            Title = title;
            Message = message;
        }

        public string AcceptText { get; set; } = LocalizedResources.Yes;

        public string CancelText { get; set; } = LocalizedResources.No;

        public string Title { get; }

        public string Message { get; }
    }
}
