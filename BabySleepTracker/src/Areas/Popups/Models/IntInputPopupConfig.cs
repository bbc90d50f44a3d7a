/*
 * Sets up an integer input popup with a fixed starting value and title; Min starts at zero, and
 * Max stays null unless assigned.
 */
namespace BabySleepTracker.Areas.Popups.Models
{
    public sealed class IntInputPopupConfig
    {
        public IntInputPopupConfig(int value, string title)
        {
            Title = title;
            Value = value;
        }

        public int? Min { get; set; } = 0;

        public int? Max { get; set; }

        public string Title { get; }

        public int Value { get; }
    }
}
