/*
 * Supplies two fixed hex colour strings, a light one and a dark one.
 */
namespace BabySleepTracker.Const;

public static class DefaultColors {
    public static string ChildDefaultLightColor {
        get {
            return "#F5F5F5";
        }
    }

    public static string ChildDefaultDarkColor {
        get {
            return "#46406B";
        }
    }
}
