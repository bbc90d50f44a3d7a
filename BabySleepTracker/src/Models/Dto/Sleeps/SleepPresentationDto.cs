/*
 * Sleep entry for display: the base start, end and night flag, plus the record Id and a free-text
 * Comment.
 */
using System;

namespace BabySleepTracker.Models.Dto.Sleeps
{
    public sealed class SleepPresentationDto : SleepOrWakeDtoBase, ISleepDto
    {
        public SleepPresentationDto(int id, DateTime start, DateTime end, bool isNight) : base(start, end, isNight)
        {
            Id = id;
        }

        public string Comment { get; set; }
    }
}
