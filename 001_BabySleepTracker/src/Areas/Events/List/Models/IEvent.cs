using System;

using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Areas.Events.List.Models;

public interface IEvent
{
    DateTime StartDate { get; }

    DateTime? EndDate { get; }

    EventParentTypeEnum ParentType { get; }

    TimeStateEnum TimeState { get; set; }

    int EventCategoryId { get; set; }
}
