/*
 * Gives hex color strings in light and dark pairs for children, places, tags and categories, so
 * each kind has a value for either appearance.
 */
namespace BabySleepTracker.Infrastructure.Const
{
    public static class DefaultColors
    {
        public static string ChildLight => "#F5F5F5";
        public static string ChildDark => "#46406B";
        public static string PlaceLight => "#5933A3";
        public static string PlaceDark => "#B899F1";
        public static string TagLight => "#21863B";
        public static string TagDark => "#93F0A9";
        public static string CategoryLight => "#ab7cf7";
        public static string CategoryDark => "#a376e9";
    }
}
