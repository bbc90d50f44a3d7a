/*
 * Maps an event category to the EventCategories table with a label, a sort position and light and
 * dark colour strings that start as fixed hex colours.
 */
using BabySleepTracker.Data.Models.Db.Base;

namespace BabySleepTracker.Data.Models.Db.Events
{
    [SQLite.Table("EventCategories")]
    public sealed class EventCategoryDb : DbEntity_Old
    {
        public EventCategoryDb()
        {
            ColorString = "#ab7cf7";
            DarkColorString = "#a376e9";
        }

        public string Text { get; set; }

        public string ColorString { get; set; }

        public string DarkColorString { get; set; }

        public int Order { get; set; }
    }
}
