/*
 * Copies a sleep place between the stored row and the in-app object: id, header and order.
 */
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;


namespace BabySleepTracker.Data.Infrastructure.Converters.Sleep
{
    public static class SleepPlaceConverter
    {
        /// <summary>
        /// The row's DbId and fields are copied unchanged.
        /// </summary>
        public static SleepPlaceDto ToDto(this SleepPlaceDb db)
        {
            var dto = new SleepPlaceDto()
            {
                DbId = db.DbId,
                Header = db.Header,
                Order = db.Order
            };

            return dto;
        }

        /// <summary>
        /// The object's DbId becomes the row's Id.
        /// </summary>
        public static SleepPlaceDb ToDb(this SleepPlaceDto dto)
        {
            var db = new SleepPlaceDb()
            {
                Id = dto.DbId,
                Header = dto.Header,
                Order = dto.Order
            };
            return db;
        }
    }
}
