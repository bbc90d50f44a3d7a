/*
 * Maps spreadsheet cell cases to hex color strings: row parity gives banded row backgrounds, a
 * night flag picks a time-cell color, and a norm status picks a stats-cell color. Every member is
 * a constant or a pure lookup, so calls need no order.
 */
namespace BabySleepTracker.Resources
{
    public static class ExcelColors
    {
        private const string DefaultRowColor = "#FFFFFF";
        private const string AlternateRowColor = "#F2F2F2";
        private const string DayColor = "#64F9C6A1";
        private const string NightColor = "#9993CCEA";

        // Norm colors
        private const string NormGreatColor = "#99F7CE7C";
        private const string NormEqualColor = "#99F7CE7C";
        private const string NormLessColor = "#99F7CE7C";
        private const string NormDefaultColor = "transparent";

        public static string GetDefaultCellColor(int row)
        {
            // Even rows, including row 0, get the gray band. For example, row 3 gives 3 % 2 = 1,
            // so it is white. A negative odd row gives -1 and is also white.
            return row % 2 == 0 ? AlternateRowColor : DefaultRowColor;
        }

        public static string GetTimeColor(bool isNight)
        {
            return isNight ? NightColor : DayColor;
        }

        public static string GetStatsColorString(Models.Common.Stats.Base.NormStatusEnum normStatus)
        {
            // Great, Equal and Less all return the same string. Any other enum value falls through
            // to transparent.
            return normStatus switch
            {
                Models.Common.Stats.Base.NormStatusEnum.Great => NormGreatColor,
                Models.Common.Stats.Base.NormStatusEnum.Equal => NormEqualColor,
                Models.Common.Stats.Base.NormStatusEnum.Less => NormLessColor,
                _ => NormDefaultColor
            };
        }
    }
}
