/*
 * Lets a sleep list vary how it loads and displays a day's data. GetSleepsAndWakes loads the
 * sleeps and wakes for a date and child id. GetCells and CreateStatsCells both take a list of the
 * same type, so it can be loaded once and reused for both.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Features.Sleeps.Infrastructure
{
    public interface ISleepListStrategy
    {
        IReadOnlyList<CellItemBase> GetCells(DateTime selectedDate, IReadOnlyList<ISleepOrWake> sleepsAndWakes);

        IReadOnlyList<ISleepOrWake> GetSleepsAndWakes(DateTime selectedDate, string childId);

        /// <summary>
        /// The stats cells also depend on the chosen day calculation type.
        /// </summary>
        IReadOnlyList<CellItemBase> CreateStatsCells(DateTime selectedDate,
                                                     IReadOnlyList<ISleepOrWake> sleepsAndWakes,
                                                     SleepDayCalculationEnum calculationType);
    }
}
