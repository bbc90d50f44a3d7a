/*
 * Stored event contract: adds a database id, an editable comment and an optional category id to
 * IEventOrGap.
 */
using System;

using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Models.Dto.Events;

public interface IEvent : IEventOrGap
{
    int DbId { get; }

    string Comment { get; set; }

    string? CategoryId { get; set; }
}
