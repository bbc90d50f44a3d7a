/*
 * Wake window entry for display; it never sets Id, so Id keeps its default of zero.
 */
using System.Diagnostics;
using System;

namespace BabySleepTracker.Models.Dto.Sleeps
{
    [DebuggerDisplay("{Start} - {End} - {IsNight}")]
    public sealed class WakePresentationDto : SleepOrWakeDtoBase, IWakeDto
    {
        public WakePresentationDto(DateTime start, DateTime end, bool isNight) : base(start, end, isNight)
        {
        }
    }
}
