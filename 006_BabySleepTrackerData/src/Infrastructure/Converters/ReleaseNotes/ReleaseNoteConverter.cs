/*
 * Copies a release note between the stored row and the in-app object. The only change is that the
 * content type is kept as an integer in the row and as an enum in the object.
 */
using BabySleepTracker.Data.Models.Db.ReleaseNotes;
using BabySleepTracker.Data.Models.Dto.ReleaseNotes;


namespace BabySleepTracker.Data.Infrastructure.Converters.ReleaseNotes
{
    public static class ReleaseNoteConverter
    {
        /// <summary>
        /// The integer content type is cast straight to the enum, and C# accepts a value with no
        /// named member without error. Created is copied as is, with no time zone shift.
        /// </summary>
        public static ReleaseNoteDto ToDto(this ReleaseNoteDb db)
        {
            var dto = new ReleaseNoteDto
            {
                DbId = db.DbId,
                Created = db.Created,
                Title = db.Title,
                Detail = db.Detail,
                IsClosed = db.IsClosed,
                LocalizationId = db.LocalizationId,
                AllowedCultures = db.AllowedCultures,
                ForbiddenCultures = db.ForbiddenCultures,
                AllowedPlatforms = db.AllowedPlatforms,
                UniqueId = db.UniqueId,
                ContentType = (ReleaseNoteContentTypeEnum)db.ContentType,
                Url = db.Url
            };

            return dto;
        }

        /// <summary>
        /// Unlike most converters here, this one sets the row's DbId rather than an Id. The enum is
        /// cast back to its integer value, so a round trip keeps the stored number.
        /// </summary>
        public static ReleaseNoteDb ToDb(this ReleaseNoteDto dto)
        {
            var db = new ReleaseNoteDb()
            {
                DbId = dto.DbId,
                Created = dto.Created,
                Title = dto.Title,
                Detail = dto.Detail,
                IsClosed = dto.IsClosed,
                LocalizationId = dto.LocalizationId,
                AllowedCultures = dto.AllowedCultures,
                ForbiddenCultures = dto.ForbiddenCultures,
                AllowedPlatforms = dto.AllowedPlatforms,
                UniqueId = dto.UniqueId,
                ContentType = (int)dto.ContentType,
                Url = dto.Url
            };
            return db;
        }
    }
}
