/*
 * Pairs an event with parent start and end times; the block control reads only Event.
 */
using System;

using BabySleepTracker.Data.Models.Dto.Events;

namespace BabySleepTracker.Infrastructure.Controls
{
    public sealed class EventBlockItem
    {
        public DateTime ParentStart { get; set; }

        public DateTime ParentEnd { get; set; }

        public EventDto Event { get; set; }
    }
}
