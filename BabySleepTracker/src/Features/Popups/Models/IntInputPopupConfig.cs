/*
 * Holds the starting integer and the title for a numeric input popup.
 */
namespace BabySleepTracker.Features.Popups.Models
{
    public sealed class IntInputPopupConfig
    {
        public IntInputPopupConfig(
            int value,
            string title)
        {
            Title = title;
            Value = value;
        }

        public string Title { get; }

        public int Value { get; }

        /// <summary>
        /// Min starts at 0 and Max at null. Both are nullable, so either bound can be left unset.
        /// </summary>
        public int? Min { get; set; } = 0;

        public int? Max { get; set; }
    }
}
