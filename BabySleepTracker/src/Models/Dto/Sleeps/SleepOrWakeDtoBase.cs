/*
 * Immutable start, end and night flag fixed at construction, with Id, PresentationDate and
 * WithoutEnd left settable for the list builders.
 */
using System.Diagnostics;
using BabySleepTracker.Models.Dto.Sleeps;
using System;

namespace BabySleepTracker.Models.Dto.Sleeps
{
    [DebuggerDisplay("{Start} - {End} - {IsNight}")]
    public abstract class SleepOrWakeDtoBase : ISleepOrWakeDto
    {
        protected SleepOrWakeDtoBase(DateTime start, DateTime end, bool isNight)
        {
            Start = start;
            End = end;
            IsNight = isNight;
        }

        /// <summary>
        /// Only subclasses can set Id; the wake entry never does, so its Id stays zero.
        /// </summary>
        public int Id { get; protected set; }

        public System.DateTime Start { get; private set; }

        public System.DateTime End { get; private set; }

        public bool IsNight { get; private set; }

        public DateTime PresentationDate { get; set; }

        public bool WithoutEnd { get; set; }
    }
}
