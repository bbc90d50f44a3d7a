/*
 * Carries the title and message for a yes/no confirmation popup. Both are fixed at construction,
 * while the button captions default to the localized Yes and No strings.
 */
using BabySleepTracker.Resources;

namespace BabySleepTracker.Features.Popups.Models
{
    public sealed class ConfirmationPopupConfig
    {
        public ConfirmationPopupConfig(string title, string message)
        {
            Title = title;
            Message = message;
        }

        public string Title { get; }

        public string Message { get; }

        public string AcceptText { get; set; } = LocalizedResources.Yes;

        public string CancelText { get; set; } = LocalizedResources.No;
    }
}
