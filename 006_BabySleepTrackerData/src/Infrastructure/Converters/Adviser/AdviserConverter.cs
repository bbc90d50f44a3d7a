/*
 * Copies every field of a sleep consultant between the stored row and the app object, one-to-one
 * and without conversion. Both directions list the same fifteen properties, including the contact
 * fields and Start and End. The two methods must stay in step when a field is added or removed.
 */
using BabySleepTracker.Data.Models.Db.Adviser;
using BabySleepTracker.Data.Models.Dto.Adviser;

namespace BabySleepTracker.Data.Infrastructure.Converters.Adviser
{
    public static class AdviserConverter
    {
        public static AdviserDto ToDto(this AdviserDb db)
        {
            return new AdviserDto
            {
                DbId = db.DbId,
                FirstName = db.FirstName,
                LastName = db.LastName,
                Description = db.Description,
                Image = db.Image,
                Site = db.Site,
                Instagram = db.Instagram,
                Facebook = db.Facebook,
                Telegram = db.Telegram,
                Vkontakte = db.Vkontakte,
                Viber = db.Viber,
                Whatsapp = db.Whatsapp,
                Languages = db.Languages,
                Start = db.Start,
                End = db.End
            };
        }

        /// <summary>
        /// Unlike the child and purchase converters, this one writes DbId rather than Id on the
        /// row.
        /// </summary>
        public static AdviserDb ToDb(this AdviserDto dto)
        {
            return new AdviserDb
            {
                DbId = dto.DbId,
                FirstName = dto.FirstName,
                LastName = dto.LastName,
                Description = dto.Description,
                Image = dto.Image,
                Site = dto.Site,
                Instagram = dto.Instagram,
                Facebook = dto.Facebook,
                Telegram = dto.Telegram,
                Vkontakte = dto.Vkontakte,
                Viber = dto.Viber,
                Whatsapp = dto.Whatsapp,
                Languages = dto.Languages,
                Start = dto.Start,
                End = dto.End
            };
        }
    }
}
