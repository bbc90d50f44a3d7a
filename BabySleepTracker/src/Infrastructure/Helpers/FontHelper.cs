namespace BabySleepTracker.Infrastructure.Helpers
{
    using Xamarin.Forms;

    /// <summary>
    /// Вспомогательный класс для шрифтов.
    /// </summary>
    public static class FontHelper
    {
        /// <summary>
        /// Размер текста хедера.
        /// </summary>
        public static readonly double CaptionFontSize = DeviceHelper.OnPlatform(17, 16);

        /// <summary>
        /// Размер основного текста.
        /// </summary>
        public static readonly double PrimaryTextFontSize = DeviceHelper.OnPlatform(15, 14);

        /// <summary>
        /// Размер второстепенного текста.
        /// </summary>
        public static readonly double SecondaryTextFontSize = DeviceHelper.OnPlatform(13, 14);

        /// <summary>
        /// Размер самого мелкого текста.
        /// </summary>
        public static readonly double SmallestTextFontSize = DeviceHelper.OnPlatform(11, 12);

        /// <summary>
        /// Размер текста кнопки.
        /// </summary>
        public static readonly double ButtonTextSize = 16;

        /// <summary>
        /// Размер текста поля ввода.
        /// </summary>
        public static readonly double TextInputSize = DeviceHelper.OnPlatform(17, 16);
    }
}
