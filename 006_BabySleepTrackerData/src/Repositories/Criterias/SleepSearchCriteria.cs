using System;

namespace BabySleepTracker.Data.Repositories.Criterias;

/// <summary>
/// Критерии для поиска дневных сна
/// </summary>
public sealed record SleepSearchCriteria
{
    /// <summary>
    /// Дата
    /// </summary>
    public DateTime Date { get; set; }

    /// <summary>
    /// Id ребёнка
    /// </summary>
    public int ChildId { get; set; }

    /// <summary>
    /// Если true - будут учитываться данные из будущего
    /// </summary>
    public bool WithFuture { get; set; } = true;
}
