/*
 * A norm row's header and range ends; the row control expects both ends of one stats kind.
 */
using BabySleepTracker.Models.Common.Stats.Base;

namespace BabySleepTracker.Features.Norms.NormsList.Controls
{
    public sealed record SleepNormRowModel
    {
        public string Header { get; set; }

        public IStats MinValue { get; set; }

        public IStats MaxValue { get; set; }
    }
}
