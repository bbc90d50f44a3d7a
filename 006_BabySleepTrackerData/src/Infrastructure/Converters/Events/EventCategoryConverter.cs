/*
 * Copies an event category between the stored row and the in-app object: text, light and dark
 * colors, and order.
 */
using BabySleepTracker.Data.Models.Db.Events;
using BabySleepTracker.Data.Models.Dto.Events;

namespace BabySleepTracker.Data.Infrastructure.Converters.Events
{
    public static class EventCategoryConverter
    {
        /// <summary>
        /// ColorString becomes ColorLight and DarkColorString becomes ColorDark.
        /// </summary>
        public static EventCategoryDto ToDto(this EventCategoryDb db)
        {
            var dto = new EventCategoryDto()
            {
                DbId = db.DbId,
                Text = db.Text,
                ColorLight = db.ColorString,
                ColorDark = db.DarkColorString,
                Order = db.Order,
            };

            return dto;
        }

        /// <summary>
        /// The color fields are renamed back, and DbId goes into the row's Id.
        /// </summary>
        public static EventCategoryDb ToDb(this EventCategoryDto dto)
        {
            var db = new EventCategoryDb()
            {
                Id = dto.DbId,
                Text = dto.Text,
                ColorString = dto.ColorLight,
                DarkColorString = dto.ColorDark,
                Order = dto.Order
            };
            return db;
        }
    }
}
