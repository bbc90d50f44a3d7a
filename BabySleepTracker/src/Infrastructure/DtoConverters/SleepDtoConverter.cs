/*
 * Maps a stored sleep record to its presentation DTO, copying id, start time, night flag and
 * comment.
 */
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;

namespace BabySleepTracker.Infrastructure.DtoConverters
{
    public static class SleepDtoConverter
    {
        public static SleepPresentationDto DbToDto(SleepDto dto)
        {
            // A sleep with no end time gets the current time as its end, and WithoutEnd is then
            // set to mark that this end is not a recorded one.
            var result = new SleepPresentationDto(dto.DbId,
                dto.StartTime,
                dto.EndTime ?? NodaTimeHelper.Now,
                dto.IsNight);

            if (!dto.EndTime.HasValue)
            {
                result.WithoutEnd = true;
            }

            result.Comment = dto.Comment;

            return result;
        }
    }
}
