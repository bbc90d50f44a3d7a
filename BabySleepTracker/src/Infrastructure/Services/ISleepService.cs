/*
 * Lists a child's sleeps and wakes for a date, and removes a sleep by id, with or without a child
 * id.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Models.Dto.Sleeps;

namespace BabySleepTracker.Infrastructure.Services;

public interface ISleepService
{
    IReadOnlyList<ISleepOrWakeDto> GetSleepsAndWakesList(DateTime date, int childId);

    void RemoveSleep(int sleepId, int childId);

    void RemoveSleep(int sleepId);
}
