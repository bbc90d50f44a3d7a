/*
 * Identifier strings for two add-event shortcuts.
 */
namespace BabySleepTracker.Const
{
    public static class ShortcutIds
    {
        public static string AddEvent => "AddEvent";

        public static string AddEvent2 => "AddEvent2";
    }
}
