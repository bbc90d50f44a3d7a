/*
 * Gives the two shortcut identifiers, each a plain string equal to its property name.
 */
namespace BabySleepTracker.Infrastructure.Const
{
    public static class ShortcutIds
    {
        public static string AddEvent => "AddEvent";
        public static string AddEvent2 => "AddEvent2";
    }
}
