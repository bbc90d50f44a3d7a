namespace BabySleepTracker.Infrastructure.Helpers
{
    /// <summary>
    /// Font sizes by the role of the text; the values are those of <see cref="FontHelper"/>.
    /// </summary>
    public static class FontSizes
    {
        /// <summary>
        /// Header text.
        /// </summary>
        public static readonly double Header = FontHelper.CaptionFontSize;

        /// <summary>
        /// Main text.
        /// </summary>
        public static readonly double Body = FontHelper.PrimaryTextFontSize;

        /// <summary>
        /// Secondary text.
        /// </summary>
        public static readonly double Hint = FontHelper.SecondaryTextFontSize;

        /// <summary>
        /// The smallest text.
        /// </summary>
        public static readonly double Smallest = FontHelper.SmallestTextFontSize;

        /// <summary>
        /// Button text.
        /// </summary>
        public static readonly double Button = FontHelper.ButtonTextSize;

        /// <summary>
        /// Input field text.
        /// </summary>
        public static readonly double TextInput = FontHelper.TextInputSize;
    }
}
